using System;
using System.ServiceModel;
using MgmtShared;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace MInfraIS2Mgmt
{
    /// <summary>
    /// What the adapter session reports goes to every client of the adapter manager (the callback
    /// channels ManagAdapterIF recorded); a client that cannot be reached is dropped.
    /// </summary>
    public sealed class ManagAdapterCallbackHandler : IManagAdapterCallback
    {
        public ManagAdapterCallbackHandler()
        {
        }

        private static void Send(Action<IManagAdapterCallback> call)
        {
            foreach (IManagAdapterCallback callback in MgmtBase<IManagAdapter, IManagAdapterCallback>.Callbacks)
            {
                try
                {
                    call(callback);
                }
                catch (Exception ex)
                {
                    OutputHelper.WriteLine("ManagAdapterCallbackHandler: " + ex.Message);
                    MgmtBase<IManagAdapter, IManagAdapterCallback>.RemoveCallback(callback);
                }
            }
        }

        public void PrioChanged()
        {
            Send(c => c.PrioChanged());
        }

        public void Database2WMIError(string str)
        {
            Send(c => c.Database2WMIError(str));
        }

        public void IsAlive()
        {
            Send(c => c.IsAlive());
        }

        public void StateChanged(ManagerState newState, ManagerState oldState)
        {
            Send(c => c.StateChanged(newState, oldState));
        }

        public void SignalAdapterActionModeChanged(String DeviceID, AdapterActionModeParams ActionModeParams, Boolean MasterSetNotInSync)
        {
            Send(c => c.SignalAdapterActionModeChanged(DeviceID, ActionModeParams, MasterSetNotInSync));
        }

        public void LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac)
        {
            Send(c => c.LEASpeedportFWUpgrade(progress, ec, res, mac));
        }
    }
}
