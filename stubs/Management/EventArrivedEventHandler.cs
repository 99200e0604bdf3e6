// Stand-in for System.Management.EventArrivedEventHandler (WMI, which Mono does not implement).
namespace System.Management
{
    /// <summary>
    /// Handles an event that a ManagementEventWatcher saw.
    /// </summary>
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);
}
