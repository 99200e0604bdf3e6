// Stand-in for System.Management.ManagementBaseObject (WMI, which Mono does not implement): one
// instance of a class, with the properties read from the stand-in's data file.
using System.Text;

namespace System.Management
{
    /// <summary>
    /// A WMI instance: its class name and its properties.
    /// </summary>
    public class ManagementBaseObject
    {
        private readonly string _className;
        private readonly PropertyDataCollection _properties = new PropertyDataCollection();

        internal ManagementBaseObject(string className)
        {
            _className = className;
        }

        /// <summary>
        /// The instance's properties.
        /// </summary>
        public PropertyDataCollection Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// A property's value; null when the instance does not hold it.
        /// </summary>
        public object this[string propertyName]
        {
            get { return _properties[propertyName].Value; }
        }

        /// <summary>
        /// The instance as text; only MOF is written here.
        /// </summary>
        public string GetText(TextFormat format)
        {
            StringBuilder text = new StringBuilder();
            text.Append("\ninstance of ").Append(_className).Append("\n{\n");
            foreach (PropertyData property in _properties)
                text.Append("\t").Append(property.Name).Append(" = \"").Append(property.Value).Append("\";\n");
            return text.Append("};\n").ToString();
        }
    }
}
