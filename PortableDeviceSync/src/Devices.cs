/*
 * Wraps one portable device for the rest of the program. The constructor sets up the shared device
 * manager, and Init connects to the first listed device and fetches its storage. The other members
 * list, read, send or delete files through that storage or through native exports. Init must run
 * before any storage member, since m_spStorage is only assigned there. Listing and file-info calls
 * finish through callback objects that forward the native result to the caller's delegate. The
 * native copy calls block and throw on a nonzero return code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Portable;

namespace PortableDeviceSync
{
    public class Devices
    {
        /// <summary>
        /// Set once in the constructor and stays null if setup throws. In that case Init does
        /// nothing and DeviceCount reports 0.
        /// </summary>
        private DeviceManger m_spDeviceMgr;
        private Storage m_spStorage;
        /// <summary>
        /// The connected device, null until Init finds at least one device. DeviceID reads its ID
        /// from here.
        /// </summary>
        private PortableDevice? m_device;
        public PortableDevice? Device;
        /// <summary>
        /// Blocking native copy to the device that returns 0 on success. It writes the new object's
        /// ID into newFileIDSB, with fileIDLength given as that buffer's capacity.
        /// </summary>
        [DllImport("Device.dll")]
        public static extern int SendFile([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string srcFilePath
            , [MarshalAs(UnmanagedType.LPWStr)] string parentID, [MarshalAs(UnmanagedType.LPWStr)] string fileName, int type
            , [MarshalAs(UnmanagedType.LPWStr)]StringBuilder newFileIDSB, int fileIDLength);

        /// <summary>
        /// Blocking native copy from the device into targetPath; 0 means success.
        /// </summary>
        [DllImport("Device.dll")]
        public static extern int RecvFile([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId,
            [MarshalAs(UnmanagedType.LPWStr)] string targetPath);

#pragma warning disable 618
        /// <summary>
        /// Any exception during setup is swallowed, leaving the manager unset.
        /// </summary>
        public Devices()
        {
            Device = null;
            m_device = null;
            try
            {
                DeviceManger.InitInstance(Convert.ToInt32(PortableDevice_UT.Option_None));
                m_spDeviceMgr = DeviceManger.Instance;
                m_spDeviceMgr.Init(new System.Windows.Forms.Form());
            }
            catch
            { }
        }

        /// <summary>
        /// Only the first device in the list is used, and later ones are ignored. Failures are
        /// swallowed, so a failed Connect can leave m_device set while m_spStorage stays null.
        /// </summary>
        public void Init()
        {
            try
            {
                var deviceList = m_spDeviceMgr.GetPortableDeviceList();
                if (deviceList.Count > 0)
                {
                    m_device = deviceList[0];
                    m_spDeviceMgr.Connect(m_device.Value.deviceId);
                    m_spStorage = m_spDeviceMgr.GetStorage(m_device.Value.deviceId);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Queries the native list on every read instead of caching it, and any error yields 0.
        /// </summary>
        public int DeviceCount
        {
            get
            {
                try
                {
                    return m_spDeviceMgr.GetPortableDeviceList().Count;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public string DeviceID
        {
            get
            {
                if (m_device != null)
                {
                    return m_device.Value.deviceId;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Asynchronous: the list arrives through the callback object. A nonzero error code becomes
        /// an empty list, and nothing is raised when callback is null.
        /// </summary>
        public void GetAllFiles(Action<List<string>> callback)
        {
            GetAllFiles base_callback = new GetAllFiles();
            base_callback.GetAllFilesComplete = delegate(string[] files, object arg, int errorCode)
                {
                    if (null != callback)
                    {
                        if (0 == errorCode)
                        {
                            callback(files.ToList());
                        }
                        else
                        {
                            callback(new List<string>());
                        }
                    }
                };
            m_spStorage.GetAllFiles(null, base_callback);
        }

        /// <summary>
        /// Synchronous, unlike GetAllFiles: folders under the empty parent ID are fetched and
        /// handed to callback before this method returns.
        /// </summary>
        public void GetAllFolders(Action<List<string>> callback)
        {
            var folders = m_spStorage.GetFolders("");
            if (null != callback)
            {
                callback(folders.ToList());
            }
        }
        public void CopyFileToPC(string fileId, string fullPath)
        {
            // The file lands under a .tmp name first and is renamed only after RecvFile returns 0.
            // A failure throws before any rename.
            var targetPath = fullPath + ".tmp";
            var nResult = RecvFile(DeviceID, fileId, targetPath);
            if (0 != nResult)
            {
                throw new Exception("RecvFile failed. ErrorCode:" + nResult);
            }
            // A taken name gets a numbered variant. For example, with a.txt and a(1).txt present,
            // the first loop pass rebuilds a(1).txt, finds it taken and moves index to 2. The next
            // pass builds a(2).txt, which is free, so the file becomes a(2).txt.
            if (File.Exists(fullPath))
            {
                string dir = Path.GetDirectoryName(fullPath);
                string fileNameOnly = Path.GetFileNameWithoutExtension(fullPath);
                string extension = Path.GetExtension(fullPath);
                int index = 1;
                fullPath = Path.Combine(dir, fileNameOnly + "(" + index + ")" + extension);
                while (File.Exists(fullPath))
                {
                    fullPath = Path.Combine(dir, fileNameOnly + "(" + index + ")" + extension);
                    ++index;
                }
            }
            File.Move(targetPath, fullPath);
        }

        public void CopyFileToPhone(string srcFilePath, string fileName, string parentID, TaskType taskType, out string newFileID)
        {
            // The new object ID is read back through a 1024-character buffer. A nonzero result
            // throws, and newFileID is then not assigned.
            int len = 1024;
            StringBuilder sb = new StringBuilder(len);
            var nResult = SendFile(DeviceID, srcFilePath, parentID, fileName, (int)taskType, sb, len);
            if(0!=nResult)
            {
                throw new Exception("Error occured when copying file:" + nResult);
            }
            newFileID = sb.ToString();
        }

        /// <summary>
        /// Streams the file's content to callback in ordered chunks of at most 1,024,000 bytes, and
        /// the bool is true only on the last chunk. The same buffer array, always 1,024,000 long,
        /// is passed every time. The receiver must use fileSize to know how many bytes of the final
        /// chunk are real, and the array's contents may be replaced by the next read.
        /// </summary>
        public void GetFileInfo(string fileID, Action<string, string, TaskType, ulong, bool, byte[]> callback)
        {
            GetFileInfo base_callback = new GetFileInfo();
            base_callback.GetFileInfoComplete = delegate(string FileID, Portable.FileInfo fileInfo, object args, int errorCode)
                {
                    if (null != callback && 0 == errorCode)
                    {
                        var fileSize = fileInfo.GetFileSize();
                        ulong leftSize = fileSize;
                        const int bufferSize = 1024000;
                        var buffer = new byte[bufferSize];
                        ulong i = 0;
                        // A zero-length file is answered once, as the final chunk; on error the
                        // callback is not raised.
                        if (0 == leftSize)
                        {
                            callback(fileInfo.FileId, fileInfo.GetFileName(), fileInfo.TaskType, fileSize, true, buffer);
                        }
                        // Example: for 2,500,000 bytes, two full reads at offsets 0 and 1,024,000
                        // leave 452,000. Those are read at offset 2,048,000 and sent as the last
                        // chunk.
                        while (leftSize > 0)
                        {
                            if (leftSize <= bufferSize)
                            {
                                // leftSize is at most bufferSize here, so the conversion to uint
                                // cannot overflow.
                                fileInfo.Read(i, Convert.ToUInt32(leftSize), ref buffer);
                                callback(fileInfo.FileId, fileInfo.GetFileName(), fileInfo.TaskType, fileSize, true, buffer);
                                break;
                            }
                            fileInfo.Read(i, bufferSize, ref buffer);
                            callback(fileInfo.FileId, fileInfo.GetFileName(), fileInfo.TaskType, fileSize, false, buffer);
                            i += bufferSize;
                            if (leftSize > bufferSize)
                            {
                                leftSize -= bufferSize;
                            }

                        }
                    }
                };
            m_spStorage.GetFileInfo(fileID, null, base_callback);
        }

        /// <summary>
        /// On error, callback still runs, with an empty name and TaskType.Unspecified.
        /// </summary>
        public void GetFileNameByID(string fileID, Action<string, TaskType> callback)
        {
            GetFileInfo base_callback = new GetFileInfo();
            base_callback.GetFileInfoComplete = delegate(string FileID, Portable.FileInfo fileInfo, object args, int errorCode)
            {
                if (null != callback)
                {
                    if (0 == errorCode)
                    {
                        callback(fileInfo.GetFileName(), fileInfo.TaskType);
                    }
                    else
                    {
                        callback(string.Empty, TaskType.Unspecified);
                    }
                }
            };
            m_spStorage.GetFileInfo(fileID, null, base_callback);
        }

        /// <summary>
        /// The unsigned size is cast to long. On error, callback gets an empty name and 0.
        /// </summary>
        public void GetFileInfoByID(string fileID, Action<string, long> callback)
        {
            GetFileInfo base_callback = new GetFileInfo();
            base_callback.GetFileInfoComplete = delegate(string FileID, Portable.FileInfo fileInfo, object args, int errorCode)
            {
                if (null != callback)
                {
                    if (0 == errorCode)
                    {
                        callback(fileInfo.GetFileName(), (long)fileInfo.GetFileSize());
                    }
                    else
                    {
                        callback(string.Empty, 0L);
                    }
                }
            };
            m_spStorage.GetFileInfo(fileID, null, base_callback);
        }

        public void GetFiles()
        {
            m_spStorage.GetFiles("Files");
        }

        /// <summary>
        /// Asynchronous counterpart of the native SendFile. Callback receives the new ID, the
        /// caller's own sourceFilePath rather than the path echoed by storage, and true only when
        /// the error code is 0.
        /// </summary>
        public void SendFile(string sourceFilePath, string fileName, string parentID, TaskType type, Action<string, string, bool> callback)
        {
            SendFile base_callback = new SendFile();
            base_callback.SendFileCompleted = delegate(string strSrcFilePath, string strDestFileName, string strParentID, string strNewID, object objParam, int nErrCode)
            {
                if (null != callback)
                {
                    callback(strNewID, sourceFilePath, (0 == nErrCode));
                }
            };
            m_spStorage.SendFile(sourceFilePath, fileName, parentID, null, type, base_callback);
        }

        /// <summary>
        /// The completion handler does nothing, so the delete's error code is dropped and the
        /// caller cannot learn whether it succeeded.
        /// </summary>
        public void DeleteFile(string fileId)
        {
            var callback = new DeleteFile() { DeleteFileComplete = delegate(string a, int b) { } };
            m_spStorage.DeleteFile(fileId, callback);
        }
#pragma warning restore 618
    }
}
