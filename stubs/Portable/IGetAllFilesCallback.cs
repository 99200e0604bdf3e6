// Stand-in for the portable-device layer's callback of Storage.GetAllFiles.
namespace Portable
{
    /// <summary>
    /// Receives the answer to the listing of all files, on a worker thread after the request call has
    /// returned.
    /// </summary>
    public interface IGetAllFilesCallback
    {
        /// <summary>
        /// nErrCode is 0 on success, else the failure's HRESULT.
        /// </summary>
        void GetAllFiles_Callback(string[] strFiles, object objParam, int nErrCode);
    }
}
