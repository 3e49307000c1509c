using System.Collections.Generic;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace UPnPAgent.Internal
{
    /// <summary>
    /// Starts the UpnpScanSession thread and takes its reports: every device of a round is written
    /// into the CMIOB database (under the record lock of its UDN) and the round's list goes to the
    /// clients with DeviceListReceived; a device that stopped answering is marked not detected.
    /// </summary>
    internal sealed partial class UpnpScanContext
    {
        readonly MInfraIS2Agents.FootprintMethodes footprints = new MInfraIS2Agents.FootprintMethodes();

        internal AgentReturn StartUPnPScan(AgentPrio prio)
        {
            return Start(prio, new ScanStartParams(ServiceTag, this));
        }

        internal Footprint GetFootprintTable(int label)
        {
            return footprints.GetCompleteFootprint(label);
        }

        void UpdateStatistics(string text)
        {
            MTraceBase.Trace(ServiceTag + " " + ShortUUID + ": " + text);
        }

        public void OnScanResult(UpnpScanSession.UpnpScanEvent scanEvent)
        {
            lock (syncLock)
            {
                if (database == null)
                    return;
                foreach (CMIOB_UPnPDevice device in scanEvent.Devices)
                    Store(device);
            }
            IAgentUPnPCallback cb = callback;
            if (cb != null)
                cb.DeviceListReceived(scanEvent.Devices);
        }

        public void OnDeviceAdded(Welvetro.MSystemHlp.UPnP.DeviceAddedEventArgs e)
        {
            MTraceBase.Trace(ServiceTag + " " + ShortUUID + ": device added " + e.UDN + " at " + e.Location);
        }

        public void OnDeviceRemoved(Welvetro.MSystemHlp.UPnP.DeviceRemovedEventArgs e)
        {
            lock (syncLock)
            {
                if (database == null)
                    return;
                using (DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable(e.UDN, ServiceTag))
                {
                    CMIOB_UPnPDevice record = database.FindCMIOB_UPnPDevice(e.UDN);
                    if (record == null)
                        return;
                    record.Visibility = Visibility.NotDetected;
                    worker.InfoCMIOB_UPnPDeviceChange(record);
                }
            }
        }

        void Store(CMIOB_UPnPDevice device)
        {
            using (DBCMIOBTransactions2<CMIOB_UPnPDevice>.LockTable(device.UDN, ServiceTag))
            {
                CMIOB_UPnPDevice record = database.GetOrCreateCMIOB_UPnPDevice(device.UDN);
                if (record == null)
                    record = device;
                else
                {
                    record.Merge(device);
                    record.Visibility = Visibility.Detected;
                }
                worker.InfoCMIOB_UPnPDeviceChange(record);
            }
        }
    }
}
