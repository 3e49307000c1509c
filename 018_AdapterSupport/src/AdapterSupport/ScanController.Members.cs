using System;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;

namespace AdapterSupport
{
    /// <summary>
    /// Carries out the adapter commands of the clients on the adapter agents and keeps the scan
    /// mode.
    /// </summary>
    internal sealed partial class ScanController
    {
        internal ServiceScanModeParams ScanModeParams
        {
            get { return this.scanParams; }
            set { this.scanParams = value; }
        }

        /// <summary>
        /// ForceWLanRefresh (adapter guid, profile), AdapterActionMode (device id, mode),
        /// the router scans (device id) and ScanningMode (mode, trigger now).
        /// </summary>
        internal void Command(ServiceCmd cmd, string param1, string param2, InfoCache cache)
        {
            if (this.disposed)
                return;
            IAgentAdapter agent;
            switch (cmd)
            {
                case ServiceCmd.ForceWLanRefresh:
                    Guid adapterGuid;
                    agent = Guid.TryParse(param1, out adapterGuid) ? this.adapterMonitor.GetAgent(cache.FindAdapterDeviceID(adapterGuid)) : null;
                    if (agent != null)
                        agent.ForceWLanRefresh(param2);
                    break;
                case ServiceCmd.ForceAdapterActionMode:
                    AdapterActionModeParams mode = new AdapterActionModeParams(param2);
                    agent = this.adapterMonitor.GetAgent(param1);
                    if (agent != null)
                        agent.ForceAdapterActionMode(new AdapterActionModeParamsEx { pars = mode, ForceScanStart = true });
                    this.managCallback.SignalAdapterActionModeChanged(param1, mode, false);
                    break;
                case ServiceCmd.ForceRouterAcquireExtData:
                    agent = this.adapterMonitor.GetAgent(param1);
                    if (agent != null)
                        agent.ForceRouterAcquireExtData();
                    break;
                case ServiceCmd.ForceRouterAcquireDeviceInfoData:
                    agent = this.adapterMonitor.GetAgent(param1);
                    if (agent != null)
                        agent.ForceRouterAcquireDeviceInfoData();
                    break;
                case ServiceCmd.ForceScanningMode:
                    try
                    {
                        this.scanParams = ServiceScanModeParams.Parse(param1);
                    }
                    catch (ArgumentException)
                    {
                        OutputHelper.WriteLine("ScanController: no scan mode in " + param1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stops the agent of every adapter.
        /// </summary>
        internal void Cleanup()
        {
            foreach (string deviceID in this.adapterMonitor.DeviceIDs)
            {
                OutputHelper.WriteLine(string.Format(messages[0], deviceID));
                this.adapterMonitor.StopAgent(deviceID);
                OutputHelper.WriteLine(string.Format(messages[1], deviceID));
            }
        }
    }
}
