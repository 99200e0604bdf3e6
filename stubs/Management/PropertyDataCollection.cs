// Stand-in for System.Management.PropertyDataCollection (WMI, which Mono does not implement): the
// properties of one instance, named without regard to case as in WMI.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// The properties of a WMI instance.
    /// </summary>
    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> _items = new List<PropertyData>();

        /// <summary>
        /// The named property; its value is null when the instance does not hold it.
        /// </summary>
        public PropertyData this[string propertyName]
        {
            get { return _items.Find(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase)) ?? new PropertyData(propertyName, null); }
        }

        internal void Set(string name, object value)
        {
            _items.RemoveAll(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            _items.Add(new PropertyData(name, value));
        }

        /// <summary>
        /// Enumerates the properties.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
