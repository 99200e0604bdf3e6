// Stand-in for the connectivity interop's connection to one phone (ConManServer). The phone is a
// device folder of ConManDatastore, its root being the phone's "\": file calls act on that
// folder's files; device.txt ("Name=value" lines) says whether the phone is an emulator
// (Emulator=true) and gives its system information; Applications\Install\<product id>\app.txt
// records each installed application, its type and whether it runs. Agents started on the phone
// live in memory, each echoing back what is sent to it. Errors come back as a COM server gives
// them: a COMException with an HRESULT, or the exception .NET makes of a well-known HRESULT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// A connection to one device of the datastore.
    /// </summary>
    public class ConManServer : ICcConnection3, ICcConnection4
    {
        const uint CREATE_ALWAYS = 2;
        const uint DEBUG_APPLICATION = 3;
        const string InstallFolderFormat = @"\Applications\Install\{0}";
        const string DataFolderFormat = @"\Applications\Data\{0}";

        /// <summary>
        /// A process started on the device: an agent that echoes what its streams send to it.
        /// </summary>
        internal class AgentProcess
        {
            internal bool Exited;
            internal uint ExitCode;
        }

        string m_deviceFolder;
        bool m_connected;
        Dictionary<uint, AgentProcess> m_processes = new Dictionary<uint, AgentProcess>();
        uint m_lastProcessId = 0x100;

        /// <summary>
        /// A connection to the named device of the named platform, not yet connected.
        /// </summary>
        public ConManServer(string platformName, string deviceName)
        {
            m_deviceFolder = Path.Combine(ConManDatastore.PlatformFolder(platformName), deviceName);
        }

        internal static COMException Error(string message, uint hresult)
        {
            return new COMException(message, unchecked((int)hresult));
        }

        private void CheckConnected()
        {
            if (!m_connected)
            {
                // HRESULT_FROM_WIN32(ERROR_NOT_READY)
                throw Error("The device is not connected.", 0x80070015);
            }
        }

        /// <summary>
        /// The local path of a device path.
        /// </summary>
        private string Local(string devicePath)
        {
            return Path.Combine(m_deviceFolder, devicePath.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
        }

        private static Dictionary<string, string> ReadSettings(string file)
        {
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            return File.ReadAllLines(file).Select(line => line.Split(new char[] { '=' }, 2)).Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim(), StringComparer.OrdinalIgnoreCase);
        }

        private static void WriteSettings(string file, Dictionary<string, string> settings)
        {
            File.WriteAllLines(file, settings.Select(pair => pair.Key + "=" + pair.Value).ToArray());
        }

        #region Device

        /// <summary>
        /// Whether the device is an emulator, from its device.txt.
        /// </summary>
        public bool IsEmulator()
        {
            string value;
            return ReadSettings(Path.Combine(m_deviceFolder, ConManDatastore.DeviceFile)).TryGetValue("Emulator", out value) && bool.Parse(value);
        }

        /// <summary>
        /// Connects to the device; fails when its folder is gone.
        /// </summary>
        public void ConnectDevice()
        {
            if (!Directory.Exists(m_deviceFolder))
            {
                // HRESULT_FROM_WIN32(ERROR_DEV_NOT_EXIST)
                throw Error("The device is not attached.", 0x80070037);
            }
            m_connected = true;
        }

        /// <summary>
        /// Ends the connection.
        /// </summary>
        public void DisconnectDevice()
        {
            m_connected = false;
        }

        /// <summary>
        /// Whether the device is connected.
        /// </summary>
        public bool IsConnected()
        {
            return m_connected;
        }

        /// <summary>
        /// Wakes the connected device; a folder has nothing more to wake.
        /// </summary>
        public void ActivateDevice()
        {
            CheckConnected();
        }

        /// <summary>
        /// The system information of device.txt; a value it lacks is 0, and the current time is
        /// the desktop's when it gives none.
        /// </summary>
        public void GetSystemInfo(out tagSystemInfoEx systemInfo)
        {
            CheckConnected();
            Dictionary<string, string> settings = ReadSettings(Path.Combine(m_deviceFolder, ConManDatastore.DeviceFile));
            object info = new tagSystemInfoEx();
            string value;
            foreach (FieldInfo field in typeof(tagSystemInfoEx).GetFields())
            {
                if (field.FieldType != typeof(_SYSTEMTIME) && settings.TryGetValue(field.Name.Substring(2), out value))
                {
                    field.SetValue(info, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            systemInfo = (tagSystemInfoEx)info;
            DateTime time = settings.TryGetValue("CurrentTime", out value) ? DateTime.Parse(value, CultureInfo.InvariantCulture) : DateTime.Now;
            systemInfo.m_CurrentTime = new _SYSTEMTIME
            {
                wYear = (ushort)time.Year, wMonth = (ushort)time.Month, wDay = (ushort)time.Day, wHour = (ushort)time.Hour,
                wMinute = (ushort)time.Minute, wSecond = (ushort)time.Second, wMilliseconds = (ushort)time.Millisecond
            };
        }

        #endregion

        #region Files

        /// <summary>
        /// Deletes a device file.
        /// </summary>
        public void RemoveFile(string deviceFile)
        {
            CheckConnected();
            if (!File.Exists(Local(deviceFile)))
            {
                throw new FileNotFoundException(deviceFile);
            }
            File.Delete(Local(deviceFile));
        }

        /// <summary>
        /// Makes a device folder.
        /// </summary>
        public void MakeDirectory(string deviceDirectory)
        {
            CheckConnected();
            Directory.CreateDirectory(Local(deviceDirectory));
        }

        /// <summary>
        /// Deletes a device folder.
        /// </summary>
        public void DeleteDirectory(string deviceDirectory, bool recursive)
        {
            CheckConnected();
            Directory.Delete(Local(deviceDirectory), recursive);
        }

        private FileSystemInfo Entry(string devicePath)
        {
            CheckConnected();
            string local = Local(devicePath);
            FileSystemInfo entry = Directory.Exists(local) ? (FileSystemInfo)new DirectoryInfo(local) : new FileInfo(local);
            if (!entry.Exists)
            {
                throw new FileNotFoundException(devicePath);
            }
            return entry;
        }

        private static _FILETIME ToFileTime(DateTime time)
        {
            long fileTime = time.ToFileTime();
            return new _FILETIME { dwLowDateTime = (uint)fileTime, dwHighDateTime = (uint)(fileTime >> 32) };
        }

        private static DateTime FromFileTime(_FILETIME time)
        {
            return DateTime.FromFileTime(((long)time.dwHighDateTime << 32) + time.dwLowDateTime);
        }

        /// <summary>
        /// Size, attributes and times of a device file or folder.
        /// </summary>
        public void GetFileInfo(string devicePath, out tagFileInfo fileInfo)
        {
            FileSystemInfo entry = Entry(devicePath);
            fileInfo.m_FileSize = entry is FileInfo ? ((FileInfo)entry).Length : 0;
            fileInfo.m_FileAttributes = (int)entry.Attributes;
            fileInfo.m_CreationTime = ToFileTime(entry.CreationTime);
            fileInfo.m_LastAccessTime = ToFileTime(entry.LastAccessTime);
            fileInfo.m_LastWriteTime = ToFileTime(entry.LastWriteTime);
        }

        /// <summary>
        /// Sets the times and attributes of a device file or folder; its size stays.
        /// </summary>
        public void SetFileInfo(string devicePath, ref tagFileInfo fileInfo)
        {
            FileSystemInfo entry = Entry(devicePath);
            entry.CreationTime = FromFileTime(fileInfo.m_CreationTime);
            entry.LastAccessTime = FromFileTime(fileInfo.m_LastAccessTime);
            entry.LastWriteTime = FromFileTime(fileInfo.m_LastWriteTime);
            entry.Attributes = (FileAttributes)fileInfo.m_FileAttributes;
        }

        /// <summary>
        /// Copies a device file to the desktop; CREATE_ALWAYS overwrites, anything else refuses an
        /// existing file.
        /// </summary>
        public void ReceiveFile(string deviceFile, string desktopFile, uint creationDisposition)
        {
            CheckConnected();
            File.Copy(Local(deviceFile), desktopFile, creationDisposition == CREATE_ALWAYS);
        }

        /// <summary>
        /// Copies a desktop file to the device, as ReceiveFile does the other way. This phone
        /// registers no files.
        /// </summary>
        public void SendFile(string desktopFile, string deviceFile, uint creationDisposition, tagFileCustomAction fileCustomAction)
        {
            CheckConnected();
            if (fileCustomAction != tagFileCustomAction.CONMAN_ACTION_NONE)
            {
                // E_NOTIMPL
                throw Error("The device registers no files.", 0x80004001);
            }
            File.Copy(desktopFile, Local(deviceFile), creationDisposition == CREATE_ALWAYS);
        }

        /// <summary>
        /// The full device paths of the entries of a device folder, or of those that match the
        /// pattern that ends the path.
        /// </summary>
        public Array GetDirectoryListing(string devicePath)
        {
            CheckConnected();
            string folder = devicePath.TrimEnd('\\');
            string pattern = "*";
            if (!Directory.Exists(Local(devicePath)))
            {
                pattern = folder.Substring(folder.LastIndexOf('\\') + 1);
                folder = folder.Substring(0, folder.LastIndexOf('\\') + 1).TrimEnd('\\');
            }
            return Directory.GetFileSystemEntries(Local(folder), pattern).Select(entry => folder + @"\" + Path.GetFileName(entry)).ToArray();
        }

        /// <summary>
        /// Copies the files of the platform's package folder to the device's \Packages\ folder.
        /// </summary>
        public void DownloadPackage(string packageId)
        {
            CheckConnected();
            string source = Path.Combine(Path.GetDirectoryName(m_deviceFolder), "Packages", packageId);
            string target = Local(@"\Packages\" + packageId);
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
        }

        #endregion

        #region Applications

        private string InstallFolder(string productId)
        {
            return Local(string.Format(InstallFolderFormat, new Guid(productId)));
        }

        private string Record(string productId)
        {
            return Path.Combine(InstallFolder(productId), "app.txt");
        }

        /// <summary>
        /// The record of an installed application; refused when it is not installed.
        /// </summary>
        private Dictionary<string, string> ReadRecord(string productId)
        {
            if (!IsApplicationInstalled(productId))
            {
                // HRESULT_FROM_WIN32(ERROR_NOT_FOUND)
                throw Error("The application is not installed.", 0x80070490);
            }
            return ReadSettings(Record(productId));
        }

        private void Unpack(string productId, string xapPath)
        {
            string install = Path.Combine(InstallFolder(productId), "Install");
            if (Directory.Exists(install))
            {
                Directory.Delete(install, true);
            }
            ZipFile.ExtractToDirectory(xapPath, install);
        }

        /// <summary>
        /// Whether the application has a record.
        /// </summary>
        public bool IsApplicationInstalled(string productId)
        {
            CheckConnected();
            return File.Exists(Record(productId));
        }

        /// <summary>
        /// Unpacks the xap into the Install folder of Applications\Install\(product id), makes the application's
        /// isolated store and records it. An application deployed over this connection is a
        /// debug application.
        /// </summary>
        public void InstallApplication(string productId, string instanceId, string applicationGenre, string iconPath, string xapPath)
        {
            if (IsApplicationInstalled(productId))
            {
                // HRESULT_FROM_WIN32(ERROR_ALREADY_EXISTS)
                throw Error("The application is already installed.", 0x800700B7);
            }
            Unpack(productId, xapPath);
            Directory.CreateDirectory(Local(string.Format(DataFolderFormat, new Guid(productId)) + @"\Data\IsolatedStore"));
            WriteSettings(Record(productId), new Dictionary<string, string>
            {
                { "InstanceID", instanceId }, { "Type", DEBUG_APPLICATION.ToString() }, { "Running", "False" }
            });
        }

        /// <summary>
        /// Unpacks the new xap in place of the installed one; the isolated store stays.
        /// </summary>
        public void UpdateApplication(string productId, string applicationGenre, string iconPath, string xapPath)
        {
            ReadRecord(productId);
            Unpack(productId, xapPath);
        }

        /// <summary>
        /// Deletes the application's install and data folders.
        /// </summary>
        public void UninstallApplication(string productId)
        {
            ReadRecord(productId);
            Directory.Delete(InstallFolder(productId), true);
            string data = Local(string.Format(DataFolderFormat, new Guid(productId)));
            if (Directory.Exists(data))
            {
                Directory.Delete(data, true);
            }
        }

        private void SetRunning(string productId, bool running)
        {
            Dictionary<string, string> record = ReadRecord(productId);
            record["Running"] = running.ToString();
            WriteSettings(Record(productId), record);
        }

        /// <summary>
        /// Records the application as running.
        /// </summary>
        public void LaunchApplication(string productId, string arguments)
        {
            SetRunning(productId, true);
        }

        /// <summary>
        /// Whether the record says the application runs.
        /// </summary>
        public bool IsApplicationRunning(string productId)
        {
            return bool.Parse(ReadRecord(productId)["Running"]);
        }

        /// <summary>
        /// Records the application as no longer running.
        /// </summary>
        public void TerminateApplication(string productId)
        {
            SetRunning(productId, false);
        }

        /// <summary>
        /// The application's type from its record.
        /// </summary>
        public uint GetApplicationType(string productId)
        {
            return uint.Parse(ReadRecord(productId)["Type"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The product ids of the recorded applications.
        /// </summary>
        public string[] GetInstalledApplicationIDs()
        {
            CheckConnected();
            string folder = Local(@"\Applications\Install");
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            return Directory.GetDirectories(folder).Select(Path.GetFileName).Where(id => File.Exists(Record(id))).ToArray();
        }

        /// <summary>
        /// The instance id from the application's record.
        /// </summary>
        public string GetApplicationInstanceID(string productId)
        {
            return ReadRecord(productId)["InstanceID"];
        }

        #endregion

        #region Processes

        private AgentProcess RunningProcess(uint processId)
        {
            AgentProcess process;
            if (!m_processes.TryGetValue(processId, out process) || process.Exited)
            {
                // E_INVALIDARG, which .NET gives as ArgumentException
                throw new ArgumentException("No such process runs.", "processId");
            }
            return process;
        }

        /// <summary>
        /// Starts the agent of a package downloaded to the device's \Packages\ folder.
        /// </summary>
        public void LaunchPackage(string packageId, string arguments, out uint processId)
        {
            CheckConnected();
            if (!Directory.Exists(Local(@"\Packages\" + packageId)))
            {
                throw new FileNotFoundException(packageId);
            }
            processId = ++m_lastProcessId;
            m_processes[processId] = new AgentProcess();
        }

        /// <summary>
        /// Ends a running process.
        /// </summary>
        public void TerminateProcess(uint processId)
        {
            AgentProcess process = RunningProcess(processId);
            process.Exited = true;
            process.ExitCode = 1;
        }

        /// <summary>
        /// Whether a process started here has exited, and its exit code.
        /// </summary>
        public void GetProcessExitCode(uint processId, out bool exited, out uint exitCode)
        {
            AgentProcess process;
            if (!m_processes.TryGetValue(processId, out process))
            {
                throw new ArgumentException("No such process was started.", "processId");
            }
            exited = process.Exited;
            exitCode = process.ExitCode;
        }

        /// <summary>
        /// This connection hands out no process handles, so every handle is refused.
        /// </summary>
        public void CloseProcessHandle(uint handle)
        {
            throw new ArgumentException("No such process handle.", "handle");
        }

        /// <summary>
        /// Opens a stream to a service of a running agent, as the COM object the managed
        /// transport stream interface is cast from. The echo agent serves every service id.
        /// </summary>
        public object ConnectToService(uint processId, string serviceId)
        {
            CheckConnected();
            AgentProcess process;
            if (!m_processes.TryGetValue(processId, out process) || process.Exited)
            {
                // HRESULT_FROM_WIN32(ERROR_SERVICE_NOT_ACTIVE)
                throw Error("The agent does not run.", 0x80070426);
            }
            return new TransportStream(process).GetTransparentProxy();
        }

        #endregion
    }
}
