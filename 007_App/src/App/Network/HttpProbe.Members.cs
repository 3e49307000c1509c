namespace App.Network
{
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Http;
    using Welvetro.MInfraIS2.Info;
    using MInfraIS2Agents;
    using MInfraIS2Core;
    using System;
    using System.ServiceModel;

    /// <summary>
    /// One host's HTTP probe: an HTTP agent of its own reads the main page (or, with a detection
    /// type, asks for the special device) and the result goes to the listener.
    /// </summary>
    internal sealed partial class HttpProbe
    {
        internal void Start()
        {
            try
            {
                HttpProxy = InProcFactory.GenerateHostWithProxy<AgentHttpIF, IAgentHttp>(this);
                HttpProxy.Init();
                if (HTTPSpecialDetectType.none == DetectionType)
                    HttpProxy.StartGetMainPage(Address);
                else
                    HttpProxy.StartGetSpecialPage(Address, DetectionType);
            }
            catch (CommunicationException e)
            {
                DebugMessage(e, "HttpProbe start");
                completed = true;
            }
        }

        internal void Stop()
        {
            HttpProxy = null;
        }

        public void MainPageFinished(MainPageResult res)
        {
            IHttpScanListener l = listener;
            completed = true;
            if (l != null)
                l.OnPageResult(Address, res);
        }

        public void SpecialPageFinished(HTTPSpecialDevice res, HTTPSpecialDetectType detectionType)
        {
            IHttpScanListener l = listener;
            completed = true;
            if (l != null)
                l.OnSpecialDeviceResult(Address, detectionType, res);
        }

        public void StateChanged(StateChange e)
        {
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }

        private void DebugMessage(Exception e, string where)
        {
            MTraceBase.Trace("HttpProbe " + Address + " " + where + ": " + e.Message);
        }
    }
}
