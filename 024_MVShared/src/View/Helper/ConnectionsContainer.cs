using System;
using System.Collections.Generic;
using MCommon;
using MCommon.Helper;
using Welvetro.MInfraIS2.Info;

namespace MVShared.View.Helper
{
    /// <summary>
    /// The active connections of one kind (LAN, WLAN, dial-up or router) found by
    /// ConnectionsCtrlLogic, with what the analysis learnt about their way out (gateway, router,
    /// online state, default route), and the diagram line drawn for them: LAN is the middle line
    /// from the computer to the internet, dial-up the line above and WLAN the line below it.
    /// </summary>
    public class ConnectionsContainer
    {
        public ConnectionType ConnectionType { get; private set; }
        public List<CMIOB_Connection> Connections { get; private set; }

        public string ExternDefaultGWIPAddress { get; set; }
        public CMIOB_IPMac ExternDefaultGWIPMac { get; set; }
        public CMIOB_UPnPDevice[] ExternDefaultGWUPnPDevices { get; set; }
        public CMIOB_TR64Router ExternCMIOBRouter { get; set; }
        public bool ExternIsConnectedToRouter { get; set; }
        /// <summary>Null when the router does not tell its online state.</summary>
        public bool? ExternRouterOnlineState { get; set; }
        /// <summary>The computer reaches the internet.</summary>
        public bool ExternOnlineState { get; set; }
        public bool ExternIsDefaultRoute { get; set; }
        public bool ExternContainsHotSpot { get; set; }
        public bool ExternWasEstablishedFromNM { get; set; }
        public DateTime ExternWasEstablishedFromNMDate { get; set; }

        /// <summary>One of the connections has the best route metric (ExtractRouteInformation).</summary>
        public bool HasBestRoute { get; private set; }
        /// <summary>One of the connections is the best route to the proxy (ExtractRouteInformation).</summary>
        public bool HasBestProxyRoute { get; private set; }

        public ConnectionsContainer(ConnectionType connectionType)
        {
            ConnectionType = connectionType;
            Connections = new List<CMIOB_Connection>();
        }

        public bool CanProvideAValidLine()
        {
            return Connections.Count > 0;
        }

        public void ExtractRouteInformation()
        {
            HasBestRoute = false;
            HasBestProxyRoute = false;
            foreach (CMIOB_Connection connection in Connections)
            {
                HasBestRoute |= connection.IsBestRoute;
                HasBestProxyRoute |= connection.IsBestProxyRoute;
            }
        }

        /// <summary>The diagram line of the connections; null when there is none.</summary>
        public LineContainerEnums GenerateLine()
        {
            if (!CanProvideAValidLine())
            {
                return null;
            }
            LineContainerEnums line = new LineContainerEnums();
            line.IsDefaultRouteToInternet = ExternIsDefaultRoute;
            LineType lineType = ConnectionType == ConnectionType.ctWlan ? LineType.Wireless : LineType.Wire;
            line.LineFront = lineType;
            line.LineMiddle = lineType;
            line.LineBack = GetBackLineType();
            line.TextConnectionTypeAndDuration = GetConnectionText();

            if (ConnectionType == ConnectionType.ctRas)
            {
                line.CornerFront = CornerType.LT;
                line.CornerBack = CornerType.RT;
                line.ConnectionType = ConnType.RAS;
                line.NetworkDevice = NetWorkDevType.RAS;
            }
            else
            {
                if (ConnectionType == ConnectionType.ctWlan)
                {
                    line.CornerFront = CornerType.LB;
                    line.CornerBack = CornerType.RB;
                    line.ConnectionType = ConnType.WLAN;
                }
                else
                {
                    line.ImageFront = StartEndpointType.LocalHost;
                    line.ImageBack = StartEndpointType.Internet;
                    line.TextBack = "Internet";
                    line.ConnectionType = ConnType.LAN;
                }
                line.NetworkDevice = GetNetworkDevice();
                line.TextMiddle = GetNetworkDeviceText();
            }

            if (!ExternOnlineState || ExternRouterOnlineState == false)
            {
                line.LineBackStateOverlayX = ConnState.Disconnected;
            }
            return line;
        }

