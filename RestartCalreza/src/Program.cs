/*
 * Kills every running process named CalrezaClient and, only if one or more were found, waits two
 * seconds and launches CalrezaClient.exe from the current working directory.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace RestartCalreza
{
    class Program
    {
        static void Main(string[] args)
        {
            if (StopClient())
            {
                // Kill does not wait for the process to exit, so pause before relaunching.
                Thread.Sleep(2000);
                StartClient();
            }

        }

        private static string GetCalrezaPath()
        {
            // This is the working directory, not this program's folder, so launching from
            // elsewhere changes the path.
            return Directory.GetCurrentDirectory();
        }

        private static void StartClient()
        {
            try
            {
                Process.Start(GetCalrezaPath() + "\\CalrezaClient.exe");
            }
            catch {
                throw;
            }
        }

        private static bool StopClient()
        {
            bool result = false;
            Process[] procs = Process.GetProcessesByName("CalrezaClient");
            foreach (Process proc in procs)
            {
                proc.Kill();
                proc.Dispose();
                // Any match sets true; with none running, nothing restarts.
                result = true;
            }
            return result;
        }
    }
}
