// Stand-in for System.Management.PropertyData (WMI, which Mono does not implement): one property of
// an instance.
namespace System.Management
{
    /// <summary>
    /// A property of a WMI instance.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The property's name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The property's value.
        /// </summary>
        public object Value { get; private set; }
    }
}
