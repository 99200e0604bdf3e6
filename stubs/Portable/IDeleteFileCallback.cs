// Stand-in for the portable-device layer's callback of Storage.DeleteFile.
namespace Portable
{
    /// <summary>
    /// Receives the answer to a delete, on a worker thread after the request call has
    /// returned.
    /// </summary>
    public interface IDeleteFileCallback
    {
        /// <summary>
        /// nErrCode is 0 on success, else the failure's HRESULT.
        /// </summary>
        void DeleteFile_Callback(string strFileID, int nErrCode);
    }
}
