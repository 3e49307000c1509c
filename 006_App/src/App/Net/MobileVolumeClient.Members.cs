using System;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace App.Net
{
    /// <summary>
    /// The session to the mobile-volume agent of one connection: Connect opens the agent through
    /// the service's proxy factory (none there: no session) and initialises it, Refresh asks it
    /// for its state, Disconnect closes it.
    /// </summary>
    internal sealed partial class MobileVolumeClient
    {
        private CMIOB_Connection connection;

        void IConnectionSession.Connect(CMIOB_Connection connection)
        {
            this.connection = connection;
            MInfraIS2Core.IProxyFactory factory = MInfraIS2Mgmt.Managers.IProxyFactory;
            if (isDisposed || factory == null)
                return;
            VolumeProxy = factory.GenerateProxy4Host<IAgentalvoZoVolume>(this);
            if (VolumeProxy != null)
                VolumeProxy.Init();
        }

        void IConnectionSession.Disconnect()
        {
            if (VolumeProxy != null)
                VolumeProxy.Cleanup();
            VolumeProxy = null;
            connection = null;
        }

        void IConnectionSession.Refresh()
        {
            if (VolumeProxy != null)
                VolumeProxy.GetAlive(true);
        }

        StateChange IConnectionSession.ReadState()
        {
            return VolumeProxy == null ? null : VolumeProxy.GetState();
        }

        public void StateChanged(StateChange e)
        {
            Trace(sessionName + " " + e.actState);
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }

        private void Trace(string message)
        {
            OutputHelper.WriteLine("MobileVolume: " + message);
        }

        private void TraceError(string message)
        {
            OutputHelper.WriteLine("MobileVolume error: " + message);
        }
    }
}
