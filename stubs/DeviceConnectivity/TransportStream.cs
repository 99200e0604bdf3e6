// Stand-in for the COM stream that the connectivity interop opens to a service of an agent on the
// phone, the managed transport stream. A managed object can't be cast to a COM interface it does
// not implement, so the stream is a RealProxy that says it can be cast to any type
// (IRemotingTypeInfo) and answers the interface's calls by name. The agent at the phone's end
// sends back every byte sent to it, so each packet written comes back to be read.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Microsoft.VisualStudio.DeviceConnectivity.Interop
{
    /// <summary>
    /// A stream to an echoing agent on the device.
    /// </summary>
    internal class TransportStream : RealProxy, IRemotingTypeInfo
    {
        ConManServer.AgentProcess m_agent;
        Queue<byte> m_echo = new Queue<byte>();
        bool m_connected = true;

        internal TransportStream(ConManServer.AgentProcess agent)
            : base(typeof(MarshalByRefObject))
        {
            m_agent = agent;
        }

        /// <summary>
        /// The type name the proxy stands for.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// The stream answers as whatever interface it is cast to.
        /// </summary>
        public bool CanCastTo(Type fromType, object o)
        {
            return true;
        }

        private void CheckConnected()
        {
            if (!m_connected || m_agent.Exited)
            {
                // HRESULT_FROM_WIN32(ERROR_NOT_CONNECTED)
                throw ConManServer.Error("The stream is not connected.", 0x800708CA);
            }
        }

        /// <summary>
        /// Answers Send, Recv, IsDataAvailable, IsConnected, Disconnect and Buffering.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            object result = null;
            try
            {
                switch (call.MethodName)
                {
                    case "Send":
                        CheckConnected();
                        byte[] data = (byte[])args[1];
                        for (uint i = 0; i < (uint)args[2]; ++i)
                        {
                            m_echo.Enqueue(data[i]);
                        }
                        break;
                    case "Recv":
                        CheckConnected();
                        if (m_echo.Count == 0)
                        {
                            // Nothing was sent, so nothing comes back: HRESULT_FROM_WIN32(ERROR_TIMEOUT)
                            throw ConManServer.Error("Nothing came from the agent in time.", 0x800705B4);
                        }
                        byte[] buffer = (byte[])args[1];
                        uint count = Math.Min((uint)args[2], (uint)m_echo.Count);
                        for (uint i = 0; i < count; ++i)
                        {
                            buffer[i] = m_echo.Dequeue();
                        }
                        args[2] = count;
                        break;
                    case "IsDataAvailable":
                        result = m_echo.Count > 0;
                        break;
                    case "IsConnected":
                        result = m_connected && !m_agent.Exited;
                        break;
                    case "Disconnect":
                        m_connected = false;
                        break;
                    case "get_Buffering":
                        // Off, as a stream opens; nothing here turns it on.
                        result = false;
                        break;
                    default:
                        throw new NotSupportedException(call.MethodName);
                }
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }
}
