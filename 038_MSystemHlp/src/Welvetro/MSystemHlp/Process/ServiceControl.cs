using System;
using System.ServiceProcess;

namespace Welvetro.MSystemHlp.Process
{
    /// <summary>
    /// Starts, stops and watches a Windows service by its name; false when the service is unknown
    /// or cannot be controlled.
    /// </summary>
    public static class ServiceControl
    {
        public static bool StartStopService(string serviceName, bool start)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (start && sc.Status != ServiceControllerStatus.Running)
                        sc.Start();
                    else if (!start && sc.Status != ServiceControllerStatus.Stopped)
                        sc.Stop();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsStartPending(string serviceName)
        {
            return HasStatus(serviceName, ServiceControllerStatus.StartPending);
        }

        public static bool IsRunning(string serviceName)
        {
            return HasStatus(serviceName, ServiceControllerStatus.Running);
        }

        public static bool IsDisabled(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                    return sc.StartType == ServiceStartMode.Disabled;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// False when the service is not running within the timeout.
        /// </summary>
        public static bool WaitForStatusRunning(string serviceName, TimeSpan timeout)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        static bool HasStatus(string serviceName, ServiceControllerStatus status)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                    return sc.Status == status;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
