using System;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// Thrown when the device or its connection reports an error; ErrorCode holds its HRESULT.
    /// </summary>
    public class SmartDeviceException : Exception
    {
        int mErrorCode;

        public SmartDeviceException(string message, int errorCode)
            : base(message)
        {
            mErrorCode = errorCode;
        }

        /// <summary>
        /// The HRESULT the device reported.
        /// </summary>
        public int ErrorCode { get { return mErrorCode; } }
    }
}
