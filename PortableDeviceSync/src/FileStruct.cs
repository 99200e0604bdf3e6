using System;
using System.Runtime.InteropServices;

namespace PortableDeviceSync
{
    /// <summary>
    /// Fields marshal in declaration order, as a struct's do; the first is a fixed 256-byte array.
    /// </summary>
    public struct FileStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] a;
        public int b;
        public UInt64 c;
        public int d;
    };
}