        private LineType GetBackLineType()
        {
            CMIOB_TR64Router router = ExternIsConnectedToRouter ? ExternCMIOBRouter : null;
            if (router == null || !router.IsHybrid())
            {
                return LineType.Wire;
            }
            if (ExternRouterOnlineState == false)
            {
                return LineType.HybridOffline;
            }
            if (TR064RouterHelper.IsRouterUsingBondingWAN(router))
            {
                return LineType.HybridBonding;
            }
            if (TR064RouterHelper.IsRouterUsingLTEWAN(router))
            {
                return LineType.HybridLTE;
            }
            return LineType.HybridDSL;
        }

        private string GetConnectionText()
        {
            CMIOB_Connection connection = Connections[0];
            string text;
            if (ConnectionType == ConnectionType.ctRas)
            {
                text = connection.RASEntryName;
            }
            else if (ConnectionType == ConnectionType.ctWlan)
            {
                text = string.IsNullOrEmpty(connection.WLANProfile) ? connection.WLANSSID : connection.WLANProfile;
            }
            else
            {
                text = "LAN";
            }
            if (ExternWasEstablishedFromNM)
            {
                text = string.Format("{0} (seit {1:t})", text, ExternWasEstablishedFromNMDate);
            }
            return text;
        }

        private NetWorkDevType GetNetworkDevice()
        {
            if (ExternIsConnectedToRouter && ExternCMIOBRouter != null)
            {
                switch (TR64RouterTypeHelper.GetTR64RouterType4RInfoRouterType(ExternCMIOBRouter.RouterType))
                {
                    case TR64RouterType.Router_303v: return NetWorkDevType.Router_303v;
                    case TR64RouterType.Router_502v: return NetWorkDevType.Router_502v;
                    case TR64RouterType.Router_503v: return NetWorkDevType.Router_503v;
                    case TR64RouterType.Router_504v: return NetWorkDevType.Router_503v;
                    case TR64RouterType.Router_700v: return NetWorkDevType.Router_700v;
                    case TR64RouterType.Router_701v: return NetWorkDevType.Router_701v;
                    case TR64RouterType.Router_720v: return NetWorkDevType.Router_720v;
                    case TR64RouterType.Router_721v: return NetWorkDevType.Router_721v;
                    case TR64RouterType.Router_722v: return NetWorkDevType.Router_722v;
                    case TR64RouterType.Router_723v: return NetWorkDevType.Router_723v;
                    case TR64RouterType.Router_724v: return NetWorkDevType.Router_724v;
                    case TR64RouterType.Router_900v: return NetWorkDevType.Router_900v;
                    case TR64RouterType.Router_920v: return NetWorkDevType.Router_920v;
                    case TR64RouterType.Router_921v: return NetWorkDevType.Router_921v;
                    default: return NetWorkDevType.Router;
                }
            }
            if (IPMacHelper.IsSpeedportLTE2_Router(ExternDefaultGWIPMac))
            {
                return NetWorkDevType.Router_LTE2;
            }
            if (IPMacHelper.IsSpeedportLTERouter(ExternDefaultGWIPMac))
            {
                return NetWorkDevType.Router_LTE;
            }
            if (ExternDefaultGWUPnPDevices != null)
            {
                List<CMIOB_UPnPDevice> devices = new List<CMIOB_UPnPDevice>(ExternDefaultGWUPnPDevices);
                if (UPnPDeviceHelper.IsFritzBox7390(devices)) return NetWorkDevType.FritzBox7390;
                if (UPnPDeviceHelper.IsFritzBox7270(devices)) return NetWorkDevType.FritzBox7270;
                if (UPnPDeviceHelper.IsFritzBox7170(devices)) return NetWorkDevType.FritzBox7170;
                if (UPnPDeviceHelper.IsFritzBox3370(devices)) return NetWorkDevType.FritzBox3370;
                if (UPnPDeviceHelper.IsFritzBox3270(devices)) return NetWorkDevType.FritzBox3270;
                if (UPnPDeviceHelper.IsFritzBox3170(devices)) return NetWorkDevType.FritzBox3170;
            }
            if (ExternContainsHotSpot)
            {
                return NetWorkDevType.HotSpot;
            }
            if (ExternDefaultGWIPAddress != null)
            {
                return NetWorkDevType.Router;
            }
            return NetWorkDevType.WireConnected;
        }

        private string GetNetworkDeviceText()
        {
            if (ExternIsConnectedToRouter && ExternCMIOBRouter != null && !string.IsNullOrEmpty(ExternCMIOBRouter.Modelname))
            {
                return ExternCMIOBRouter.Modelname;
            }
            return ExternDefaultGWIPAddress;
        }
    }
}
