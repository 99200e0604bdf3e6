// Stand-in for System.Management.ManagementObject (WMI, which Mono does not implement): an instance
// that a ManagementObjectSearcher gives back.
namespace System.Management
{
    /// <summary>
    /// A WMI instance found by a query.
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(string className)
            : base(className)
        {
        }
    }
}
