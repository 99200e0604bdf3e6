/*
 * Reads a device file by position. Each Read asks the native reader for the next count bytes at
 * the stream's private offset, copies what arrived into the caller's buffer, and advances the
 * offset by that amount. The offset starts at 0 and only moves forward, so the file can be read
 * once from start to end.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PortableDeviceSync
{
    /// <summary>
    /// Read-only stream over a device file; only sequential Read works, and seeking, writing,
    /// Length and Position all throw.
    /// </summary>
    public class PortableFileStream : Stream
    {
        private string m_deviceID;
        private string m_fileId;
        /// <summary>
        /// Next byte offset to request. Only Read changes it, by the number of bytes actually
        /// returned.
        /// </summary>
        private long m_position;

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        [DllImport("Device.dll")]
        public static extern int ReadFileFromDevice([MarshalAs(UnmanagedType.LPWStr)] string deviceID, [MarshalAs(UnmanagedType.LPWStr)] string fileId, ulong uOffset, uint uCount, byte[] buffer, ref uint readSize);

        public PortableFileStream(string deviceID, string fileId)
            : base()
        {
            m_deviceID = deviceID;
            m_fileId = fileId;
            m_position = 0;
        }

        /// <summary>
        /// Nothing is buffered for writing, so there is nothing to flush.
        /// </summary>
        public override void Flush()
        {
        }

        /// <summary>
        /// A scratch array of count bytes is filled first, then readSize bytes are copied into
        /// buffer at offset. A nonzero native result throws without moving the position. A readSize
        /// of 0 makes Read return 0, which Stream callers take as end of data.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            uint readSize = 0;
            var inputOffset = Convert.ToUInt64(m_position);
            // Convert.ToUInt32 throws OverflowException for a negative count.
            var countSize = Convert.ToUInt32(count);
            byte[] data = new byte[count];
            var nResult = ReadFileFromDevice(m_deviceID, m_fileId, inputOffset, countSize, data, ref readSize);
            if (0 != nResult)
            {
                throw new Exception("ReadFileFromDevice failed. ErrorCode:" + nResult);
            }
            m_position += readSize;
            Array.Copy(data, 0, buffer, offset, readSize);
            return Convert.ToInt32(readSize);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
