namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// What a file transfer does when the target file exists; the values are Win32's.
    /// </summary>
    public enum FileCreationDispositionFlags
    {
        /// <summary>
        /// Refuses an existing target file.
        /// </summary>
        CONMAN_CREATE_NEW = 1,

        /// <summary>
        /// Overwrites an existing target file.
        /// </summary>
        CONMAN_CREATE_ALWAYS = 2,
    }
}
