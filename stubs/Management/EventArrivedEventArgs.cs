// Stand-in for System.Management.EventArrivedEventArgs (WMI, which Mono does not implement): the
// event instance and the watcher's context. The stand-in's watcher raises no events, so none is
// made here.
namespace System.Management
{
    /// <summary>
    /// An event that a ManagementEventWatcher saw.
    /// </summary>
    public class EventArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// The event instance.
        /// </summary>
        public ManagementBaseObject NewEvent { get; private set; }

        /// <summary>
        /// The context given to the watcher.
        /// </summary>
        public object Context { get; private set; }
    }
}
