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
                ServiceController service = new ServiceController(serviceName);
                // Status is cached by ServiceController and is not refreshed inside the loop, so a
                // running service gets Stop called repeatedly until it throws; the exception is
                // only traced.
                while (service.Status == ServiceControllerStatus.Running)
                    service.Stop();
                service.Refresh();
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
                ServiceController service = new ServiceController(serviceName);
                // Same cached-status loop as StopService: Start repeats until it throws or the
                // snapshot changes.
                while (service.Status != ServiceControllerStatus.Running)
                    service.Start();
                service.Refresh();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString(), ex.ToString()));
            }
        }
    }
}
