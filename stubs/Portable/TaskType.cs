// Stand-in for the kinds of transfer of the portable-device layer; the folders keep no kind, so a
// file is always reported as Unspecified.
namespace Portable
{
    /// <summary>
    /// Kind of a file sent to or read from the device.
    /// </summary>
    public enum TaskType
    {
        Unspecified = 0
    }
}
