// Stand-in for System.Management.ObjectQuery (WMI, which Mono does not implement): the text of a
// query.
namespace System.Management
{
    /// <summary>
    /// A WMI data query.
    /// </summary>
    public class ObjectQuery
    {
        /// <summary>
        /// A query with this text.
        /// </summary>
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        /// <summary>
        /// The query's text.
        /// </summary>
        public string QueryString { get; private set; }
    }
}
