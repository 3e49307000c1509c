/*
 * Carries one device-info result, the MAC address it belongs to and an integer referer. All three
 * are public fields that the constructor fills and that callers can still change.
 */
using System;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Rtr;
using Welvetro.RtrAgent;

namespace MInfraIS2Agents.Router.Scan
{
    public sealed class RouterStatusScannerDeviceInfoEventArgs : EventArgs
    {
        public InfoRouterDeviceInfoData m_InfoRouterDeviceInfoData;
        
        public MacAddress Mac;

        public int referer;

        public RouterStatusScannerDeviceInfoEventArgs (InfoRouterDeviceInfoData retInfoRouterDeviceInfoData, int Refer, MacAddress mac)
        {
            m_InfoRouterDeviceInfoData = retInfoRouterDeviceInfoData;
            referer = Refer;
            Mac = mac;
        }
    }
}
