/*
 * Adapts a ConnectivityQ remote agent to IRemoteAgent. It starts the agent and opens packet
 * streams, each returned stream being wrapped in a DevicePacketStreamObject.
 */
namespace ConnectCoreQ
{
    using Microsoft.SmartDevice.ConnectivityQ;
    using Connect.Interface;

    public class RemoteAgentObject : IRemoteAgent
    {
        private Microsoft.SmartDevice.ConnectivityQ.RemoteAgent innerAgent;
        /// <summary>
        /// The service id string becomes an ObjectId for the inner call.
        /// </summary>
        public IDevicePacketStream CreatePacketStream(string serviceId)
        {
            return new DevicePacketStreamObject(innerAgent.CreatePacketStream(new ObjectId(serviceId)));
        }

        internal RemoteAgentObject(Microsoft.SmartDevice.ConnectivityQ.RemoteAgent remoteAgent)
        {
            innerAgent = remoteAgent;
        }

        public void Start(string arguments)
        {
            innerAgent.Start(arguments);
        }
    }
}
