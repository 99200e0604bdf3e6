// Stand-in for a file's information in the portable-device layer: a file inside a device's folder,
// its ID the path inside that folder.
using System.IO;

namespace Portable
{
    /// <summary>
    /// Name, size and content of one device file, as answered by Storage.GetFileInfo.
    /// </summary>
    public class FileInfo
    {
        private string m_path;
        private ulong m_size;

        internal FileInfo(string fileId, string path)
        {
            FileId = fileId;
            m_path = path;
            m_size = (ulong)new System.IO.FileInfo(path).Length;
        }

        /// <summary>
        /// The file's ID: its path inside the device.
        /// </summary>
        public string FileId { get; private set; }

        /// <summary>
        /// Always Unspecified: the folders keep no kind.
        /// </summary>
        public TaskType TaskType
        {
            get { return TaskType.Unspecified; }
        }

        /// <summary>
        /// The file's name, without its folder.
        /// </summary>
        public string GetFileName()
        {
            return Path.GetFileName(m_path);
        }

        /// <summary>
        /// The size in bytes when the information was taken.
        /// </summary>
        public ulong GetFileSize()
        {
            return m_size;
        }

        /// <summary>
        /// Reads up to count bytes from offset into the start of buffer; returns how many were read,
        /// fewer only at the end of the file.
        /// </summary>
        public uint Read(ulong offset, uint count, ref byte[] buffer)
        {
            using (var stream = File.OpenRead(m_path))
            {
                stream.Position = (long)offset;
                int read = 0;
                int n;
                while (read < count && 0 < (n = stream.Read(buffer, read, (int)count - read)))
                {
                    read += n;
                }
                return (uint)read;
            }
        }
    }
}
