/*
 * Carries one extended-data result, the MAC address it belongs to and an integer referer. All
 * three are public fields that the constructor fills and that callers can still change.
 */
#region Using Directives

using System;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Rtr;
using Welvetro.RtrAgent;


#endregion

namespace MInfraIS2Agents.Router.Scan
{
    public sealed class RouterStatusScannerExtDataEventArgs : EventArgs
    {
        public InfoRouterExtData m_InfoRouterExtData;

        public MacAddress Mac;

        public int referer;

        public RouterStatusScannerExtDataEventArgs (InfoRouterExtData retInfoRouterExtData, int Refer, MacAddress mac)
        {
            m_InfoRouterExtData = retInfoRouterExtData;
            referer = Refer;
            Mac = mac;
        }
    }
}
