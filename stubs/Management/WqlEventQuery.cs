// Stand-in for System.Management.WqlEventQuery (WMI, which Mono does not implement): an event query
// and its polling interval.
namespace System.Management
{
    /// <summary>
    /// A WMI event query.
    /// </summary>
    public class WqlEventQuery
    {
        /// <summary>
        /// A query for events of this class that meet this condition.
        /// </summary>
        public WqlEventQuery(string eventClassName, string condition)
        {
        }

        /// <summary>
        /// How often WMI polls for the events.
        /// </summary>
        public TimeSpan WithinInterval { get; set; }
    }
}
