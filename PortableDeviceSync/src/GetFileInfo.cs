/*
 * Bridges the storage's file-info completion interface to a delegate. GetFileInfo_Callback
 * forwards the ID, Portable.FileInfo, argument and error code unchanged to GetFileInfoComplete, or
 * discards them if none is set. Devices uses it for content streaming, name lookup and size
 * lookup.
 */
using System;
using Portable;

namespace PortableDeviceSync
{
    public class GetFileInfo : IGetFileInfoCallback
    {
        private Action<string, Portable.FileInfo, object, int> m_getFileInfoComplete;
        public Action<string, Portable.FileInfo, object, int> GetFileInfoComplete
        {
            get { return m_getFileInfoComplete; }
            set { m_getFileInfoComplete = value; }
        }
        #region IGetFileInfoCallback Members

        public void GetFileInfo_Callback(string strFileID, Portable.FileInfo fileInfo, 
            object objParam, int nErrCode)
        {
            if (null != GetFileInfoComplete)
            {
                GetFileInfoComplete(strFileID, fileInfo, objParam, nErrCode);
            }
        }

        #endregion
    }
}
