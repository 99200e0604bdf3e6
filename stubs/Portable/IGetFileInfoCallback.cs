// Stand-in for the portable-device layer's callback of Storage.GetFileInfo.
namespace Portable
{
    /// <summary>
    /// Receives the answer to a file information request, on a worker thread after the request call has
    /// returned.
    /// </summary>
    public interface IGetFileInfoCallback
    {
        /// <summary>
        /// nErrCode is 0 on success, else the failure's HRESULT.
        /// </summary>
        void GetFileInfo_Callback(string strFileID, FileInfo fileInfo, object objParam, int nErrCode);
    }
}
