// Stand-in for System.Management.ManagementNamedValueCollection (WMI, which Mono does not
// implement): named context values.
using System.Collections.Specialized;

namespace System.Management
{
    /// <summary>
    /// Named values given as a WMI context.
    /// </summary>
    public class ManagementNamedValueCollection : NameObjectCollectionBase
    {
    }
}
