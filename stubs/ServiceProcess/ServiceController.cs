// Stand-in for System.ServiceProcess.ServiceController (the Windows service manager, which Mono
// does not implement). The services are kept in the plain file named by the environment variable
// SERVICES_DATA_FILE, one a line: name, display name and status (Running or Stopped), split by
// tabs. With no file there are no services. Start and Stop write the new status there, and refuse
// as the service manager does: a service that is not there, starting a running service, stopping
// a stopped one. As in the framework, Status is read once and kept until Refresh.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    /// <summary>
    /// A service, to read its state and to start or stop it.
    /// </summary>
    public class ServiceController : IDisposable
    {
        private readonly string _name;
        private string _displayName;
        private ServiceControllerStatus? _status;

        /// <summary>
        /// The service with this name or display name.
        /// </summary>
        public ServiceController(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Every service in the stand-in's file.
        /// </summary>
        public static ServiceController[] GetServices()
        {
            List<ServiceController> services = new List<ServiceController>();
            foreach (string[] fields in ReadAll())
            {
                ServiceController service = new ServiceController(fields[0]);
                service._displayName = fields[1];
                services.Add(service);
            }
            return services.ToArray();
        }

        /// <summary>
        /// The service's name.
        /// </summary>
        public string ServiceName
        {
            get { return Find()[0]; }
        }

        /// <summary>
        /// The service's display name.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName ?? (_displayName = Find()[1]); }
        }

        /// <summary>
        /// The service's state, as it was when first read after construction or Refresh.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                if (_status == null)
                    _status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), Find()[2], true);
                return _status.Value;
            }
        }

        /// <summary>
        /// Starts the service; refused when it runs already.
        /// </summary>
        public void Start()
        {
            Change(ServiceControllerStatus.Running, "Cannot start service {0}: an instance of the service is already running.");
        }

        /// <summary>
        /// Stops the service; refused when it is not running.
        /// </summary>
        public void Stop()
        {
            Change(ServiceControllerStatus.Stopped, "Cannot stop service {0}: the service has not been started.");
        }

        /// <summary>
        /// Forgets the state read, so that Status reads it anew.
        /// </summary>
        public void Refresh()
        {
            _status = null;
        }

        /// <summary>
        /// Waits until the service is in this state.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            WaitForStatus(desiredStatus, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Waits until the service is in this state; throws when the time runs out first.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Refresh();
            while (Status != desiredStatus)
            {
                if (watch.Elapsed > timeout)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(250);
                Refresh();
            }
        }

        /// <summary>
        /// Nothing is held open here: the file is read and written whole at each call.
        /// </summary>
        public void Dispose()
        {
        }

        private void Change(ServiceControllerStatus status, string refusal)
        {
            List<string[]> services = ReadAll();
            string[] service = Find(services);
            if (string.Equals(service[2], status.ToString(), StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(string.Format(refusal, service[0]));
            service[2] = status.ToString();
            List<string> lines = new List<string>();
            foreach (string[] fields in services)
                lines.Add(string.Join("\t", fields));
            File.WriteAllLines(Environment.GetEnvironmentVariable("SERVICES_DATA_FILE"), lines.ToArray());
        }

        private string[] Find()
        {
            return Find(ReadAll());
        }

        private string[] Find(List<string[]> services)
        {
            // The service manager takes either name, without regard to case.
            string[] found = services.Find(s => string.Equals(s[0], _name, StringComparison.OrdinalIgnoreCase) || string.Equals(s[1], _name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", _name));
            return found;
        }

        private static List<string[]> ReadAll()
        {
            List<string[]> services = new List<string[]>();
            string path = Environment.GetEnvironmentVariable("SERVICES_DATA_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return services;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 3)
                    services.Add(fields);
            }
            return services;
        }
    }
}
