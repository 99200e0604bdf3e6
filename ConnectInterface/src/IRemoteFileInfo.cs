namespace Connect.Interface
{
    using System.IO;

    /// <summary>
    ///   Exposes methods for getting information about individual files on a remote device.
    /// </summary>
    public interface IRemoteFileInfo
    {
        /// <summary>
        ///   Gets the name of this file.
        /// </summary>
        string Name { get; }

        /// <summary>
        ///   Gets the length of this file.
        /// </summary>
        long Length { get; }
        
        /// <summary>
        ///   Gets or sets the file attribute for the file.
        /// </summary>
        FileAttributes FileAttribute { get; set; }

        /// <summary>
        ///   Determines whether this entry is a directory.
        /// </summary>
        bool IsDirectory();
    }
}
