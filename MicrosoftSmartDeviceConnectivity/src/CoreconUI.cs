namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The messages of the library's exceptions.
    /// </summary>
    internal static class CoreconUI
    {
        /// <summary>
        /// These are internal, so only this assembly reads them. Changing one changes the text
        /// callers see in exception messages.
        /// </summary>
        internal const string ErrorFileNameEmpty = "The file name is empty.";
        internal const string ErrorIllegalCharInFilename = "The name holds a character that a file name can't hold.";
        internal const string ErrorApplicationNotInstalled = "The application is not installed on the device.";
        internal const string ErrorNonDebugAppStoreAccess = "Only the isolated store of a debug application can be reached.";
        internal const string ErrorProcessNotStarted = "No process is associated with this object.";
        internal const string ErrorProcessHasExited = "The process has already exited.";
        internal const string ErrorProcessNotExited = "The process has not exited yet.";
        /// <summary>
        /// These two match PacketObject's rule that values are read in the order and types they
        /// were written.
        /// </summary>
        internal const string ErrorEndOfPacket = "No value is left to read in the packet.";
        internal const string ErrorPacketDataType = "The next value in the packet is of another type.";
    }
}
