using System;
using System.ServiceProcess;

namespace BLLCommon
{
    /// <summary>
    /// 服务通用类
    /// </summary>
    public class ServiceCommon
    {
        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="serviceName">服务名</param>
        public static void StopService(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // Stop is asked once, then the status is read anew until the service has
                    // stopped; a service still not stopped after 30 seconds is traced below.
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    }
                    service.Refresh();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), ex.ToString()));
            }
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="serviceName"></param>
        public static void StartService(string serviceName)
        {
            try
            {
                using (ServiceController service = new ServiceController(serviceName))
                {
                    // A stopped service is started once and a pending one only waited for; one
                    // that fails to start, or is still not running after 30 seconds, is traced
                    // below.
                    if (service.Status == ServiceControllerStatus.Stopped)
                        service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    service.Refresh();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), ex.ToString()));
            }
        }
    }
}
