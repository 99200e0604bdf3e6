// Stand-in for a device's storage in the portable-device layer: the files and sub-folders of the
// device's folder, a file or folder ID the path inside that folder ("" the folder itself). Like
// the real layer, the requests that take a callback answer it on a worker thread, after the call
// has returned; nErrCode is then 0 or the failure's HRESULT.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Portable
{
    /// <summary>
    /// The files and folders of one device.
    /// </summary>
    public class Storage
    {
        private string m_deviceFolder;

        internal Storage(string deviceFolder)
        {
            m_deviceFolder = deviceFolder;
        }

        /// <summary>
        /// Answers with the IDs of all files on the device, in every folder.
        /// </summary>
        public void GetAllFiles(object objParam, IGetAllFilesCallback callback)
        {
            Answer(delegate
            {
                string[] files = null;
                int errCode = Try(delegate
                {
                    files = ToIDs(Directory.GetFiles(m_deviceFolder, "*", SearchOption.AllDirectories));
                });
                callback.GetAllFiles_Callback(files, objParam, errCode);
            });
        }

        /// <summary>
        /// The IDs of all folders below the given one.
        /// </summary>
        public string[] GetFolders(string parentID)
        {
            return ToIDs(Directory.GetDirectories(PathOf(parentID), "*", SearchOption.AllDirectories));
        }

        /// <summary>
        /// The IDs of the files directly in the given folder.
        /// </summary>
        public string[] GetFiles(string parentID)
        {
            return ToIDs(Directory.GetFiles(PathOf(parentID)));
        }

        /// <summary>
        /// Answers with the file's information, or with null and an error for an ID that is not a
        /// file.
        /// </summary>
        public void GetFileInfo(string fileID, object objParam, IGetFileInfoCallback callback)
        {
            Answer(delegate
            {
                FileInfo fileInfo = null;
                int errCode = Try(delegate { fileInfo = new FileInfo(fileID, PathOf(fileID)); });
                callback.GetFileInfo_Callback(fileID, fileInfo, objParam, errCode);
            });
        }

        /// <summary>
        /// Copies a PC file into the given folder under fileName, never over a file already there,
        /// and answers with its new ID. The device keeps no kind, so type is not stored.
        /// </summary>
        public void SendFile(string srcFilePath, string fileName, string parentID, object objParam, TaskType type,
            ISendFileCallback callback)
        {
            Answer(delegate
            {
                string newID = Path.Combine(parentID ?? string.Empty, fileName);
                int errCode = Try(delegate { File.Copy(srcFilePath, PathOf(newID), false); });
                callback.SendFile_Callback(srcFilePath, fileName, parentID, 0 == errCode ? newID : null, objParam,
                    errCode);
            });
        }

        /// <summary>
        /// Deletes the file and answers; an ID that is not a file answers with an error.
        /// </summary>
        public void DeleteFile(string fileID, IDeleteFileCallback callback)
        {
            Answer(delegate
            {
                int errCode = Try(delegate
                {
                    if (!File.Exists(PathOf(fileID)))
                    {
                        throw new FileNotFoundException("No file " + fileID);
                    }
                    File.Delete(PathOf(fileID));
                });
                callback.DeleteFile_Callback(fileID, errCode);
            });
        }

        private string PathOf(string id)
        {
            return Path.Combine(m_deviceFolder, id ?? string.Empty);
        }

        private string[] ToIDs(string[] paths)
        {
            int start = m_deviceFolder.TrimEnd(Path.DirectorySeparatorChar).Length + 1;
            Array.Sort(paths, StringComparer.Ordinal);
            return paths.Select(path => path.Substring(start)).ToArray();
        }

        private static int Try(Action work)
        {
            try
            {
                work();
                return 0;
            }
            catch (Exception e)
            {
                return e.HResult;
            }
        }

        private static void Answer(Action answer)
        {
            ThreadPool.QueueUserWorkItem(delegate { answer(); });
        }
    }
}
