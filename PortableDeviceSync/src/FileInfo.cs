/*
 * Declares an empty FileInfo class that holds no fields or methods.
 */
using Portable;

namespace PortableDeviceSync
{
    public class FileInfo
    {
    }
}
