/*
 * Adapts the storage's delete-completion interface to a settable delegate. DeleteFile_Callback
 * passes the file ID and error code on to DeleteFileComplete, and does nothing when no delegate is
 * set.
 */
using System;
using Portable;

namespace PortableDeviceSync
{
    public class DeleteFile : IDeleteFileCallback
    {
        private Action<string, int> m_deleteFileComplete;
        public Action<string, int> DeleteFileComplete
        {
            get { return m_deleteFileComplete; }
            set { m_deleteFileComplete = value; }
        }
        #region IDeleteFileCallback Members

        public void DeleteFile_Callback(string strFileID, int nErrCode)
        {
            if (null != DeleteFileComplete)
            {
                DeleteFileComplete(strFileID, nErrCode);
            }
        }

        #endregion
    }
}
