// Stand-in for System.ServiceProcess.ServiceControllerStatus (the Windows service manager, which
// Mono does not implement): the states that the stand-in's services take, with the service
// manager's numbers.
namespace System.ServiceProcess
{
    /// <summary>
    /// The state of a service.
    /// </summary>
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4,
    }
}
