/*
 * Declares a two-way conversion between Packet objects and raw byte arrays.
 */
namespace Microsoft.SmartDevice.ConnectivityQ
{
    interface IPacketFormatter
    {
        byte[] Serialize(Packet packet);
        Packet Deserialize(byte[] data);
    }
}
