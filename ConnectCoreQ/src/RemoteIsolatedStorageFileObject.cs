/*
 * Adapts a ConnectivityQ remote isolated store to IRemoteIsolatedStorageFile. Most calls forward
 * directly to the wrapped store. Two of them add their own handling: the directory listing creates
 * a missing directory first and returns entries wrapped as RemoteFileInfoObject, and DeleteFile
 * checks that the file exists before deleting it.
 */
namespace ConnectCoreQ
{
    using System;
    using System.Collections.Generic;
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    public class RemoteIsolatedStorageFileObject : IRemoteIsolatedStorageFile
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteIsolatedStorageFile innerStorage;
        /// <summary>
        /// The same string serves both as the directory checked and created and as the argument to
        /// the inner listing.
        /// </summary>
        public List<IRemoteFileInfo> GetDirectoryListing(string searchPattern)
        {
            List<IRemoteFileInfo> fileInfos = new List<IRemoteFileInfo>();
            // A missing directory is created on the device before listing, so this query can
            // change device state.
            if (!innerStorage.DirectoryExists(searchPattern))
            {
                innerStorage.CreateDirectory(searchPattern);
            }
            // Any exception from listing or wrapping is swallowed and the entries gathered so far
            // are returned. An empty list therefore can mean either no entries or a failure.
            // Exceptions from the existence check and creation above are not caught.
            try
	        {
                List<Microsoft.SmartDevice.ConnectivityQ.RemoteFileInfo> listing = innerStorage.GetDirectoryListing(searchPattern);
                foreach (var item in listing)
                {
                    fileInfos.Add(new RemoteFileInfoObject(item));
                }     
	        }
	        catch (System.Exception)
	        {
	        }
            return fileInfos;
        }

        public void CreateDirectory(string targetDeviceDirPath)
        {
            innerStorage.CreateDirectory(targetDeviceDirPath);
        }

        public bool DirectoryExists(string targetDeviceDirPath)
        {
            return innerStorage.DirectoryExists(targetDeviceDirPath);
        }
        public void DeleteDirectory(string targetDeviceDirPath)
        {
            innerStorage.DeleteDirectory(targetDeviceDirPath);
        }

        /// <summary>
        /// Deleting a file that does not exist does nothing, because the inner delete is called
        /// only when FileExists returns true.
        /// </summary>
        public void DeleteFile(string targetDeviceFilePath)
        {
            if (innerStorage.FileExists(targetDeviceFilePath))
            {
                innerStorage.DeleteFile(targetDeviceFilePath);
            }
        }

        public bool FileExists(string targetDeviceFilePath)
        {
            return innerStorage.FileExists(targetDeviceFilePath);
        }

        /// <summary>
        /// The createNew flag is passed through to the inner store unchanged.
        /// </summary>
        public void ReceiveFile(string sourceDeviceFilePath, string targetDesktopFilePath, bool createNew)
        {
            innerStorage.ReceiveFile(sourceDeviceFilePath, targetDesktopFilePath, createNew);
        }

        public void SendFile(string sourceDesktopFilePath, string targetDeviceFilePath, bool createNew)
        {
            innerStorage.SendFile(sourceDesktopFilePath, targetDeviceFilePath, createNew);
        }

        internal RemoteIsolatedStorageFileObject(Microsoft.SmartDevice.ConnectivityQ.RemoteIsolatedStorageFile remoteISFile)
        {
            innerStorage = remoteISFile;
        }
    }
}
