using System;
using System.Collections.Generic;
using System.Linq;
using MCommon;
using Welvetro.MInfraIS2.Info;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Implements the logic to parse the connection CMIOB informations from MIS into the needed info
    /// for ConnectionsCtrl.xaml.
    /// </summary>
    public class ConnectionsCtrlLogic
    {
        #region Private Fields
        private ConnectionsContainer _connlan;
        private ConnectionsContainer _connwlan;
        private ConnectionsContainer _connras;
        private ConnectionsContainer _connrouter;

        /// <summary>
        /// Some help variables for the connection part, which of the three containers conncnts a
        /// referenes to each line
        /// </summary>
        private ConnectionsContainer _refToContainerOfLine0;
        private ConnectionsContainer _refToContainerOfLine1;
        private ConnectionsContainer _refToContainerOfLine2;
        private LineContainerEnums _lineToSet0;
        private LineContainerEnums _lineToSet1;
        private LineContainerEnums _lineToSet2;

        /// <summary>
        /// The name for the local computer / host. In case this class is used for a designed
        /// example, the user can overwrite the label.content value at the front endpoit of each
        /// connection line
        /// </summary>
        public String _nameForLocalComputer;

        /// <summary>
        /// Required for the detail window
        /// </summary>
        private bool _lastAnalysisIsOnline = false;

        /// <summary>
        /// Required for the detail window
        /// </summary>
        private bool _lastAnalysisIsLimitedConnectivity = false;

        /// <summary>
        /// Required for the detail window
        /// </summary>
        private int _lastAnalysisConnectionCount = 0;

        /// <summary>
        /// Required for the detail window
        /// </summary>
        private int _lastAnalysisWLANConnectionCount = 0;

        /// <summary>
        /// Required for the detail window
        /// </summary>
        private int _lastAnalysisRASConnectionCount = 0;
        #endregion Private Fields


        #region Private Methods

        /// <summary>
        /// Must run at the start of every analysis. The containers are replaced, not cleared, so
        /// containers handed out by earlier getters keep their old data.
        /// </summary>
        private void ResetFieldsForNewConnectionsAnalysis()
        {
            _refToContainerOfLine0 = null;
            _refToContainerOfLine1 = null;
            _refToContainerOfLine2 = null;
            _lineToSet0 = null;
            _lineToSet1 = null;
            _lineToSet2 = null;

            // Each container is bound to its connection type at construction.
            _connlan = new ConnectionsContainer(ConnectionType.ctLan);
            _connwlan = new ConnectionsContainer(ConnectionType.ctWlan);
            _connras = new ConnectionsContainer(ConnectionType.ctRas);
            _connrouter = new ConnectionsContainer(ConnectionType.ctRouter);
        }

        /// <summary>
        /// Checks if an external route is available, if so this function will include the gateway
        /// information to the given connection contiainer
        /// </summary>
        /// <param name="_conncontainer"></param>
        /// <param name="misMain"></param>
        private void SetGatewayInformationToConnectionsContainer(
                ref ConnectionsContainer _conncontainer, MInfraISClientInfoMain misMain
            )
        {
            // Gateway data is only taken when the container holds exactly one connection. With
            // none or several it is unclear which adapter leads out, so the container stays
            // unchanged.
            if (_conncontainer.Connections.Count == 1)
            {
                CMIOB_Adapter adapter = misMain.GetAdapter4ID(
                    _conncontainer.Connections[0].WLANorRtrDeviceID, true
                );

                // Only the first IPv4 default gateway of the adapter is used. An adapter with no
                // gateway leaves the container without gateway data.
                if (
                    adapter != null &&
                    adapter.DefaultIPGatewayIPv4 != null && 
                    adapter.DefaultIPGatewayIPv4.Length > 0
                )
                {
                    _conncontainer.ExternDefaultGWIPAddress = adapter.DefaultIPGatewayIPv4[0];
                    _conncontainer.ExternDefaultGWIPMac = misMain.
                        GetSignaledVisibleIPMac4DeviceIDAndIP(
                            adapter.DeviceID, adapter.DefaultIPGatewayIPv4[0]
                        );

                    // The UPnP lookup needs the gateway's MAC. If no visible IP/MAC pair is known
                    // for the gateway, the UPnP devices stay unset. The router returned by the
                    // lookup is not used here.
                    if (_conncontainer.ExternDefaultGWIPMac != null)
                    {
                        CMIOB_TR64Router upnpRouter;

                        misMain.GetAdditionalObjects4IPMac(
                                _conncontainer.ExternDefaultGWIPMac, out upnpRouter,
                                out CMIOB_UPnPDevice[] upnpDevices
                            );

                        _conncontainer.ExternDefaultGWUPnPDevices = upnpDevices;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns a visible TR64 router to the given connection container, if the router is seen
        /// on the adapter of one of the container's connections and its IP is the container's
        /// default gateway
        /// </summary>
        /// <param name="conncontainer"></param>
        /// <param name="activeTR64Router"></param>
        private void MatchRouter2LANorWLANConnectionContainer(
                ref ConnectionsContainer conncontainer, System.Collections.Generic.List<CMIOB_TR64Router> activeTR64Router
            )
        {
            bool deviceIsOnAdapter;

            foreach (CMIOB_TR64Router router in activeTR64Router)
            {
                foreach (CMIOB_Connection connection in conncontainer.Connections)
                {
                    // The flag is reset for each connection, so a router seen on one adapter
                    // cannot match another connection by its IP alone.
                    deviceIsOnAdapter = false;

                    if (
                        router.Adapter_RefList != null &&
                        router.Adapter_RefList.adapters != null
                    )
                    {
                        foreach (Adapter_Ref adapterRef in router.Adapter_RefList.adapters)
                        {
                            // Only visible adapter references count. Null device IDs on either
                            // side are skipped rather than compared.
                            if (
                                adapterRef.IPMacVisibilityOnAdapter == Visibility.visible  &&
                                connection.WLANorRtrDeviceID != null &&
                                adapterRef.DeviceIDAdapterLastSeen_Ref != null &&
                                connection.WLANorRtrDeviceID.Equals(
                                        adapterRef.DeviceIDAdapterLastSeen_Ref
                                    )
                            )
                            {
                                deviceIsOnAdapter = true;
                            }
                        }
                    }

                    /* Only check IP if the device is on the adapter */
                    if (
                        deviceIsOnAdapter && 
                        conncontainer.ExternDefaultGWIPAddress != null &&
                        string.Equals(
                                conncontainer.ExternDefaultGWIPAddress, router.LocalIPAddr
                            )
                    )
                    {
                        // When the router cannot report an online state, it is stored as null
                        // (unknown) instead of false, so callers can tell "offline" from
                        // "unknown".
                        if (TR064RouterHelper.HaveRouterOnlineState(router))
                        {
                            conncontainer.ExternRouterOnlineState = router.IsWANConnected;
                        }
                        else
                        {
                            conncontainer.ExternRouterOnlineState = null;
                        }
                        conncontainer.ExternIsConnectedToRouter = true;
                        conncontainer.ExternCMIOBRouter = router;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if one of the connections is the current primary route (the default gateway).
        /// There are several levels of searching to define this difficult information. At least
        /// there should always be a default / primary route.
        /// </summary>
        /// <param name="connContainer"></param>
        private void FindTheDefaultRoute(List<ConnectionsContainer> connContainer)
        {
            bool nextStepsRequired = false;

            /* A single or more interfaces with ras are connected*/
            if (_connras.CanProvideAValidLine())
            {
                _connras.ExternIsDefaultRoute = true;
                nextStepsRequired = true;
            }

            /* Activate the default route on the container which has the best proxy route */
            if (!nextStepsRequired)
            {
                foreach (ConnectionsContainer connCont in connContainer)
                {
                    // The first match in list order wins. The list is built as RAS, WLAN, router,
                    // LAN, so WLAN beats LAN on a tie.
                    if (connCont.HasBestProxyRoute == true)
                    {
                        connCont.ExternIsDefaultRoute = true;
                        nextStepsRequired = true;
                        break;
                    }
                }
            }

            /* Activate the default route on the container which has the best metric */
            if (!nextStepsRequired)
            {
                foreach (ConnectionsContainer connCont in connContainer)
                {
                    if (connCont.HasBestRoute == true)
                    {
                        connCont.ExternIsDefaultRoute = true;
                        nextStepsRequired = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// If the reference computer is online, but has a 4G route or only a clone LTE or a DSL
        /// connection, this will be set to limited connectivity. In order to consider this, this
        /// function is introduced.
        /// </summary>
        private bool HasLimitedConnectivityOnDefaultRoute(
                List<ConnectionsContainer> connContainer
            )
        {
            bool connectionHasLimitedConnectivity = false;
            // Only the first container marked as the default route is checked. If none is marked,
            // the result is false.
            ConnectionsContainer defaultRouteContainer = connContainer.Find(
                    delegate (ConnectionsContainer p) {
                    return p != null && p.ExternIsDefaultRoute;
                }
                );

            if (defaultRouteContainer != null)
            {
                // Limited connectivity is only flagged for a single, non-clone connection on the
                // default route that reaches a hybrid router. A container with several connections
                // is never flagged.
                if (defaultRouteContainer.Connections == null ||
                    defaultRouteContainer.Connections.Count == 1
                )
                {
                    if (defaultRouteContainer.ExternIsConnectedToRouter &&
                        defaultRouteContainer.ExternCMIOBRouter != null &&
                        defaultRouteContainer.ExternCMIOBRouter.IsHybrid()
                    )
                    {
                        // An unknown router online state (null) is treated like online, so a
                        // hybrid router without state data can still be flagged.
                        if (
                            defaultRouteContainer.ExternRouterOnlineState == null ||
                            defaultRouteContainer.ExternRouterOnlineState == true
                        )
                        {
                            if (
                                TR064RouterHelper.IsRouterUsingLTEWAN(
                                        defaultRouteContainer.ExternCMIOBRouter
                                    )
                            )
                            {
                                /* Hybrid Router has a LTE 4G + WLAN Clone default route */
                                connectionHasLimitedConnectivity = true;
                            }
                            else if (
                                TR064RouterHelper.IsRouterUsingDSLWAN(
                                        defaultRouteContainer.ExternCMIOBRouter
                                    )
                            )
                            {
                                /* Hybrid Router has a DSL + WLAN Clone default route */
                                connectionHasLimitedConnectivity = true;
                            }
                        }
                    }
                }
            }

            return connectionHasLimitedConnectivity;
        }

        /// <summary>
        /// Checks the connection containers for connections and if at least one connection is found
        /// in a ConnectionsContainer (inside its list of cmiob connections) a line will be created
        /// representing a connection
        /// </summary>
        /// <param name="isOnline"></param>
        private void CreateLinesFromContainersForTheControl(bool isOnline)
        {
            // Lines are assigned to fixed slots: RAS goes to line 0, LAN to line 1 (the middle,
            // main line) and WLAN to line 2. The middle line is rewritten when LAN is missing, so
            // that line 1 always leads to the internet.
            bool defaultLineWasCreated = false;
            bool lineToInternetIsActive = false;
            int createLineCnt = 0;
            LineContainerEnums lineRAS = null;
            LineContainerEnums lineLAN = null;
            LineContainerEnums lineWLAN = null;

            if (_connras.CanProvideAValidLine())
            {
                lineRAS = _connras.GenerateLine();
                defaultLineWasCreated = true;
                createLineCnt++;
            }

            if (_connwlan.CanProvideAValidLine())
            {
                lineWLAN = _connwlan.GenerateLine();
                defaultLineWasCreated = true;
                createLineCnt++;
            }

            if (_connlan.CanProvideAValidLine())
            {
                lineLAN = _connlan.GenerateLine();
                defaultLineWasCreated = true;
                lineToInternetIsActive = true;
                createLineCnt++;
            }

            // Without any valid container, a placeholder wired line from the local host to the
            // internet is still drawn on line 1. Offline, it gets the disconnected overlay on its
            // back segment. No container reference is set for line 1 in this case.
            if (!defaultLineWasCreated)
            {
                if (isOnline)
                {
                    /* Automatically generate a LAN line. Without a connection on hand,
                       which could be displayed, indicate to the user that the computer itself
                       is on and has a wired 
                       line to something */
                    LineContainerEnums tmp = new LineContainerEnums();

                    tmp.ImageFront = StartEndpointType.LocalHost;
                    tmp.TextFront = _nameForLocalComputer;

                    tmp.LineFront = LineType.Wire;
                    tmp.ConnectionType = ConnType.Nothing; // No text
                    tmp.LineMiddle = LineType.Wire;
                    tmp.NetworkDevice = NetWorkDevType.WireConnected;
                    tmp.LineBack = LineType.Wire;

                    tmp.ImageBack = StartEndpointType.Internet;
                    tmp.TextBack = "Internet";
                    tmp.IsDefaultRouteToInternet = true;

                    _lineToSet1 = tmp;
                }
                else
                {
                    /* Automatically generate a disconnected LAN line */
                    LineContainerEnums tmp = new LineContainerEnums();

                    tmp.ImageFront = StartEndpointType.LocalHost;
                    tmp.TextFront = _nameForLocalComputer;

                    tmp.LineFront = LineType.Wire;
                    tmp.ConnectionType = ConnType.Nothing; // No text
                    tmp.LineMiddle = LineType.Wire;
                    tmp.NetworkDevice = NetWorkDevType.WireConnected;
                    tmp.LineBack = LineType.Wire;
                    tmp.LineBackStateOverlayX = ConnState.Disconnected;

                    tmp.ImageBack = StartEndpointType.Internet;
                    tmp.TextBack = "Internet";
                    tmp.IsDefaultRouteToInternet = true;

                    _lineToSet1 = tmp;
                }
                lineToInternetIsActive = true;
                return;
            }

            // lineToInternetIsActive is only true when a LAN line exists. Two lines without LAN
            // means RAS and WLAN are both present. A bare host-to-internet line is then put in the
            // middle, and RAS and WLAN branch off on lines 0 and 2.
            if (!lineToInternetIsActive && createLineCnt == 2)
            {
                /* WLAN and RAS is active, because LAN is not active, the computer is connected via
                WLAN and RAS and needs line0 (RAS) and line2 (WLAN) */
                LineContainerEnums tmp = new LineContainerEnums();

                tmp.ImageFront = StartEndpointType.LocalHost;
                tmp.TextFront = _nameForLocalComputer;

                tmp.ImageBack = StartEndpointType.Internet;
                tmp.TextBack = "Internet";

                _lineToSet1 = tmp;
                _lineToSet0 = lineRAS;
                _lineToSet2 = lineWLAN;
                _refToContainerOfLine0 = _connras;
                _refToContainerOfLine2 = _connwlan;
            }

            else if (createLineCnt == 1 && !lineToInternetIsActive)
            {
                /* No Ethenet adapter is on, no internet line could be created. Therefore one of the
                other lines has to be assigned to the main line */
                LineContainerEnums tmp = null;
                if (lineRAS != null)
                {
                    tmp = lineRAS;
                    _refToContainerOfLine1 = _connras;
                }
                // Only one of RAS or WLAN can be set here, so the order of these two checks does
                // not matter.
                if (lineWLAN != null)
                {
                    tmp = lineWLAN;
                    _refToContainerOfLine1 = _connwlan;
                }
                if (tmp != null)
                {
                    tmp.ImageFront = StartEndpointType.LocalHost;
                    tmp.TextFront = _nameForLocalComputer;

                    tmp.ImageBack = StartEndpointType.Internet;
                    tmp.TextBack = "Internet";

                    /* If there is only one line active, the corners are confusing */
                    tmp.CornerFront = null;
                    tmp.CornerBack = null;

                    _lineToSet1 = tmp;
                }
            }

            else
            {
                if (lineRAS != null)
                {
                    _lineToSet0 = lineRAS;
                    _refToContainerOfLine0 = _connras;
                }
                if (lineWLAN != null)
                {
                    _lineToSet2 = lineWLAN;
                    _refToContainerOfLine2 = _connwlan;
                }
                if (lineLAN != null)
                {
                    _lineToSet1 = lineLAN;
                    _refToContainerOfLine1 = _connlan;
                }
            }
        }


        /// <summary>
        /// Sets the ExternWasEstablishedFromNM and ExternWasEstablishedFromNMDate for the ConnectionsContainer
        /// </summary>
        private void MatchConnectedTime(
                ConnectionsContainer container, MCommon.Container.MConnection[] mConnections
        )
        {
            /* No definitive knowledge if the clones have been established from NetworkManager, therefore exit */
            if (container.Connections.Count != 1) return;
            if (mConnections == null) return;

            foreach (MCommon.Container.MConnection mConnection in mConnections)
            {
                // Every matching entry overwrites the previous one, so the last match in the array
                // supplies the date.
                if (mConnection.CompareToCMIOB_Connection(container.Connections[0]))
                {
                    container.ExternWasEstablishedFromNM = true;
                    container.ExternWasEstablishedFromNMDate = mConnection.Established;
                }
            }
        }

        #endregion Private Methods


        #region Public Methods


        /// <summary>
        /// This function has one purpose only, parse the CMIOB_Connections from the mis to pass them
        /// in the right way to the ConnectionsCtrl.xaml.cs
        /// </summary>
        /// <param name="connections">
        /// The connections provided from the InfraIS server
        /// </param>
        /// <param name="connCtrlApi">
        /// The control, which should display this information
        /// </param>
        /// <param name="nameForLocalComputer">
        /// A string to identfiy the local computer, e.g. the computer name
        /// </param>
        /// <param name="defaultInetConnection">
        /// If set, only the connection with the same ID is added to the containers, which filters
        /// e.g. VPN connections
        /// </param>
        public void AnalyzeConnectionsAndDisplay(
                CMIOB_Connection[] connections,
                MInfraISClientInfoMain misMain,
                MCommon.Container.MConnection[] mConnections,
                ConnectionsCtrlAPI connCtrlApi,
                string nameForLocalComputer,
                CMIOB_Connection defaultInetConnection
            )
        {
            // Clears the line slots and replaces the containers so no line or route flag carries
            // over from the previous call.
            ResetFieldsForNewConnectionsAnalysis();
            _nameForLocalComputer = nameForLocalComputer;

            /* Cache the visible TR64 routers, to match them later to the default gateway of the
            LAN and WLAN containers */
            CMIOB_TR64Router[] tr64Routers = misMain.GetTR64RouterObjects();
            // Only visible TR64 routers are candidates for the gateway match.
            List<CMIOB_TR64Router> activeTR64Router = new List<CMIOB_TR64Router>();
            if (tr64Routers != null)
            {
                foreach (CMIOB_TR64Router tr64r in tr64Routers)
                {
                    if (tr64r.Visibility == Visibility.visible)
                    {
                        activeTR64Router.Add(tr64r);
                    }
                }
            }
            tr64Routers = null;

            bool hasConnection = false;
            int connectionCnt = 0;
            foreach (CMIOB_Connection connection in connections)
            {
                // Unsignaled connections and those of unknown type are dropped before any state
                // check.
                if (
                    connection.isSignaled &&
                    (
                        ! connection.eConnectionType.Equals(ConnectionType.ctUnknown)
                    )
                )
                {
                    // A connection is only considered active if its type-specific state says so:
                    // RAS must report connected, WLAN must be in profile or auto mode, and LAN
                    // must have its hardware present. Router and internet entries pass on type
                    // alone; routers are then filtered by visibility further down.
                    if (
                        (
                            connection.eConnectionType.Equals(ConnectionType.ctRas) &&
                            connection.RASConnected == true
                        ) ||
                        (
                            connection.eConnectionType.Equals(ConnectionType.ctWlan) &&
                            (
                                connection.WLANConnectedState.Equals(
                                        WlanConnectionState.wlan_connection_mode_profile
                                    ) ||
                                connection.WLANConnectedState.Equals(
                                        WlanConnectionState.wlan_connection_mode_auto
                                    )
                            )
                        ) ||
                        (
                            connection.eConnectionType.Equals(ConnectionType.ctLan) && 
                            (
                                connection.LanAdapterState.Equals(
                                        AdapterStateValues.hardware_present
                                    )
                            )
                        ) ||
                        (
                            connection.eConnectionType.Equals(ConnectionType.ctRouter)
                        ) ||
                        (
                            connection.eConnectionType.Equals(ConnectionType.ctINet)
                        )
                    )
                    {
                        // An internet-type entry whose RtrSerialnumber_Key is "OnlineState" and
                        // which reports HTTP reachability is a marker, not a real line. It
                        // switches all four containers and hasConnection to online. It also falls
                        // through to the filter below, but ctINet has no branch there, so it never
                        // lands in a container.
                        if (
                            connection.eConnectionType.Equals(ConnectionType.ctINet) &&
                            connection.bHttpINetAvailable && 
                            connection.RtrSerialnumber_Key == "OnlineState"
                        )
                        {
                            _connras.ExternOnlineState = true;
                            _connwlan.ExternOnlineState = true;
                            _connrouter.ExternOnlineState = true;
                            _connlan.ExternOnlineState = true;
                            hasConnection = true;
                        }
        
                        // Only connections that pass the filter count toward the containers and
                        // connectionCnt. With a null defaultInetConnection every signaled, active
                        // connection is kept; otherwise only the one whose ID equals its ID. The
                        // online marker is checked above this filter, so it can set the online
                        // state even when it would itself be filtered out.
                        if (defaultInetConnection == null || object.Equals(connection.ID, defaultInetConnection.ID))
                        {
                            if (connection.eConnectionType == ConnectionType.ctRas)
                            {
                                _connras.Connections.Add(connection);
                                connectionCnt++;
                            }
                            else if (connection.eConnectionType == ConnectionType.ctWlan)
                            {
                                CMIOB_WLanBssid wlanBssid = misMain.GetWLanBssid4Bssid(
                                        connection.WLANBSSID_Key);
                                // The container is only flagged as holding a hotspot; a
                                // non-hotspot BSSID never clears an earlier flag within one
                                // analysis.
                                if (wlanBssid != null && wlanBssid.IsHotspot)
                                {
                                    _connwlan.ExternContainsHotSpot = wlanBssid.IsHotspot;
                                }
    
                                _connwlan.Connections.Add(connection);
                                connectionCnt++;
                            }
                            else if (connection.eConnectionType == ConnectionType.ctRouter)
                            {
                                // Router connections are only kept when the router is visible and
                                // never add to connectionCnt.
                                if (connection.RtrVisibile)
                                {
                                    _connrouter.Connections.Add(connection);
                                }
                            }
                            else if (connection.eConnectionType == ConnectionType.ctLan)
                            {
                                _connlan.Connections.Add(connection);
                                connectionCnt++;
                            }
                        } /* Filter VPN connections */
                    }
                }
            }

            {
                List<ConnectionsContainer> connCont = new List<ConnectionsContainer>();
                connCont.Add(_connras);
                connCont.Add(_connwlan);
                connCont.Add(_connrouter);
                connCont.Add(_connlan);

                foreach (ConnectionsContainer connContLoop in connCont)
                {
                    connContLoop.ExtractRouteInformation();

                    MatchConnectedTime(connContLoop, mConnections);
                }

                // Only LAN and WLAN get gateway and router data; RAS and router containers never
                // do.
                SetGatewayInformationToConnectionsContainer(ref _connlan, misMain);
                SetGatewayInformationToConnectionsContainer(ref _connwlan, misMain);

                // The router match is skipped when no visible TR64 router was found, so
                // ExternIsConnectedToRouter stays at its initial value.
                if (activeTR64Router.Count > 0)
                {
                    MatchRouter2LANorWLANConnectionContainer(ref _connlan, activeTR64Router);
                    MatchRouter2LANorWLANConnectionContainer(ref _connwlan, activeTR64Router);
                }

                // The order of these steps matters. Route information must be extracted before the
                // default route is chosen. Gateway and router matching must run before
                // HasLimitedConnectivityOnDefaultRoute, which reads ExternCMIOBRouter and
                // ExternRouterOnlineState. The lines must be created before the special case below
                // changes _lineToSet2.
                FindTheDefaultRoute(connCont);

                bool hasLimitedConnectivityOnDefaultRoute = HasLimitedConnectivityOnDefaultRoute(connCont);

                // The control is reset before new lines are set. A line slot left null here is
                // simply not set, so it stays empty after the reset.
                connCtrlApi.Reset();
                CreateLinesFromContainersForTheControl(hasConnection);

                /* Special case: the LAN and the WLAN container are connected to the same router,
                neither of them has the best proxy route and each holds exactly one connection. */
                if (
                    _connlan.ExternCMIOBRouter != null && _connwlan.ExternCMIOBRouter != null &&
                    object.Equals(_connlan.ExternCMIOBRouter.ID, _connwlan.ExternCMIOBRouter.ID) &&
                    ! (_connlan.HasBestProxyRoute || _connwlan.HasBestProxyRoute) &&
                    _connlan.Connections.Count == 1 && _connwlan.Connections.Count == 1
                )
                {
                    /* Only the second line has to be activated */
                    if (_lineToSet2 != null)
                    {
                        _lineToSet2.NetworkDevice = NetWorkDevType.ConnectionUp;

                        // Clearing the back segment, its overlay, the middle text, the back corner
                        // and both back labels ends line 2 at the network device.
                        _lineToSet2.LineBack = null;
                        _lineToSet2.LineBackStateOverlayX = null;

                        _lineToSet2.TextMiddle = null;
                        _lineToSet2.CornerBack = null;
                        _lineToSet2.TextConnTypeBackUpper = null;
                        _lineToSet2.TextConnTypeBackLower = null;

                        connCtrlApi.IsLine2NetworkDeviceClickable = false;
                    }
                    else
                    {
                        connCtrlApi.IsLine2NetworkDeviceClickable = true;
                    }
                }
                else
                {
                    connCtrlApi.IsLine2NetworkDeviceClickable = true;
                }

                if (_lineToSet0 != null)
                {
                    connCtrlApi.SetSingleLineEnumsContainer(
                            _lineToSet0, 0, hasConnection
                        );
                }

                if (_lineToSet1 != null)
                {
                    connCtrlApi.SetSingleLineEnumsContainer(
                            _lineToSet1, 1, hasConnection
                        );
                }

                if (_lineToSet2 != null)
                {
                    connCtrlApi.SetSingleLineEnumsContainer(
                            _lineToSet2, 2, hasConnection
                        );
                }

                // These snapshots back the GetLastAnalysis getters used by the detail window.
                // connectionCnt counts only RAS, WLAN and LAN connections; router connections are
                // never counted.
                _lastAnalysisIsOnline = hasConnection;
                _lastAnalysisIsLimitedConnectivity = hasLimitedConnectivityOnDefaultRoute;
                _lastAnalysisConnectionCount = connectionCnt;
                _lastAnalysisWLANConnectionCount = _connwlan.Connections.Count;
                _lastAnalysisRASConnectionCount = _connras.Connections.Count;
            }
        }

        public bool GetLastAnalysisIsOnline()
        {
            return _lastAnalysisIsOnline;
        }

        public bool GetLastAnalysisIsLimitedConnectivity()
        {
            return _lastAnalysisIsLimitedConnectivity;
        }

        public int GetLastAnalysisConnectionCount()
        {
            return _lastAnalysisConnectionCount;
        }

        public int GetLastAnalysisWLANConnectionCount()
        {
            return _lastAnalysisWLANConnectionCount;
        }

        public int GetLastAnalysisRASConnectionCount()
        {
            return _lastAnalysisRASConnectionCount;
        }

        public ConnectionsContainer GetLastAnalysisRasConnectionsContainer()
        {
            return _connras;
        }

        public ConnectionsContainer GetLastAnalysisWLANConnectionsContainer()
        {
            return _connwlan;
        }

        /// <summary>
        /// Returns null for a slot that got no container in the last analysis, such as line 1 for
        /// the placeholder line.
        /// </summary>
        public ConnectionsContainer GetLastAnalysisLine0ConnectionsContainer()
        {
            return _refToContainerOfLine0;
        }

        public ConnectionsContainer GetLastAnalysisLine1ConnectionsContainer()
        {
            return _refToContainerOfLine1;
        }

        public ConnectionsContainer GetLastAnalysisLine2ConnectionsContainer()
        {
            return _refToContainerOfLine2;
        }

        #endregion Public Methods
    }
}
