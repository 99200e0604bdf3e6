// Stand-in for System.Management.ConnectionOptions (WMI, which Mono does not implement): the stand-
// in needs no credentials, so it holds nothing.
namespace System.Management
{
    /// <summary>
    /// Options for a WMI connection.
    /// </summary>
    public class ConnectionOptions
    {
    }
}
