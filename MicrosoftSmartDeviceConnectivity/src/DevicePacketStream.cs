using System;

namespace Microsoft.SmartDevice.ConnectivityQ
{
    /// <summary>
    /// A stream of packets to a service of an agent on the device. Each packet goes over the
    /// byte stream as its length (Int32) and then its byte form.
    /// </summary>
    public class DevicePacketStream
    {
        /// <summary>
        /// Milliseconds a send or a receive may take.
        /// </summary>
        const uint Timeout = 5000;

        ICcManagedTransportStream mStream;
        IPacketFormatter mFormatter = new PacketFormatter();

        internal DevicePacketStream(ICcManagedTransportStream stream)
        {
            mStream = stream;
        }

        /// <summary>
        /// Whether the stream buffers what is sent.
        /// </summary>
        public bool Buffering { get { return Device.Call(() => mStream.Buffering); } }

        /// <summary>
        /// Whether the stream is connected.
        /// </summary>
        public bool IsConnected()
        {
            return Device.Call(() => mStream.IsConnected());
        }

        /// <summary>
        /// Whether data waits to be read.
        /// </summary>
        public bool IsPacketAvailable()
        {
            return Device.Call(() => mStream.IsDataAvailable());
        }

        /// <summary>
        /// Sends a packet.
        /// </summary>
        public void Write(Packet packet)
        {
            byte[] data = mFormatter.Serialize(packet);
            byte[] frame = new byte[4 + data.Length];
            BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
            data.CopyTo(frame, 4);
            Device.Call(() => mStream.Send(Timeout, frame, (uint)frame.Length));
        }

        /// <summary>
        /// Receives the next packet.
        /// </summary>
        public Packet Read()
        {
            return mFormatter.Deserialize(Receive(BitConverter.ToInt32(Receive(4), 0)));
        }

        /// <summary>
        /// Receives count bytes, in as many pieces as the stream gives them.
        /// </summary>
        private byte[] Receive(int count)
        {
            byte[] data = new byte[count];
            int received = 0;
            while (received < count)
            {
                byte[] buffer = new byte[count - received];
                uint size = (uint)buffer.Length;
                Device.Call(() => mStream.Recv(Timeout, buffer, ref size));
                Array.Copy(buffer, 0, data, received, size);
                received += (int)size;
            }
            return data;
        }

        /// <summary>
        /// Disconnects the stream.
        /// </summary>
        public void Close()
        {
            Device.Call(() => mStream.Disconnect());
        }
    }
}
