// Stand-in for the interop's system time struct, the time part of tagSystemInfoEx.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// A date and time, field by field.
    /// </summary>
    public struct _SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }
}
