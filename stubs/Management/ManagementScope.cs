// Stand-in for System.Management.ManagementScope (WMI, which Mono does not implement): the stand-in
// answers for this machine only, so the path is not used.
namespace System.Management
{
    /// <summary>
    /// The WMI namespace that queries run in.
    /// </summary>
    public class ManagementScope
    {
        /// <summary>
        /// A scope for this path.
        /// </summary>
        public ManagementScope(string path, ConnectionOptions options)
        {
        }
    }
}
