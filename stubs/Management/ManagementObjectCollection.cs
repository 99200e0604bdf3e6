// Stand-in for System.Management.ManagementObjectCollection (WMI, which Mono does not implement):
// the instances a query found.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The instances found by a ManagementObjectSearcher.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            _items = items;
        }

        /// <summary>
        /// Enumerates the instances.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
