/*
 * Bridges the storage's all-files completion interface to a delegate. GetAllFiles_Callback passes
 * the file array, caller argument and error code unchanged to GetAllFilesComplete, and drops them
 * when none is set. Devices.GetAllFiles sets the delegate before handing this object to storage.
 */
using System;
using Portable;

namespace PortableDeviceSync
{
    public class GetAllFiles : IGetAllFilesCallback
    {
        private Action<string[], object, int> m_getAllFilesComplete;
        public Action<string[], object, int> GetAllFilesComplete
        {
            get { return m_getAllFilesComplete; }
            set { m_getAllFilesComplete = value; }
        }
        #region IGetAllFilesCallback Members

        public void GetAllFiles_Callback(string[] strFiles, object objParam, int nErrCode)
        {
            if (null != GetAllFilesComplete)
            {
                GetAllFilesComplete(strFiles, objParam, nErrCode);
            }
        }

        #endregion
    }
}
