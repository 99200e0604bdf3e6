// Stand-in for the portable-device layer's callback of Storage.SendFile.
namespace Portable
{
    /// <summary>
    /// Receives the answer to a send, on a worker thread after the request call has
    /// returned.
    /// </summary>
    public interface ISendFileCallback
    {
        /// <summary>
        /// nErrCode is 0 on success, else the failure's HRESULT.
        /// </summary>
        void SendFile_Callback(string strSrcFilePath, string strDestFileName, string strParentID,
            string strNewID, object objParam, int nErrCode);
    }
}
