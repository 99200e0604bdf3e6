using System;
using System.Runtime.InteropServices;

namespace PortableDeviceSync
{
    /// <summary>
    /// Fields marshal in declaration order; the first is a fixed 256-byte array.
    /// </summary>
    public class FileStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] a;
        public int b;
        public UInt64 c;
        public int d;
    };
}
