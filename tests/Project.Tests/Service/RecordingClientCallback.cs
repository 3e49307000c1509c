using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace Project.Tests.Service
{
    /// <summary>
    /// A client's callback end that records what the service pushes.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class RecordingClientCallback : IClientInfoCallback
    {
        public readonly List<string> Received = new List<string>();

        private void Add(string entry)
        {
            lock (Received)
            {
                Received.Add(entry);
                Monitor.PulseAll(Received);
            }
        }

        /// <summary>
        /// Waits until an entry that starts with the prefix has arrived.
        /// </summary>
        public bool WaitFor(string prefix, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            lock (Received)
            {
                while (!Received.Exists(e => e.StartsWith(prefix)))
                {
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(Received, left))
                        return Received.Exists(e => e.StartsWith(prefix));
                }
                return true;
            }
        }

        public void InfoCMIOB_Adapter(SignalTyp Typ, CMIOB_Adapter ob) { Add("Adapter " + Typ + " " + ob.DeviceID + " " + ob.Name); }
        public void InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac ob) { Add("IPMac " + Typ + " " + ob.NodeTyp + " " + ob.IPAddress); }
        public void InfoCMIOB_ComputerExtended(SignalTyp Typ, CMIOB_ComputerExtended ob) { Add("ComputerExtended " + Typ); }
        public void InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection ob) { Add("Connection " + Typ + " " + ob.RtrSerialnumber_Key + " " + ob.ReliableINetAvailable + " " + ob.bHttpINetAvailable + " " + ob.isSignaled + " " + ob.ExternalIPAddress); }
        public void InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router ob) { Add("TR64Router " + Typ + " " + ob.Serialnumber); }
        public void InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry ob) { Add("RASEntry " + Typ); }
        public void InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid ob) { Add("WLanBssid " + Typ); }
        public void InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile ob) { Add("WLanProfile " + Typ); }
        public void InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice ob) { Add("UPnPDevice " + Typ + " " + ob.UDN); }
        public void InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter ob) { Add("MedienCenter " + Typ); }
        public void RequestAlive(ServiceState ServiceState) { Add("RequestAlive"); }
        public void InfoServiceState(SignalTyp Typ, ServiceState ServiceState) { Add("ServiceState " + Typ + " " + ServiceState.ScanActive); }
        public void ClientCommand(Guid guid, ClientCommand cmd, string Param1, string Param2) { Add("ClientCommand " + cmd); }
        public void LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac) { Add("LEASpeedportFWUpgrade " + progress + " " + (int)ec); }
    }
}
