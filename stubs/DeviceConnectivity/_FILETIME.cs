// Stand-in for the interop's file time struct: a Windows file time split in two 32-bit halves.
namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// A Windows file time, low half and high half.
    /// </summary>
    public struct _FILETIME
    {
        /// <summary>
        /// Low 32 bits.
        /// </summary>
        public uint dwLowDateTime;

        /// <summary>
        /// High 32 bits.
        /// </summary>
        public uint dwHighDateTime;
    }
}
