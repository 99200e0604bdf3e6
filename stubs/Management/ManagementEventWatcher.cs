// Stand-in for System.Management.ManagementEventWatcher (WMI, which Mono does not implement): it
// starts and stops, and no event arrives, since this machine has no WMI events to watch.
namespace System.Management
{
    /// <summary>
    /// Watches for the events of a query.
    /// </summary>
    public class ManagementEventWatcher : IDisposable
    {
        /// <summary>
        /// A watcher for this query.
        /// </summary>
        public ManagementEventWatcher(WqlEventQuery query)
        {
        }

        /// <summary>
        /// Raised for each event; never raised here, so no handler is kept.
        /// </summary>
        public event EventArrivedEventHandler EventArrived
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Starts watching.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
