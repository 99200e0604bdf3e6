using System;
using Portable;

namespace PortableDeviceSync
{
    /// <summary>
    /// Adapts ISendFileCallback to a settable delegate so a lambda can receive the source path,
    /// destination name, parent ID, new file ID, state object and error code.
    /// </summary>
    public class SendFile : ISendFileCallback
    {
        private Action<string, string, string, string, object, int> m_sendFileCompleted;
        public Action<string, string, string, string, object, int> SendFileCompleted
        {
            get { return m_sendFileCompleted; }
            set { m_sendFileCompleted = value; }
        }
        #region ISendFileCallback Members

        public void SendFile_Callback(string strSrcFilePath, string strDestFileName, string strParentID,
            string strNewID, object objParam, int nErrCode)
        {
            // Without a handler the result of the send is dropped.
            if (null != SendFileCompleted)
            {
                SendFileCompleted(strSrcFilePath, strDestFileName, strParentID, strNewID, objParam, nErrCode);
            }
        }

        #endregion
    }
}
