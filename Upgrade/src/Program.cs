/*
 * Performs an in-place upgrade in the current working directory. It kills the client processes,
 * stops the service, unpacks the newest archive from the Upgrade subfolder over the working
 * directory, then starts the service and client again. The stop steps come first so the client and
 * service are not running while the archive overwrites files in that directory. An exception from
 * any step skips the remaining steps, and its message is shown in a message box.
 */
using System;
using System.Management;

using System.Windows.Forms;
using System.ServiceProcess;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace Upgrade
{
    public class Program
    {
        /// <summary>
        /// Shared helper that does the process killing and the service stopping.
        /// </summary>
        UpgradeMethod um = new UpgradeMethod();

        static void Main(string[] args)
        {
            try
            {
                Program pr = new Program();
                pr.StopClient();
                pr.StopService();
                pr.Decompression();
                pr.StartService();
                pr.StartClient();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void StopClient()
        {
            um.checkCalreza();
            // Kill does not wait for the process to exit, so this pause gives the processes time
            // to end before their files are replaced.
            Thread.Sleep(2500);
        }

        private void StopService()
        {
            // Blocks until the service reports Stopped. If no service has this name, the false
            // result is ignored and the upgrade goes on.
            um.stopService("CalrezaPhoneService");
        }
        private string GetCalrezaPath()
        {
            // Every path is built from the working directory, not from the executable's location,
            // so the process must be started from the install folder.
            return Directory.GetCurrentDirectory();
        }

        private void Decompression()
        {
            if (!Directory.Exists(GetCalrezaPath() + "\\Upgrade\\"))
                return;
            string[] files = Directory.GetFiles(GetCalrezaPath() + "\\Upgrade\\");
            // Sorts the names, as Windows lists them, and picks the last as the newest archive. An
            // empty Upgrade folder has nothing to unpack, so service and client just restart.
            if (files.Length == 0)
                return;
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            string saveFile = files[files.Length - 1];
            // The destination ends in a backslash because UnZip appends entry names to it
            // directly.
            new UnZipClass().UnZip(new string[] { saveFile, GetCalrezaPath() + "\\" });
            // Removes the whole folder recursively, older archives included, so the next run finds
            // nothing to unpack.
            Directory.Delete(GetCalrezaPath() + "\\Upgrade\\",true);
        }
        private void StartService()
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController item in services)
            {
                if ("CalrezaPhoneService".Equals(item.ServiceName))
                {
                    // Only a Stopped service is started; a service in any other state is left as
                    // it is. Start returns without waiting for Running.
                    if (item.Status == ServiceControllerStatus.Stopped)
                        item.Start();
                }
            }
        }

        private void StartClient()
        {
            try
            {
                Process.Start(GetCalrezaPath() + "\\CalrezaClient.exe");
            }
            catch
            {
                // Rethrowing keeps the original exception, so Main's message box reports it.
                throw;
            }
        }

    }
}
