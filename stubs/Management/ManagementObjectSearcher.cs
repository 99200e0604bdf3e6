// Stand-in for System.Management.ManagementObjectSearcher (WMI, which Mono does not implement):
// runs a "select ... from Class" query against the stand-in's data file (WMI_DATA_FILE). The scope
// is always this machine.
namespace System.Management
{
    /// <summary>
    /// Runs a WMI query.
    /// </summary>
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string _query;

        /// <summary>
        /// A searcher for this query text.
        /// </summary>
        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        /// <summary>
        /// A searcher for this query in this scope.
        /// </summary>
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
            : this(query.QueryString)
        {
        }

        /// <summary>
        /// Runs the query and gives the instances it finds.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(WmiData.Select(_query));
        }

        /// <summary>
        /// Nothing is held open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
