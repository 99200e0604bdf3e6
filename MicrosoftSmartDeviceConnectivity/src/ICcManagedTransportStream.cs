/*
 * Declares a COM dual interface, matched by its GUID, for exchanging byte arrays with a timeout
 * through Send and Recv, alongside calls that query or end the connection.
 */
using Microsoft.VisualStudio.OLE.Interop;
using System;
using System.Runtime.InteropServices;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// The byte stream to a service of an agent on the device, as the connection hands it out.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("720925ED-BF3D-4B1A-9404-5142C4DF799C")]
    [ComImport]
    internal interface ICcManagedTransportStream
    {
        [DispId(1)]
        string ID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            get;
        }
        [DispId(5)]
        bool Buffering
        {
            [DispId(5)]
            get;
            [param: In]
            [DispId(5)]
            set;
        }
        /// <summary>
        /// SizeParamIndex 2 makes the marshaller take the array length from cbData, so only the
        /// first cbData bytes of pData cross the boundary.
        /// </summary>
        [DispId(2)]
        void Send([In] uint dwTimeout, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] pData,
                  [In] uint cbData);
        /// <summary>
        /// pcbBuffer is passed both ways and also sets the marshalled length of pBuffer through
        /// SizeParamIndex 2.
        /// </summary>
        [DispId(3)]
        void Recv([In] uint dwTimeout, [Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] pBuffer,
                  [In] [Out] ref uint pcbBuffer);
        [DispId(4)]
        bool IsDataAvailable();
        [DispId(6)]
        bool IsConnected();
        [DispId(7)]
        void Disconnect();
    }
}
