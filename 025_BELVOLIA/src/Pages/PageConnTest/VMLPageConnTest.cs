/*
 * Runs a network connection test page. It reads adapters and routers from an info object, dials a
 * temporary PPPoE entry on a background worker, and then fills traffic-light sections and two
 * result headers in the view model. DoConnTestRefreshInformation drives this: it creates the RAS
 * entry, runs DlgProgressWorkerThread under a progress dialog, deletes the entry, and calls the
 * three CheckShow methods with checkOnly true to set shared result flags. It then picks headers
 * from those flags and calls the methods again with checkOnly false to fill the lists. Print and
 * export turn the filled view model back into text through InformationToText.
 */
using DlgManagerNS;
using DlgMisc;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.Web;
using MCommon.Dialer;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.Model;
using MVShared.View.ValueConverter;
using MWindowsFormsHlp;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Xml;
using BELVOLIA.Pages.PageSystemDiag;
using BELVOLIA.Shared;
using BELVOLIA.Main;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using Visibility = System.Windows.Visibility;


namespace BELVOLIA.Pages.PageConnTest
{
    /// <summary>
    /// Verbindungstest
    /// </summary>
    internal class VMLPageConnTest : VMLPageBase
    {
        /// <summary>
        /// Zeroed in OnSetActive and incremented before each PreCheckDialParams call. The first
        /// test run after activation passes 1, the second passes 2, and so on.
        /// </summary>
        private uint PPPoEDialTestCount = 0;
        /// <summary>
        /// False after OnSetActive. OnLoaded sets it back to true as it starts the test, so one
        /// automatic run happens per activation, not per load.
        /// </summary>
        private bool _DoneOnceAfterOnActivated = true;
        /// <summary>
        /// Created in OnSetActive around _DialProtocoll. The background thread dials and hangs up
        /// through it, and ResultEventHandler adds a protocol element to it.
        /// </summary>
        private DialProgressWorker _Dialworker = null;
        /// <summary>
        /// CleanupTempData deletes a RAS phonebook entry of this name on deactivation, but only
        /// when the string is non-empty.
        /// </summary>
        private string PPPoETestProfile = null;
        /// <summary>
        /// A new, empty document for each activation. The same instance is handed to the dial
        /// worker and is later walked by ShowPPPoEZugangsTest.
        /// </summary>
        private XmlDocument _DialProtocoll = null;

        /// <summary>
        /// Written by the background thread and read on the UI thread after the progress dialog
        /// returns. The adapters are fetched before the dial and the routers after it. Both are
        /// reset to null at the start of every worker run.
        /// </summary>
        private CMIOB_Adapter[] _adapter = null;
        private CMIOB_TR64Router[] _router = null;

        /// <summary>
        /// Set by the check pass of CheckShowNetworkCards. It is true when no signaled adapter is
        /// in a usable state, and it selects the no-adapter header ahead of every other case.
        /// </summary>
        private bool _AdapterTestNotSuccessful = false;
        /// <summary>
        /// Set only in the check pass, for an adapter in state DISABLED, and reset by
        /// OnCMDConnectionTest. On its own it leads to no header of its own; it only counts
        /// together with the DHCP flag.
        /// </summary>
        private bool _OneAdapterDisabled = false;
        /// <summary>
        /// Set in the check pass for an adapter with DHCP off. CheckShowConnectionTest clears it
        /// again whenever an adapter is connected, so it only affects the header when no adapter
        /// is.
        /// </summary>
        private bool _OneAdapterDHCPDisabled = false;

        /// <summary>
        /// Set when any examined adapter reports a non-empty IPv4 default gateway. It decides
        /// whether the router hints are cleared and whether OnCMDStartRouterWebUI opens
        /// strDefaultIPGateway.
        /// </summary>
        private bool _adapterGatewayExists = false;
        /// <summary>
        /// Holds the default route returned by GetActiveDefaultGatewayInfo, and only when that
        /// lookup succeeds. Otherwise it keeps the empty string set by OnCMDConnectionTest.
        /// </summary>
        private string strDefaultIPGateway = "";

        /// <summary>
        /// True when the last CheckShowTR064Router call found at least one router whose _Visibility
        /// is Visible.
        /// </summary>
        private bool _TR64RouterDetected = false;

        /// <summary>
        /// Parsed from the provisioning code of each visible router in turn. After the check pass
        /// it holds the value for the first visible router, because that loop breaks there.
        /// </summary>
        private TR64ProvisioningCodeAccessCode _TR64ProvisioningCodeAccessCode;
        /// <summary>
        /// merkt sich einen Router mit AAK-Redirect Aktiviert, falls ein entsprechender Router gefunden wurde
        /// </summary>
        public CMIOB_TR64Router _TR64RouterInAAKMode = null;

        /// <summary>
        /// Written by CheckShowConnectionTest as the inverse of whether any adapter is CONNECTED or
        /// AUTHENTICATING.
        /// </summary>
        private bool _LinkTestNotSuccessful = false;

        /// <summary>
        /// Set by the worker thread when the dial reports an error. The description and hint fields
        /// below are copied from the dial worker's text fields at the same time.
        /// </summary>
        private bool _PPPoETestNotSuccessful = false;
        private string _PPPoETestErrorDescription = null;
        private string _PPPoETestErrorHint = null;

        /// <summary>
        /// Taken from the running WPF Application in OnInitPage and cleared in OnCleanupPage. While
        /// it is null, OnCMDConnectionTest does nothing and OnSetActive leaves the refresh button
        /// as it is.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain = null;

        /// <summary>
        /// Set to a placeholder before each HTTP request. WebCBEventHandler overwrites it with the
        /// flattened response, and ResultEventHandler writes it into the dial protocol.
        /// </summary>
        private string _SmtDslConfiguration = null;
        /// <summary>
        /// Created for each run whose dial succeeds. ResultEventHandler signals it and
        /// WaitForHttpRequestEvents waits on it.
        /// </summary>
        private AutoResetEvent m_mtxHttpRequestResult = null;

        public VMLPageConnTest()
        {
        }

        public VMPageConnTest vm
        {
            get
            {
                // Fetches the typed view model on every access instead of caching it in a field.
                return GetVM<VMPageConnTest>();
            }
        }


        #region System Event Handler


        public override void OnInitPage()
        {
            base.OnInitPage();

            // The as-cast yields null when the application object does not implement the
            // interface, and that disables the test command.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;

            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            PPPoEDialTestCount = 0;
            // A fresh protocol and worker on every activation, so dial lines from an earlier visit
            // are not shown again.
            _DialProtocoll = new XmlDocument();
            _Dialworker = new DialProgressWorker(_DialProtocoll);
            _DoneOnceAfterOnActivated = false;

            if (_lorravexAppModelMain != null)
            {
                // IsINetAvailable returns a nullable bool. Only an explicit true hides the refresh
                // button; false and null both show it.
                if (_lorravexAppModelMain.IsINetAvailable() == true)
                {
                    vm.BtnRefreshInformationVisibility.Value = Visibility.Hidden;
                }
                else
                {
                    vm.BtnRefreshInformationVisibility.Value = Visibility.Visible;
                }
            }

            return PageCalledOnSetActive(this);
        }

        public override void OnLoaded()
        {
            // The flag is false only after OnSetActive. The automatic test therefore runs once per
            // activation even if OnLoaded fires again.
            if (_DoneOnceAfterOnActivated == false)
            {
                _DoneOnceAfterOnActivated = true;

                OnCMDConnectionTest();
            }

            PageCalledPostOnLoaded(this);
        }

        public override void OnCleanupPage()
        {
            _lorravexAppModelMain = null;

            PageCalledOnCleanupPage(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            // Deletes a leftover RAS entry before the base class handles deactivation.
            CleanupTempData();

            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }


        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }


        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }


        #endregion


        #region Fill View



        /// <summary>
        /// Fülle den PPPoE-Zugangstest Bereich mit Inhalten
        /// </summary>
        private void ShowPPPoEZugangsTest()
        {
            SingleEntry neu;

            // StateConnectionTest has already been set by the check pass of
            // CheckShowConnectionTest, so this test follows the link result of the current run. A
            // null value means no result yet.
            if (vm.StateConnectionTest.Value == false || vm.StateConnectionTest.Value == null)
            {
                // Ohne Verbindung (siehe LINK-Test) keine PPPoE-Zugangstest anzeigen
                return;
            }

            vm.PPPoETestVisibility.Value = Visibility.Visible;

            // The traffic light is the inverse of the failure flag set on the worker thread.
            vm.StatePPPoETest.Value = !_PPPoETestNotSuccessful;

            if (_PPPoETestNotSuccessful == false)
            {
                vm.ToolTipTextPPPoETest.Value = UserInterface.ConnTest_TrafficLightAllOK;
            }
            else
            {
                vm.ToolTipTextPPPoETest.Value = UserInterface.ConnTest_TrafficLightNotAllOK;
            }


            // The list already starts with the progress text that DoConnTestRefreshInformation
            // added, and this heading line is appended after it.
            neu = new SingleEntry(UserInterface.ConnTest_PhaseMachineCheckAdapterPPPEntry);
            vm.PPPoEZugangstest.Add(neu);


            try
            {
                // This is the same XmlDocument handed to the dial worker in OnSetActive. If it has
                // no root element, DocumentElement is null and reading ChildNodes throws, so the
                // catch below adds the heading text plus the exception message.
                XmlElement ElemRoot = _DialProtocoll.DocumentElement;
                foreach (XmlNode ElemLoopLevel0 in ElemRoot.ChildNodes)     // startet mit CC, Pn, T, Pn, T, T
                {
                    // Only element children of the root are walked; text and other node types at
                    // this level are skipped.
                    if ((ElemLoopLevel0 is XmlElement) == false)
                        continue;
                    if ((ElemLoopLevel0 as XmlElement).NodeType == XmlNodeType.Comment)
                        continue;

                    // Each element child of a level-0 element becomes one line. Deeper nesting is
                    // flattened, because InnerText joins the text of all descendants.
                    foreach (XmlNode ElemLoopLevel1 in ElemLoopLevel0.ChildNodes)   // startet mit Text, durch X
                    {
                        if ((ElemLoopLevel1 is XmlElement) == true)
                        {
                            if ((ElemLoopLevel1 as XmlElement).NodeType == XmlNodeType.Comment)
                                continue;

                            /*
                             * Das Attribut-Element muß an einem XML-Element hängen, 2 mögliche Fälle
                             * a) der phase-Tag hängt an einem X-Element
                             *      &Nr; &amp;&amp; (phase) &Nr1; Text="PPP wird eingeleitet..."
                             * b) der Phase-Tag hängt an einem T-Element (&deviceprefix;&Nr; &Nr1; Text="PPP wird eingeleitet..." phase="trying")
                             * */
                            string phase = string.Empty;
                            // phase ends up holding the value of the last attribute on the
                            // element, whatever that attribute is called. With no attributes it
                            // stays empty.
                            if ((ElemLoopLevel1 as XmlElement).HasAttributes)
                            {
                                foreach (XmlAttribute LoopAttr in (ElemLoopLevel1 as XmlElement).Attributes)
                                {
                                    phase = LoopAttr.InnerText;
                                }
                            }

                            if (String.IsNullOrEmpty(phase))
                            {
                                // kein Attribut "Phase" am aktuelle Text-Element gefunden
                                neu = new SingleEntry((ElemLoopLevel1 as XmlElement).InnerText);
                                vm.PPPoEZugangstest.Add(neu);
                                continue;
                            }

                            // Example: an element whose only attribute has the value trying and
                            // whose text is PPP starting produces the line "trying: PPP starting".
                            neu = new SingleEntry(phase + ": " + (ElemLoopLevel1 as XmlElement).InnerText);
                            vm.PPPoEZugangstest.Add(neu);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Dieser Fehler ist für den Nutzer, abe rauch für den Support wichtig und wird bei jedem treffer angezeigt, kann daher nicht umgangen werden
                neu = new SingleEntry(UserInterface.ConnTest_PhaseMachineCheckAdapterPPPExceptionEntry + ex.Message);
                // Any exception while walking the document ends the walk, but the lines added so
                // far remain in the list.
                vm.PPPoEZugangstest.Add(neu);
            }
        }



        /// <summary>
        /// Fülle den Network Card Status-Bereich mit Inhalten
        /// </summary>
        /// <param name="adapter">Netzwerkkarten, die angezeigt werden sollen</param>
        private void CheckShowNetworkCards(CMIOB_Adapter[] adapter, bool checkOnly)
        {
            // bool_NoConnected becomes true when at least one signaled adapter passes the state
            // filter below. bool_Connected becomes true only in the display pass, for such an
            // adapter that is not DISABLED.
            bool bool_Connected = false;
            bool bool_NoConnected = false;

            if (adapter != null)
            {
                if (adapter.Length > 0)
                {
                    if (checkOnly == false)
                    {
                        // Gibt es keine ActiveAdapter so müsste die Box trotzdem angezeigt werden da sie als Platzhalter dient, auch wenn in der Box "kein Aktiver Adapter gefunden" steht
                        vm.NWCardsVisibility.Value = Visibility.Visible;
                        vm.UserInfoDetailTextVisibility.Value = Visibility.Visible;
                        vm.BtnPrintVisibility.Value = Visibility.Visible;
                        vm.BtnSaveVisibility.Value = Visibility.Visible;
                        vm.StateNWCards.Value = true;
                    }
                    SingleEntry entry = null;
                    StringBuilder sb;

                    // A null or empty array skips the loop entirely and leads straight to the
                    // no-adapter result.
                    foreach (CMIOB_Adapter o in adapter)
                    {
                        //  Dieser Ausschluß ist notwendig, da eine Probe auf diese Werte immer true liefert
                        if (o.isSignaled == false)
                            continue;

                        // NOT_PRESENT, CABLE_UNPLUGGED, RESET and UNKNOWN drop the adapter
                        // entirely. DISABLED still passes here, unlike the filter in
                        // CheckShowConnectionTest.
                        if (o.AdapterState != AdapterStateValues.NOT_PRESENT
                            && o.AdapterState != AdapterStateValues.CABLE_UNPLUGGED
                            && o.AdapterState != AdapterStateValues.RESET
                            && o.AdapterState != AdapterStateValues.UNKNOWN)
                        {
                            // Check pass: a DISABLED, NO_CONNECTION or DHCP-off adapter records a
                            // flag and asks the view model to show the matching WLAN or LAN error
                            // block. The DHCP case is only reached for an adapter that is neither
                            // disabled nor unconnected. Adapter types other than WLAN and LAN get
                            // no error block.
                            if (checkOnly == true)
                            {
                                if (o.AdapterState == AdapterStateValues.DISABLED)
                                {
                                    _OneAdapterDisabled = true;

                                    if (o.AdapterOptions == AdapterOptions.WLAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(true, ConnTestAdapterErrorStates.Disabled);
                                    }
                                    else if (o.AdapterOptions == AdapterOptions.LAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(false, ConnTestAdapterErrorStates.Disabled);
                                    }
                                }
                                else if (o.AdapterState == AdapterStateValues.NO_CONNECTION)
                                {
                                    if (o.AdapterOptions == AdapterOptions.WLAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(true, ConnTestAdapterErrorStates.NOTConnected);
                                    }
                                    else if (o.AdapterOptions == AdapterOptions.LAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(false, ConnTestAdapterErrorStates.NOTConnected);
                                    }
                                }
                                else if (o.DHCPEnabled == false)
                                {
                                    _OneAdapterDHCPDisabled = true;

                                    if (o.AdapterOptions == AdapterOptions.WLAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(true, ConnTestAdapterErrorStates.DHCPDisabled);
                                    }
                                    else if (o.AdapterOptions == AdapterOptions.LAN)
                                    {
                                        vm.SetNetworkAdapterErrorVisibility(false, ConnTestAdapterErrorStates.DHCPDisabled);
                                    }
                                }
                                // Any adapter that passes the filter counts here, a disabled one
                                // included, so _AdapterTestNotSuccessful stays false as long as
                                // one such adapter exists.
                                bool_NoConnected = true;
                                continue;
                            }

                            /// Adapter-Status Anzeigen
                            string NAState = MVShared.View.ValueConverter.ConverterNetworkAdapterStatus2String.NetworkAdapterStatus2String(o.AdapterState);

                            // Display pass: one entry per adapter, with name, connection id, type
                            // and status text. Each line ends in a newline that SectionToText
                            // later indents.
                            entry = new SingleEntry(UserInterface.ConnTest_TrafficLightLANNetworkEntry);
                            sb = new StringBuilder();
                            sb.AppendFormat("Name: {0} ", o.Name);
                            sb.AppendLine();
                            sb.AppendFormat("{0} ", o.NetConnectionID);
                            sb.AppendLine();
                            sb.Append("Typ: ");
                            switch (o.AdapterOptions)
                            {
                                case AdapterOptions.LAN:
                                    sb.Append("LAN");
                                    break;

                                case AdapterOptions.WLAN:
                                    sb.Append("WLAN");
                                    // A listed WLAN adapter also makes the WLAN text block
                                    // visible.
                                    vm.TxtBlockWLANVisibility.Value = Visibility.Visible;
                                    break;

                                case AdapterOptions.VPN:
                                    sb.Append("VPN");
                                    break;

                                default:
                                    sb.Append("Unbekannt");
                                    break;
                            }
                            sb.AppendLine();
                            sb.AppendFormat("Status: {0} ", NAState);
                            sb.AppendLine();
                            entry.Data = sb.ToString();
                            vm.NWCards.Add(entry);
                            bool_NoConnected = true;

                            // A disabled adapter is listed with a red light; any other passing
                            // state counts as connected for this section.
                            if (o.AdapterState == AdapterStateValues.DISABLED)
                            {
                                entry.TrafficLightVisibility = Visibility.Visible;
                                entry.Tooltiptext = UserInterface.ConnTest_NoNetworkAdapterConnection;
                                entry.TrafficLightState = false;
                            }
                            else
                            {
                                bool_Connected = true;
                                entry.TrafficLightVisibility = Visibility.Visible;
                                entry.Tooltiptext = UserInterface.ConnTest_TrafficLightOK;
                                entry.TrafficLightState = true;
                            }
                        }
                    }
                }
            }

            // Example: one adapter is CABLE_UNPLUGGED and one is DISABLED. Only the disabled one
            // passes the filter, so this flag is false. The display pass then finds no connected
            // adapter and sets the section state to false.
            _AdapterTestNotSuccessful = !bool_NoConnected;
            
            // Execute-Theard führt einmal das Check und dann einmal die anzeige aus, 
            // aber nur wenn "checkOnly = false" ist, sonst würden die Ergebnisse nochmal angezeigt werden
            if (checkOnly == false)
            {
                // Three outcomes: with no passing adapter the error line is added; with at least
                // one non-disabled adapter the section turns green; with only disabled adapters it
                // turns red, without the error line.
                if (bool_NoConnected == false)
                {
                    vm.NWCards.Add(new SingleEntry(UserInterface.ConnTest_ErrorNoLocalNetworkAdapter));
                    vm.StateNWCards.Value = false;
                    vm.ToolTipTextNWCards.Value = UserInterface.ConnTest_TrafficLightNotAllOK;
                }
                else if (bool_Connected == true)
                {
                    vm.StateNWCards.Value = true;
                    vm.ToolTipTextNWCards.Value = UserInterface.ConnTest_TrafficLightAllOK;
                }
                else
                {
                    vm.StateNWCards.Value = false;
                    vm.ToolTipTextNWCards.Value = UserInterface.ConnTest_TrafficLightNotAllOK;
                }
            }
        }


        /// <summary>
        /// Fülle den TR064 Router Status-Bereich mit Inhalten
        /// </summary>
        /// <param name="router">Router, die angezeigt werden sollen</param>
        /// <param name="checkOnly">nur auf mögliche Fehler prüfen ablaufsteuerung</param>
        private void CheckShowTR064Router(CMIOB_TR64Router[] router, bool checkOnly)
        {
            SingleEntry entry = null;
            bool retTR064RouterDetected = false;
            String _strProvisioningCodeAccessCode;

            // Becomes true once any displayed router is TR64_CONNECTED. Otherwise it stays null,
            // which the summary after the loop treats as not OK.
            Nullable<bool> boolWebUiAppOK = null;

            // die Router sind durch das Objekt CMIOB_TR64Router repräsentiert
            if ((router != null) && (router.Length > 0))
            {
                // A router whose _Visibility is not Visible is skipped in both passes and never
                // counts as detected.
                foreach (CMIOB_TR64Router r in router)
                {
                    //  Dieser Ausschluß ist notwendig, da eine Probe auf diese Werte immer true liefert
                    if (r._Visibility != Welvetro.MInfraIS2.Info.Visibility.Visible)
                        continue;

                    /// Anzeige des TR064-Blockes nur, wenn ein TR064Fähiger Router vorhanden ist
                    if (checkOnly == false)
                    {
                        // Gibt es einen AktivenRouter, muß die Box angeziegt werden da sie als Platzhalter dient
                        vm.TR64RouterVisibility.Value = Visibility.Visible;

                        // Inside the loop StateTR64MviewType follows the last visible router; the
                        // summary after the loop overwrites it.
                        if (r.Connection_Status == RTR_CONNECTION_STATUS.TR64_CONNECTED)
                        {
                            vm.StateTR64MviewType.Value = true;
                        }
                        else
                        {
                            vm.StateTR64MviewType.Value = false;
                        }
                    }

                    // Status TR-064 sicherstellen
                    if (r.Connection_Status == RTR_CONNECTION_STATUS.NO_TR64_CONNECTED)
                    {
                        // Router unterstützt kein TR-064, ist also nicht, oder nicht korrekt konfiguriert
                        vm._strTR64RouterNotConfigured_Modelname = r.Modelname;
                    }
                    else
                    {
                        // Any status other than NO_TR64_CONNECTED and TR64_CONNECTED records the
                        // model name as wrongly configured.
                        if (r.Connection_Status != RTR_CONNECTION_STATUS.TR64_CONNECTED)
                        {
                            vm._strTR64RouterWrongConfigured_Modelname = r.Modelname;
                        }
                    }

                    // Fehlermeldung welcher Router nicht korrekt konfiguriert wurde
                    vm._strTR64RouterPPPoEFailed_Modelname = r.Modelname;

                    // This takes only the seventh character of the provisioning code; a shorter
                    // code yields an empty string. Enum.TryParse accepts a
                    // member name or a numeric string: a seventh character "2" yields the member
                    // whose value is 2. A character that is neither a name nor a number yields
                    // the default value of the enum.
                    _strProvisioningCodeAccessCode = (r.ProvisioningCode != null && r.ProvisioningCode.Length > 6) ? r.ProvisioningCode.Substring(6, 1) : string.Empty;
                    // The parse result goes straight into the shared field, so after the loop it
                    // reflects the last router processed. In the check pass that is the first
                    // visible router, and the header choice in DoConnTestRefreshInformation
                    // depends on it.
                    Enum.TryParse(_strProvisioningCodeAccessCode, out _TR64ProvisioningCodeAccessCode);

                    // merkt sich den ersten Router, der mit aktivem Redirect gefunden wurde
                    if (_TR64RouterInAAKMode == null && _TR64ProvisioningCodeAccessCode == TR64ProvisioningCodeAccessCode.TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE)
                    {
                        // Only the first router in this state is kept.
                        // DoConnTestRefreshInformation resets the field before the check pass, so
                        // OnCMDStartAAKRouter targets a router from the current run.
                        _TR64RouterInAAKMode = r;
                    }


                    // nur auf Fehler prüfen?
                    if (checkOnly == true)
                    {
                        // The check pass only needs to know whether a visible router exists, so it
                        // stops at the first one and builds no entry.
                        retTR064RouterDetected = true;
                        break;
                    }

                    // Display pass: one entry per visible router, holding type, model, serial
                    // number, connection status, last error and firmware version, one per line.
                    entry = new SingleEntry(UserInterface.ConnTest_TrafficLightRouterEntry);

                    /// Info die vom Router mit TR-064 guth/abgefragt werden kann
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}: {1} ", UserInterface.RouterType, r.RouterType.ToString());
                    sb.AppendLine();
                    sb.AppendFormat("{0}: {1} ", UserInterface.Modell, r.Modelname.ToString());
                    sb.AppendLine();
                    sb.AppendFormat("{0}: {1} ", UserInterface.Serialnumber, r.Serialnumber.ToString());
                    sb.AppendLine();
                    
                    String strTR64Status;
                    // The converter receives the whole router object, while the last-error
                    // converter below receives only the error value.
                    strTR64Status = ConverterTR64RouterConnectionStatus2String.TR64RouterConnectionStatus2String(r);
                    sb.AppendFormat("{0}: {1}", UserInterface.ConnTest_TrafficLightRouterEntryConnectionStatus, strTR64Status);
                    sb.AppendLine();
                    
                    String strTR64LastError;
                    strTR64LastError = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(r.LastConnectionError);
                    sb.AppendFormat("{0}: {1}", UserInterface.ConnTest_TrafficLightRouterEntryLastConnectionError, strTR64LastError);
                    sb.AppendLine();
                    
                    sb.AppendFormat("{0}: {1} ", UserInterface.ConnTest_TrafficLightRouterEntryVersion, r.Firmwareversion.ToString());
                    sb.AppendLine();

                    entry.Data = sb.ToString();

                    entry.TrafficLightVisibility = Visibility.Visible;

                    // The entry light and the tooltip follow the router's own TR-064 status; a
                    // single connected router also marks boolWebUiAppOK.
                    if (r.Connection_Status == RTR_CONNECTION_STATUS.TR64_CONNECTED)
                    {
                        entry.TrafficLightState = true;
                        boolWebUiAppOK = true;
                        vm.StateTR64MviewType.Value = true;
                        entry.Tooltiptext = UserInterface.ConnTest_TrafficLightRouterMviewAllOK;
                    }
                    else
                    {
                        entry.TrafficLightState = false;
                        vm.StateTR64MviewType.Value = false;
                        entry.Tooltiptext = UserInterface.ConnTest_TrafficLightRouterMviewNotAllOK;
                    }

                    vm.TR64RouterObservableCollection.Add(entry);
                    retTR064RouterDetected = true;
                }
            }

            // The check pass sets this at the first visible router, and the display pass sets it
            // after adding any entry. Both passes therefore give the same result for the same
            // router array.
            _TR64RouterDetected = retTR064RouterDetected;

            // nur auf Fehler prüfen? Keine Anzeige erwünscht also nur variable setzen
            if (checkOnly == true)
            {
                return;
            }

            if (retTR064RouterDetected == false) // es gibt keine oder einen nicht angezeigten Router
            {
                vm.StateTR64MviewType.Value = false;
                vm.ToolTipTextTR64RouterInfos.Value = UserInterface.ConnTest_TrafficLightNotAllOK;
                // With no visible router the section still gets a single no-router line and a red
                // state.
                vm.TR64RouterObservableCollection.Add(new SingleEntry(UserInterface.ConnTest_TrafficLightNoRouterDetected));
            }
            else
            {
                // Example: two visible routers, one TR64_CONNECTED and one not. boolWebUiAppOK is
                // true, so the section turns green although the second entry shows a red light.
                if (boolWebUiAppOK == true)
                {
                    vm.StateTR64MviewType.Value = true;
                    vm.ToolTipTextTR64RouterInfos.Value = UserInterface.ConnTest_TrafficLightAllOK;
                }
                else
                {
                    vm.StateTR64MviewType.Value = false;
                    vm.ToolTipTextTR64RouterInfos.Value = UserInterface.ConnTest_TrafficLightNotAllOK;
                }
            }
        }



        private void CheckShowConnectionTest(CMIOB_Adapter[] adapter, CMIOB_TR64Router[] router, bool checkOnly)
        {
            // In the display pass the section is skipped when the network card state is false or
            // null. The check pass always runs, so the link flag and the gateway flag are set
            // either way.
            if (checkOnly == false)
            {
                // der Connectiontest wird nur angzeigt, wenn Netzwerkadapter vorhanden sind
                if (vm.StateNWCards.Value == false || vm.StateNWCards.Value == null)
                {
                    return;
                }

                // The section is made visible before the loop, so it appears even when no adapter
                // gets listed; the error line further down then fills it.
                vm.ConnectionTestVisibility.Value = Visibility.Visible;
            }

            SingleEntry entry = null;
            bool ConnectionTestSuccessful = false;
            bool ret = false;

            if (adapter != null)
            {
                if (adapter.Length > 0)
                {
                    foreach (CMIOB_Adapter o in adapter)
                    {
                        //  Dieser Ausschluß ist notwendig, da eine Probe auf diese Werte immer true liefert
                        if (o.isSignaled == false)
                            continue;

                        // This filter is stricter than the one in CheckShowNetworkCards: DISABLED
                        // adapters are excluded here as well.
                        if (o.AdapterState != AdapterStateValues.NOT_PRESENT
                            && o.AdapterState != AdapterStateValues.CABLE_UNPLUGGED
                            && o.AdapterState != AdapterStateValues.DISABLED
                            && o.AdapterState != AdapterStateValues.RESET
                            && o.AdapterState != AdapterStateValues.UNKNOWN)
                        {
                            if (checkOnly == true)
                            {
                                // Only CONNECTED and AUTHENTICATING count as a working link.
                                if (o.AdapterState == AdapterStateValues.CONNECTED || o.AdapterState == AdapterStateValues.AUTHENTICATING)
                                {
                                    ret = true;
                                }

                                // In the check pass the gateway flag is set for any passing
                                // adapter that has a gateway, even one that is not connected. The
                                // display pass sets it only for connected adapters.
                                if (o.DefaultIPGatewayIPv4 != null)
                                    if (o.DefaultIPGatewayIPv4.Length > 0)
                                        _adapterGatewayExists = true;
                                continue;
                            }
                            // Display pass: an entry with name, connection id, MAC and type.
                            // Adapter types other than LAN, WLAN and VPN leave the type blank.
                            entry = new SingleEntry(UserInterface.ConnTest_TrafficLightIPEntry);
                            entry.TrafficLightVisibility = Visibility.Visible;
                            /// Info zum Adapter
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("Name: {0} ", o.Name);
                            sb.AppendLine();
                            sb.AppendFormat("{0} ", o.NetConnectionID);
                            sb.AppendLine();
                            sb.AppendFormat("MAC: {0}", o.MACAddress);
                            sb.AppendLine();
                            sb.Append("Typ: ");
                            switch (o.AdapterOptions)
                            {
                                case AdapterOptions.LAN:
                                    sb.Append("LAN");
                                    break;

                                case AdapterOptions.WLAN:
                                    sb.Append("WLAN");
                                    break;

                                case AdapterOptions.VPN:
                                    sb.Append("VPN");
                                    break;
                            }
                            sb.AppendLine();

                            // A connected adapter also lists its IPv4 addresses, masks, gateways
                            // and DNS servers. Each value is preceded by two spaces on a single
                            // line per category.
                            if (o.AdapterState == AdapterStateValues.CONNECTED || o.AdapterState == AdapterStateValues.AUTHENTICATING)
                            {
                                entry.TrafficLightState = true;
                                entry.Tooltiptext = UserInterface.ConnTest_TrafficLightOK;

                                ret = true;

                                /// Info zu den IPs des Adapters
                                if (o.IPAddressv4 != null)
                                {
                                    if (o.IPAddressv4.Length > 0)
                                    {
                                        sb.Append("IP-v4: ");
                                        foreach (string s in o.IPAddressv4)
                                        {
                                            sb.Append("  ");
                                            sb.Append(s);
                                        }
                                        sb.AppendLine();
                                    }
                                }
                                if (o.IPSubnetv4 != null)
                                {
                                    if (o.IPSubnetv4.Length > 0)
                                    {
                                        sb.Append("Maske-v4: ");
                                        foreach (string t in o.IPSubnetv4)
                                        {
                                            sb.Append("  ");
                                            sb.Append(t);
                                        }
                                        sb.AppendLine();
                                    }
                                }

                                if (o.DefaultIPGatewayIPv4 != null)
                                {
                                    if (o.DefaultIPGatewayIPv4.Length > 0)
                                    {
                                        sb.Append("Gateway-v4: ");
                                        foreach (string v in o.DefaultIPGatewayIPv4)
                                        {
                                            _adapterGatewayExists = true;
                                            sb.Append("  ");
                                            sb.Append(v);
                                        }
                                        sb.AppendLine();
                                    }
                                }
                                if (o.DNSServerIPv4 != null)
                                {
                                    if (o.DNSServerIPv4.Length > 0)
                                    {
                                        sb.Append("DNS-v4: ");
                                        foreach (string w in o.DNSServerIPv4)
                                        {
                                            sb.Append("  ");
                                            sb.Append(w);
                                        }
                                        sb.AppendLine();
                                    }
                                }
                            }
                            else
                            {
                                // A listed adapter that is not connected (for example
                                // NO_CONNECTION) gets a red light and none of the IP details.
                                entry.TrafficLightState = false;
                                entry.Tooltiptext = UserInterface.ConnTest_TrafficLightNotAllOK;
                            }
                            entry.Data = sb.ToString();
                            vm.ConnectionTest.Add(entry);
                            // This counts any listed adapter, connected or not; it only decides
                            // whether the no-adapter line is added.
                            ConnectionTestSuccessful = true;
                        }
                    }
                }
            }

            // Both passes write this flag and the section state below, so the check pass alone
            // already fixes the link result used for the headers and by ShowPPPoEZugangsTest.
            _LinkTestNotSuccessful = !ret;

            if (ret == true)
            {
                vm.StateConnectionTest.Value = true;
                vm.ToolTipTextConnectionTest.Value = UserInterface.ConnTest_TrafficLightAllOK;

                // Both view-model Clear calls run when the link works and either a gateway was
                // seen or the PPPoE test did not fail. With a working link, no gateway and a
                // failed PPPoE test they are skipped.
                if (_adapterGatewayExists == false)
                {
                    if (_PPPoETestNotSuccessful == false)
                    {
                        vm.Clear(true);
                        vm.Clear(false);
                    }
                }
                else
                {
                    vm.Clear(true);
                    vm.Clear(false);
                }
                // A working link cancels the DHCP finding. That is why
                // DoConnTestRefreshInformation must run CheckShowNetworkCards before this method
                // in the check pass.
                _OneAdapterDHCPDisabled = false;
            }
            else
            {
                vm.StateConnectionTest.Value = false;
                vm.ToolTipTextConnectionTest.Value = UserInterface.ConnTest_TrafficLightNotAllOK;

                if (_LinkTestNotSuccessful == false)
                {
                    if (_PPPoETestNotSuccessful == true)
                    {
                        vm.Clear(true);
                        vm.Clear(false);
                    }
                }
            }

            // Execute-Theard führt einmal das Check und dann einmal die anzeige aus, 
            // aber nur wenn "checkOnly = false" ist, sonst würden die Ergebnisse nochmal angezeigt werden
            if (checkOnly == false)
            {
                // If no adapter passed the filter, the error line is added and both the LAN and
                // the WLAN hint blocks are shown.
                if (ConnectionTestSuccessful == false)
                {
                    vm.ConnectionTest.Add(new SingleEntry(UserInterface.ConnTest_ErrorNoLocalNetworkAdapter));
                    vm.TxtBlockLANVisibility.Value = Visibility.Visible;
                    vm.TxtBlockWLANVisibility.Value = Visibility.Visible;
                }

                // Writes ret again for the display pass, after the branches above have already set
                // it.
                vm.StateConnectionTest.Value = ret;
            }
        }
        #endregion


        #region Dialer And LORRAVEX Integration

        /// <summary>
        /// Verhalten von "Verbindungen erneut prüfen"-Button bzw. beim Initialen Ausführen dieser Dialog-SEite
        /// </summary>
        internal void DoConnTestRefreshInformation()
        {
            String i_Url_Default_Route = null;
            bool b_route_table_lookup_result = false;

            // A cancellable progress dialog. Its Cancelled flag later decides whether results or
            // the aborted headers are shown.
            DlgTProgress dlg = new DlgTProgress();
            dlg.DialogText = UserInterface.ConnTest_ProgressText;
            dlg.CancelAllowed = true;

            DlgProgressSettings dlgsettings = new DlgProgressSettings();
            // The range is 0 to 100; the worker reports 20 before fetching adapters and 40 before
            // dialing.
            dlgsettings.StartIncValue = 0;
            dlgsettings.EndIncValue = 100;

            // trotz "expliziten Löschen" des Feldes muss sicher gestellt werden, dass der Default-Status des Feldes dem originären entspricht
            vm.PPPoEZugangstest.Clear();

            // die Anzeige geht sofort auf, bevor der PPPoEDialTest*Init* ausgeführt wird
            var text_entry = new SingleEntry(dlg.DialogText);
            // This progress text stays as the first line of the PPPoE list, because
            // ShowPPPoEZugangsTest appends to it without clearing.
            vm.PPPoEZugangstest.Add(text_entry);

            // setze vor Verarbeitungsstart "PPPoETestProfile" (daraus wird entschieden, ob die nachfolgenden Elemente ausgeführt werden oder nicht)
            string i_PPPoETestProfile = null;
            // i_PPPoETestProfile receives the profile name even when no PPPoE device is found, so
            // the later cleanup call always receives a name to delete.
            if (InitPPPoeDialTest(out i_PPPoETestProfile) == true)
            {
                PPPoEDialTestCount++;
                System.IntPtr ow = System.IntPtr.Zero;
                // Without an ownable window the handle stays IntPtr.Zero.
                if (_PM.wndOwnable != null)
                    ow = new WindowInteropHelper(_PM.wndOwnable).Handle;

                bool bret = _Dialworker.PreCheckDialParams(i_PPPoETestProfile, PPPoEDialTestCount, ow);
                // A failed pre-check returns at once: no worker runs and the headers stay as they
                // were set before this call.
                if (bret == false)
                {
                    // stelle Fehlercode im Protokoll ein
                    var last_text_entry = new SingleEntry("PPPoE-Test (vordefinierte Parameter prüfen) " + _Dialworker.GetLastResult().ToString());
                    vm.PPPoEZugangstest.Add(last_text_entry);
                    return;
                }
            } // end if (InitPPPoeDialTest

            // FE the Worker
            bool parentIsSet = MVShared.MView.Helper.HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
            
            // Blocks until DlgProgressWorkerThread finishes. Afterwards this thread reads
            // _adapter, _router and the PPPoE flags written on the worker thread.
            bool ret = dlg.RunWorkerThread(dlgsettings, new DoWorkEventHandler(DlgProgressWorkerThread));

            // Deletes the temporary RAS entry whether or not the dialog was cancelled.
            bool b_CleanupPPPoeDialTest_res = CleanupPPPoeDialTest(i_PPPoETestProfile);

            if (dlg.Cancelled == false)
            {
                // hole alle Adapter und Router vom IS2
                bool checkOnly = true;
                // Order matters in the check pass: network cards first, then the link test, which
                // may clear the DHCP flag, then the routers.
                CheckShowNetworkCards(_adapter, checkOnly);

                // prüfe die erste Linie der Verbindungen, kommen wir ins Internet?
                CheckShowConnectionTest(_adapter, _router, checkOnly);

                // prüfe obs einen Router gibt, suche nach TR64-Fähigen Routern
                _TR64RouterInAAKMode = null;
                // This call sets _TR64RouterDetected and the provisioning code that the header
                // choice below depends on.
                CheckShowTR064Router(_router, checkOnly);

                // Default-Gateway bestimmen
                // Hole die MAC-Adresse(n) des default-Gateways
                CMIOB_Adapter adapter = null;
                CMIOB_IPMac mac = null;
                CMIOB_Connection con = null;
                bool b_ret = false;

                ITAHMAppModelMain cast_APP_Model = Application.Current as ITAHMAppModelMain;
                if (cast_APP_Model != null)
                {
                    MCommon.MInfraISClientInfoMain i_MInfraISClientInfoMain = cast_APP_Model.GetMInfraISClientInfoMain();

                    // b_ret records whether an active default gateway was found. Later it
                    // separates the unknown-router header from the no-router header.
                    b_ret = i_MInfraISClientInfoMain.GetActiveDefaultGatewayInfo(out i_Url_Default_Route, out adapter, out con, out mac, out b_route_table_lookup_result);
                    if (b_ret == true)
                    {
                        strDefaultIPGateway = i_Url_Default_Route;
                    }
                }

                // Header priority: no usable adapter first, then DHCP disabled (with or without a
                // disabled adapter), then no link, then the PPPoE and router matrix. The DHCP
                // branches set no second header, so Header2 keeps its earlier value.
                if (_AdapterTestNotSuccessful)
                {
                    vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                    vm.SetHeader2(ConnectionTestHeader2.ErrorNoAdapter2);
                }
                else if (_OneAdapterDisabled == true && _OneAdapterDHCPDisabled == true)
                {
                    vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                }
                else if (_OneAdapterDHCPDisabled == true)
                {
                    vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                }
                else if (_LinkTestNotSuccessful == true)
                {
                    vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                    vm.SetHeader2(ConnectionTestHeader2.ErrorNoLink3);
                }
                else
                {
                    #region (_PPPoETestNotSuccessful == false) & (_TR64RouterDetected == true)
                    // PPPoE wird von einem bekannten Router durch geführt
                    
                    if ((_PPPoETestNotSuccessful == false) & (_TR64RouterDetected == true))
                    {
                        // PPPoE succeeded with a TR-064 router: both Clear calls run, the success
                        // header is set, and the second header follows the access code of the
                        // first visible router.
                        vm.Clear(true);
                        vm.Clear(false);

                        vm.SetHeader1(ConnectionTestHeader1.TestSuccessful1c);

                        // The redirect state and any unmatched code share the not-configured
                        // header; manual and automatic configuration share the wrong-configured
                        // header.
                        if (_TR64ProvisioningCodeAccessCode == TR64ProvisioningCodeAccessCode.TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE)
                        {
                            // FH-7180-2[VT7826 2006-07-17 001.03.99.xx - TEST]*xxxxxxxxx*0/2/2/3/0/1/
                            // Provisioncode 020100 -> Zugangscode 1 -> AAK aktiviert
                            vm.SetHeader2(ConnectionTestHeader2.ErrorTR64RouterNotConfigured7a);
                        }
                        else if (_TR64ProvisioningCodeAccessCode == TR64ProvisioningCodeAccessCode.MANUALLY_CONFIGURED || _TR64ProvisioningCodeAccessCode == TR64ProvisioningCodeAccessCode.AUTOMATICALLY_CONFIGURED)
                        {
                            // Provisioncode 020102 FH-7180-2[VT7854 2006-08-14 001.03.56.xx - TEST]*xxxxxxxxx*0/2/2/3/0/1/
                            // oder Provisioncode 020103 - z.B. Fritzbox 7140 - Typ III [99090000: 1.16.03] 
                            // oder Provisioncode 020105 - z.B. Fritzbox 6020 Typ III [99090050: 20768]
                            vm.SetHeader2(ConnectionTestHeader2.ErrorTR64RouterWrongConfigured6);
                        }
                        else if (_TR64ProvisioningCodeAccessCode == TR64ProvisioningCodeAccessCode.AUTOMATICALLY_MAXIMUM_CONFIGURED)
                        {
                            // Provisioncode 020100 sollte nicht auftreten, nur bei Testgeräten zulässig
                            // FH-7180-2[VT7852 2006-07-26 001.02.2aa.xx - TEST]*xxxxxxxxx*0/2/2/3/0/1/
                            // z.B. Fritzbox 7050 - Typ II FRITZ!Box Code 19200000: 1.02
                            vm.SetHeader2(ConnectionTestHeader2.ErrorTR64RouterAAKFailed7b);
                        }
                        else
                        {
                            // die "AAK" wurde nicht ausgeführt, mögliche Provisioningcodes:
                            // 0/2/2/3/0/1
                            vm.SetHeader2(ConnectionTestHeader2.ErrorTR64RouterNotConfigured7a);
                        }
                    }
                    else if ((_PPPoETestNotSuccessful == true) & (_TR64RouterDetected == true))
                    {
                        // PPPoE-Zugangsdaten sind falsch, der Router unterstützt TR-064
                        vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                        // PPPoE failed while a TR-064 router is visible; this header holds
                        // regardless of the gateway lookup.
                        vm.SetHeader2(ConnectionTestHeader2.ErrorPPoEFailedAndTR64RouterFailed9a);
                    }
                    else if ((_PPPoETestNotSuccessful == true) & (_TR64RouterDetected == false))
                    {
                        // PPPoE-Zugansdaten sind falsch und Router unterstützt kein TR-064
                        // => kein Vorschlag!!!
                        // 4. Struk Zeiel 6
                        vm.SetHeader1(ConnectionTestHeader1.TestNOTSuccessful1d);
                        // PPPoE failed and no TR-064 router was seen. A found default gateway
                        // means some other router is present; without one the no-router header is
                        // shown.
                        if (b_ret == true)
                        {
                            vm.SetHeader2(ConnectionTestHeader2.ErrorPPoEFailedAndUnknownRouterFailed9b);
                        }
                        else
                        {
                            vm.SetHeader2(ConnectionTestHeader2.ErrorPPPoENoRouter4);
                        }
                    }
                    else if ((_PPPoETestNotSuccessful == false) & (_TR64RouterDetected == false))
                    {
                        // trotz "unbekannter" Router ist ein PPPoE-Test erfolgreich verlaufen
                        vm.Clear(true);
                        vm.Clear(false);
                        // PPPoE succeeded without a TR-064 router. The gateway lookup again picks
                        // between the unknown-router and the no-router second header.
                        vm.SetHeader1(ConnectionTestHeader1.TestSuccessful1c);
                        // PPPoE OK und kein Router gefunden
                        if (b_ret == true)
                        {
                            vm.SetHeader2(ConnectionTestHeader2.ErrorPPPoEOKUnknownRouter8);
                        }
                        else
                        {
                            //5. Struk Jeden Router direkt anschließen
                            vm.SetHeader2(ConnectionTestHeader2.PPPoEOKNoRouter5);
                        }
                    }
                    // Default
                    else
                    {
                        vm.SetHeader1(ConnectionTestHeader1.TestSuccessful1c);
                        vm.SetHeader2(ConnectionTestHeader2.PPPoEOKNoRouter5);
                    }
                    #endregion
                }


                // hole alle Adapter und Router vom IS2, Prüfung war erfolgreich -> anzeige aller Instanzen
                checkOnly = false;
                // The display pass appends to NWCards, ConnectionTest and
                // TR64RouterObservableCollection without clearing them; OnCMDConnectionTest
                // empties them before calling this method.
                CheckShowNetworkCards(_adapter, checkOnly);

                // prüfe die erste Linie der Verbindungen, kommen wir ins Internet? -> anzeige aller Instanzen
                CheckShowConnectionTest(_adapter, _router, checkOnly);

                // Anzeige der gefundenen Router und der jeweiligen Details anzeigen
                CheckShowTR064Router(_router, checkOnly);
                
                // PPPoE-Zugangsdaten anzeigen
                ShowPPPoEZugangsTest();

                //---- Ende der Überprüfung
            }
            else
            {
                // *************************
                // Verbindungen neu prüfen - Button
                // *************************
                vm.SetHeader1(ConnectionTestHeader1.Breaked1a);
                // Cancelled run: the aborted headers replace any result, and the lists keep
                // whatever the earlier steps added.
                vm.SetHeader2(ConnectionTestHeader2.NoResults10);
            }
        }

        /// <summary>
        /// Prüft die übergebene Einwahlart und gibt einen Namen für die Einwahl zurück.
        /// Die Einwahl wird als RasEntry in das Standso-Telefonbuch eingetragen  
        /// ACHTUNG: Nicht vergessen den Eintrag nach Prüfung wieder auf zur räumen
        /// </summary>
        /// <param name="PPPoETestProfile">Rückgabe des Einträge-Namens</param>
        /// <returns>Erfolg der Dial-Vorbereitung</returns>
        private bool InitPPPoeDialTest(out string PPPoETestProfile)
        {
            // A fixed profile name, assigned first so the caller receives it on every path.
            PPPoETestProfile = "provider/professional";

            // kann über RAS verwendet werden um seine Defailt-Einwahlart zu ermitteln
            RasDeviceTypeMask InNetworkFlags = RasDeviceTypeMask.RASDT_PPPoE;
            RasDevInfo[] devlist = null;
            // Enumerates PPPoE-capable RAS devices, leaving out phone devices.
            RasError res_enedevc = RasHelper.RasEnumDevicesEx(InNetworkFlags, RasDeviceNameFilterOption.NoPhones, out devlist);
            RasDevInfo chosen_device = default(RasDevInfo);
            bool b_cidentified = false;


            if (res_enedevc == RasError.ERROR_SUCCESS && (devlist != null && devlist.Length > 0))
            {
                // Only the first device in the list is used.
                foreach (RasDevInfo device in devlist)
                {
                    chosen_device = device;
                    b_cidentified = true;
                    break;
                }
            }
            else
            {
                // zeige der resultate
                SingleEntry neu_ae = new SingleEntry(UserInterface.ConnTest_PPPoETestDialFailed);
                // A failed enumeration or an empty list adds the dial-failed line, and the method
                // returns false.
                vm.PPPoEZugangstest.Add(neu_ae);
            }

            if (b_cidentified == true)
            {
                // The entry is built from the chosen device's type and name. GenerateDslEntry then
                // creates the profile with fixed test credentials.
                RasEntry re = new RasEntry(chosen_device.szDeviceType, chosen_device.szDeviceName, null, string.Empty);

                // erzeuge Schnittstellenentry
                RasCredentials rc = new RasCredentials();
                rc.szUserName = "ConnTest";
                rc.szPassword = "ConnTestMesg";
                MVShared.DialerHelper.GenerateDslEntry(null, PPPoETestProfile, re, true, rc);

                if (res_enedevc != RasError.ERROR_SUCCESS)
                {
                    // fehlergenerierung der Ausgabe
                    SingleEntry neu_ae = new SingleEntry(UserInterface.ConnTest_PPPoETestIntitializationFailedWith + PPPoETestProfile + res_enedevc.ToString());
                    vm.PPPoEZugangstest.Add(neu_ae);
                }
            }
            // zeige der resultate
            return b_cidentified;
        }

        private bool CleanupPPPoeDialTest(string PPPoETestProfiletmp)
        {
            // Deletes the phonebook entry of that name when the name is set. The RAS result is not
            // checked, and the method always returns true.
            if (String.IsNullOrEmpty(PPPoETestProfiletmp) == false)
            {
                RasError dret = RasHelper.RasDeleteEntry(null, PPPoETestProfiletmp);
                PPPoETestProfiletmp = null;
            }
            return true;
        }

        HttpRequest.WebCBRet WebCBEventHandler(object sender, HttpRequest.WebCBEventArgs args)
        {
            // Returns Continue while the response has not been read yet; once data is there, it
            // stores the data and returns doAuthenticate.
            HttpRequest.WebCBRet MomRet = HttpRequest.WebCBRet.doAuthenticate;
            if (args.IsResponseNotRead == true)
            {
                MomRet = HttpRequest.WebCBRet.Continue;
            }
            else
            {
                // Joins all response lines with two spaces after each. A response of a and b on
                // two lines becomes "a  b  " in _SmtDslConfiguration.
                StringReader rea = new StringReader(args.RequestReadData.ToString());
                StringBuilder sa = new StringBuilder();
                //Begin output
                while (rea.Peek() > -1)
                {
                    string data = rea.ReadLine();
                    sa.Append(data);
                    sa.Append("  ");
                }
                _SmtDslConfiguration = sa.ToString();
                MomRet = HttpRequest.WebCBRet.doAuthenticate;
            }
            return MomRet;
        }

        private void ResultEventHandler(object sender, HttpRequest.ResultEventArgs args)
        {
            // Records the stored response text in the dial protocol, then signals the event so
            // that WaitForHttpRequestEvents returns early.
            bool bignore = _Dialworker.CreateProtocolElement("HTTP-Request", "[SMT DSL Configuration: " + _SmtDslConfiguration);
            bool o = m_mtxHttpRequestResult.Set();
        }

        private void WaitForHttpRequestEvents(int MaxwaitMs, BackgroundWorker worker)
        {
            const int Interval = 500;
            // The call with 60000 gives 120 waits of 500 ms, about 60 seconds in total. A value
            // below 500 gives zero iterations and no wait at all.
            int iterations = MaxwaitMs / Interval;
            while (iterations > 0)
            {
                bool FlagEvents;
                // Waits in 500 ms slices so that worker cancellation is noticed within half a
                // second. The loop ends on the signal, on cancellation, or when the slices run
                // out.
                FlagEvents = m_mtxHttpRequestResult.WaitOne(Interval, false);
                if (FlagEvents == true)
                    return;
                if (worker.CancellationPending == true)
                    return;
                iterations--;
            }
        }



        /// <summary>
        /// Threadfunktion zum Ausführen von Verbindungstests
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            // Diese Funktion muss BackGroundWorker-fähig sein
            BackgroundWorker worker = sender as BackgroundWorker;
            DlgProgressSettings dlgsettings = e.Argument as DlgProgressSettings;

            // Roh-IS2-Werte besorgen ******************************************************************
            worker.ReportProgress(20, UserInterface.ConnTest_ProgressGetNetworkAdapter);

            // Reset so that a cancelled or failed run leaves null arrays, which the CheckShow
            // methods treat as no adapters or routers.
            _adapter = null;
            _router = null;

            // hole alle Adapter
            ITAHMAppModelMain cast_APP_Model = Application.Current as ITAHMAppModelMain;

            // PPPoE Dial-Test gen. ist obsolet wenn APP_Model nicht besorgt werden kann.
            MCommon.MInfraISClientInfoMain i_MInfraISClientInfoMain = null;
            if (cast_APP_Model != null)
            {
                i_MInfraISClientInfoMain = cast_APP_Model.GetMInfraISClientInfoMain();
                if (i_MInfraISClientInfoMain != null)
                {
                    // Router device data is refreshed before the adapter list is read.
                    i_MInfraISClientInfoMain.ForceRtrDeviceInfoDataForAllActiveRouter();

                    _adapter = i_MInfraISClientInfoMain.GetAdapterList();

                    // Cancelling here returns before the dial, so _router stays null and the PPPoE
                    // flags keep their reset values.
                    if (worker.CancellationPending == true)
                        return;
                }
            }
            // Ende Roh-IS2-Werte besorgen *************************************************************
            // starte den PPPoE-ZUGANGSCHECK (dieser kann je nach Wartezeit bis zu 20 Sekunden dauern)(Timeout + Threadaktualisiering)
            worker.ReportProgress(40, UserInterface.ConnTest_ProgressTR64PhoneConnectTest);
            // The dial receives the worker. The HTTP request and the hangup only happen when the
            // dial reports no error.
            DialResult res_dial = _Dialworker.Dial(worker);
            if (!res_dial.HasDialError)
            {
                // Zudem ein HTTP-Request auf die Konfigurations-Seite des Dienstes
                m_mtxHttpRequestResult = new AutoResetEvent(false);
                m_mtxHttpRequestResult.Reset(); // reset event
                // This text stays in the protocol if no response data arrives before the result
                // callback.
                _SmtDslConfiguration = "[no data available]";

                HttpRequest httpreq = new HttpRequest();
                if (httpreq != null)
                {
                    string MyUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; PPPoE-Check I/O-Bridge Software (C) Welvetro Entwicklungsges. mbH 2006 [001.02.29.xx]";
                    httpreq.UserAgent = MyUserAgent;
                    Uri argTrgtUri = new Uri("https://service.example/webapp/smtconfig");
                    httpreq.UseSystemDefaultProxy = true;

                    // Waits only if the request started: up to 60 seconds, or until the result
                    // callback or a cancellation.
                    if (httpreq.Start(this.WebCBEventHandler, this.ResultEventHandler, EnumHttpRequest.HttpVerb_GET, argTrgtUri, null) == true)
                    {
                        WaitForHttpRequestEvents(60000, worker);
                    }

                    if (httpreq != null)
                    {
                        // The request is stopped after the wait in every case, a timeout included.
                        httpreq.Stop();
                        httpreq = null;
                    }
                }
                //Ende des HTTP-Request

                DialResult hangup_res = _Dialworker.Hangup();
            }

            // A dial error marks the PPPoE test as failed and keeps the dial worker's description
            // and hint.
            if (res_dial.HasDialError)
            {
                _PPPoETestNotSuccessful = true;
                _PPPoETestErrorDescription = _Dialworker._TextDesc;
                _PPPoETestErrorHint = _Dialworker._TextHint;
            }


            i_MInfraISClientInfoMain = null;
            if (cast_APP_Model != null)
            {
                // Routers are read after the dial, through a fresh lookup of the info object.
                i_MInfraISClientInfoMain = cast_APP_Model.GetMInfraISClientInfoMain();
                if (i_MInfraISClientInfoMain != null)
                {
                    // hole alle Router
                    _router = i_MInfraISClientInfoMain.GetTR64RouterObjects();
                }
            }
        }

        private void CleanupTempData()
        {
            if (String.IsNullOrEmpty(PPPoETestProfile) == false)
            {
                RasError dret = RasHelper.RasDeleteEntry(null, PPPoETestProfile);
            }
        }

        #endregion

        #region Commands


        /// <summary>
        /// Aufruf beim Betätigen des "Test durchführen"-Buttons (CMDConnectionTest)
        /// </summary>
        internal void OnCMDConnectionTest()
        {
            // Nothing happens while the page has no app model.
            if (_lorravexAppModelMain != null)
            {

                // trotz "expliziten Löschen" des Feldes muss sicher gestellt werden, dass der Default-Status des Feldes dem originären entspricht
                vm.ConnectionTest.Clear();
                // All four result lists are emptied, so the display pass starts from nothing.
                vm.NWCards.Clear();
                vm.PPPoEZugangstest.Clear();

                vm.TR64RouterObservableCollection.Clear();

                // wird jede Ausführung diese Threads resetet
                _AdapterTestNotSuccessful = false;
                // The result flags shared by the CheckShow methods are reset here.
                // _TR64RouterDetected and _TR64ProvisioningCodeAccessCode are rewritten later by
                // CheckShowTR064Router itself.
                _OneAdapterDisabled = false;
                _OneAdapterDHCPDisabled = false;
                _LinkTestNotSuccessful = false;
                _PPPoETestNotSuccessful = false;
                _PPPoETestErrorHint = null;
                _PPPoETestErrorDescription = null;
                _adapterGatewayExists = false;
                strDefaultIPGateway = "";

                // UI der Ausgabepunkte refresh

                vm.SetHeader1(ConnectionTestHeader1.Testing1b);
                vm.SetHeader2(ConnectionTestHeader2.NoResults10);
                vm.Hint.Value = null;

                // Every section and hint block is collapsed; the CheckShow methods and the view
                // model's adapter error calls make them visible again.
                vm.BtnConnectionsVisibility.Value = Visibility.Collapsed;

                vm.PPPoETestVisibility.Value = Visibility.Collapsed;
                vm.NWCardsVisibility.Value = Visibility.Collapsed;
                vm.TR64RouterVisibility.Value = Visibility.Collapsed;

                vm.ConnectionTestVisibility.Value = Visibility.Collapsed;
                vm.UserInfoDetailTextVisibility.Value = Visibility.Collapsed;
                
                vm.BtnPrintVisibility.Value = Visibility.Collapsed;
                vm.BtnSaveVisibility.Value = Visibility.Collapsed;

                // Header2 stays visible while all router and adapter hint blocks start collapsed.
                vm.Header2Visibility.Value = Visibility.Visible;
                vm.Hint2Visibility.Value = Visibility.Collapsed;

                vm.NotConfiguredAAKVisibility.Value = Visibility.Collapsed;
                vm.NotConfiguredWebUIVisibility.Value = Visibility.Collapsed;
                vm.WrongConfiguredAAKVisibility.Value = Visibility.Collapsed;
                vm.WrongConfiguredWebUIVisibility.Value = Visibility.Collapsed;
                vm.UnknownRouterWebUIVisibility.Value = Visibility.Collapsed;

                vm.TxtBlockLANVisibility.Value = Visibility.Collapsed;
                vm.TxtBlockLANNoCableVisibility.Value = Visibility.Collapsed;
                vm.ErrorBlockLANDisabledVisibility.Value = Visibility.Collapsed;
                vm.ErrorBlockLANNoDHCPVisibility.Value = Visibility.Collapsed;

                vm.TxtBlockWLANVisibility.Value = Visibility.Collapsed;
                vm.TxtBlockWLANNoConnectionVisibility.Value = Visibility.Collapsed;
                vm.ErrorBlockWLANDisabledVisibility.Value = Visibility.Collapsed;
                vm.ErrorBlockWLANNoDHCPVisibility.Value = Visibility.Collapsed;

                vm.BtnCheckRouterWebUIStartBrowserVisibility.Value = Visibility.Collapsed;

                // A null section state shows no traffic-light result, and SectionToText omits the
                // good or bad text for it.
                vm.StateNWCards.Value = null;
                vm.StateConnectionTest.Value = null;
                vm.StatePPPoETest.Value = null;
                vm.StateTR64MviewType.Value = null;

                // Three cases: already online shows the online headers without testing; an unknown
                // state (null) shows not-yet-tested; only an explicit offline state runs the full
                // test.
                if (_lorravexAppModelMain.IsINetAvailable() == true)
                {
                    vm.SetHeader1(ConnectionTestHeader1.AlreadyOnline1e);
                    vm.SetHeader2(ConnectionTestHeader2.NoErrorOnline1);
                }
                else if (_lorravexAppModelMain.IsINetAvailable() == null)
                {
                    vm.SetHeader1(ConnectionTestHeader1.NotYetTested1a);
                    vm.SetHeader2(ConnectionTestHeader2.NoResults10);
                }
                else
                {
                    DoConnTestRefreshInformation();
                }
            } // end if _lorravexAppModelMain != null

            return;
        }




        /// <summary>
        /// Verbindungsdetails drucken (CMDPrintInformation)
        /// </summary>
        internal void OnCMDPrintInformation()
        {
            /// Fülle die Box mit Inhalten für Print
            string formText = InformationToText();
            // Prints the same text that the export writes, using localized job and page names.
            PrinterHelper.PrintText(UserInterface.ConnTest_PrintJobName, formText, UserInterface.ConnTest_PrintPageName);
        }


        /// <summary>
        /// Verbindungsdetails speichern (CMDExportInformation)
        /// </summary>
        internal void OnCMDExportInformation()
        {
            string filename = "ConnectionTest.txt";
            // The dialog may change filename through ref; a false result means the user cancelled.
            if (SaveFileDialog.Show(UserInterface.ConnTest_SaveFileTitle, null, ref filename, UserInterface.ConnTest_SaveFileFilter) == false)
            {
                // Benutzerabbruch
                return;
            }

            /// Fülle die Box mit Inhalten für Save
            string formText = InformationToText();
            // Writes the text to the chosen file. Any result other than ERROR_SUCCESS is shown in
            // an error box that names the code.
            var stret = FileHelper.StringToFile(filename, formText, false);
            if (stret != SystemErrorCodes.ERROR_SUCCESS)
            {
                string cantopen_mesg = String.Format(MVShared.Resources.Messages.Message_FileOpenError, (object)stret);
                System.Windows.MessageBoxResult dlret = DlgManagerNS.MessageBox.Show(SafeOwner(), UserInterface.ErrorMsgBoxTitle, cantopen_mesg, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
        }

        /// <summary>
        /// aktiviere den blockierten Adapter (Start Adapterdialog)
        /// </summary>
        internal void OnCMDEnableAdapter()
        {
            // BUG 11755: Öffnen des Adapter-Dialoges
            bool scp_ret = SystemControlPanel.OpenNetworkConnectionsDlg();
        }

        /// <summary>
        /// aktiviere DHCP für einen Adapter (Start Adapterdialog)
        /// </summary>
        internal void OnCMDEnableDHCP()
        {
            // BUG 12270: Öffnen des Adapter-Dialoges
            bool scp_ret = SystemControlPanel.OpenNetworkConnectionsDlg();
        }

        /// <summary>
        /// starte Router WebUI mit AAK
        /// </summary>
        internal void OnCMDStartAAKRouter()
        {           
            // Acts only when the last run's CheckShowTR064Router found a router in the redirect
            // state; that router's local IP address is passed on.
            if (_TR64RouterInAAKMode != null)
            {
                bool b_aak_routine_started = BELVOLIA.Shared.AAKBrowserCall.AAKActiveCheckRedirectStartBrowser(_TR64RouterInAAKMode.LocalIPAddr);
            }
        }

        /// <summary>
        /// starte Router WebUI (StartDefaultBrowser)
        /// </summary>
        internal void OnCMDStartRouterWebUI()
        {
            string strWebUiURL = "";
            // When a gateway was seen, the address from GetActiveDefaultGatewayInfo is used; if
            // that lookup failed the address is empty and no browser starts. Without a gateway,
            // the localized text is used as the URL instead.
            if (_adapterGatewayExists)
            {
                strWebUiURL = strDefaultIPGateway;
            }
            else
            {
                strWebUiURL = String.Format(UserInterface.ConnTest_StartBrowserEnterURLForWebui);
            }
            if (!strWebUiURL.Equals(""))
            {
                bool b_weroot = Browser.StartDefaultBrowser(strWebUiURL, true);
            }            
        }

        #endregion

        #region Help-Routinen


        /// <summary>
        /// Konvertiert die angezeigten Informationen in eine Textdatei
        /// </summary>
        /// <returns></returns>
        private string InformationToText()
        {
            // Rebuilds the text from the current view-model state in screen order: title and
            // hints, every visible hint block, then the visible status sections.
            StringBuilder sb = new StringBuilder();

            // Header und Text1
            if (vm.PageTitle.Value != null)
            {
                sb.Append(vm.PageTitle.Value);
                sb.AppendLine();
            }

            if (vm.Header2.Value != null)
            {
                sb.Append(vm.Header2.Value);
                sb.AppendLine();
            }
            if (vm.Hint.Value != null)
            {
                sb.Append(vm.Hint.Value);
                sb.AppendLine();
            }
            // A non-null Hint2 always adds a line break, even when its text is empty.
            if (vm.Hint2.Value != null)
            {
                // nicht immer wird ein hint2 zurück gegeben
                if (vm.Hint2.Value.Equals("")==false)
                {
                    sb.Append(vm.Hint2.Value);
                }
                sb.AppendLine();
            }

            sb.AppendLine();

            // Block 1
            if (vm.BtnConnectionsVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTConnectionsVisibility.Value);
                sb.AppendLine();
                sb.Append(vm.TXTConnectionsVisibilityBtn.Value);
                sb.AppendLine();
            }

            // Each visible LAN or WLAN block adds its caption, and the error blocks also add their
            // button text.
            if (vm.TxtBlockLANVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTLANCaption.Value);
                sb.AppendLine();
            }
            if (vm.TxtBlockLANNoCableVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTLANCaptionNoConnection.Value);
                sb.AppendLine();
            }
            if (vm.ErrorBlockLANDisabledVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTLANCaptionAdapterDisabled.Value);
                sb.AppendLine();
                sb.Append(vm.TXTLANCaptionAdapterDisabledBtn.Value);
                sb.AppendLine();
            }
            if (vm.ErrorBlockLANNoDHCPVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTLANCaptionAdapterDHCPDisabled.Value);
                sb.AppendLine();
                sb.Append(vm.TXTLANCaptionAdapterDHCPDisabledBtn.Value);
                sb.AppendLine();
            }

            if (vm.TxtBlockWLANVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWLANCaption.Value);
                sb.AppendLine();
            }
            if (vm.TxtBlockWLANNoConnectionVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWLANCaptionNoConnection.Value);
                sb.AppendLine();
            }
            if (vm.ErrorBlockWLANDisabledVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWLANCaptionAdapterDisabled.Value);
                sb.AppendLine();
                sb.Append(vm.TXTWLANCaptionAdapterDisabledBtn.Value);
                sb.AppendLine();
            }
            if (vm.ErrorBlockWLANNoDHCPVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWLANCaptionAdapterDHCPDisabled.Value);
                sb.AppendLine();
                sb.Append(vm.TXTWLANCaptionAdapterDHCPDisabledBtn.Value);
                sb.AppendLine();
            }

            // The router hint blocks reuse the same start-browser or redirect button text, so it
            // can appear more than once.
            if (vm.UnknownRouterWebUIVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTUnknownRouterWebUIVisibility.Value);
                sb.AppendLine();
                sb.Append(vm.TXTRouterWebUIStartBrowserBtn.Value);
                sb.AppendLine();
            }

            if (vm.WrongConfiguredWebUIVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWrongConfiguredWebUIVisibilityWebUI.Value);
                sb.AppendLine();
                sb.Append(vm.TXTRouterWebUIStartBrowserBtn.Value);
                sb.AppendLine();
            }

            if (vm.WrongConfiguredAAKVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTWrongConfiguredAAKVisibility.Value);
                sb.AppendLine();
                sb.Append(vm.TXTRouterAAKStartBtn.Value);
                sb.AppendLine();
            }

            if (vm.NotConfiguredAAKVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTNotConfiguredAAKVisibility.Value);
                sb.AppendLine();
                sb.Append(vm.TXTRouterAAKStartBtn.Value);
                sb.AppendLine();
            }

            if (vm.NotConfiguredWebUIVisibility.Value == Visibility.Visible)
            {
                sb.Append(vm.TXTNotConfiguredWebUIVisibility.Value);
                sb.AppendLine();
                sb.Append(vm.TXTRouterWebUIStartBrowserBtn.Value);
                sb.AppendLine();
            }
            
            // Block 2
            sb.AppendLine();

            // This heading is written even when no status section is visible.
            sb.Append("[PPPoE-Test ausführen]" + System.Environment.NewLine);

            // Statusblock 1 - Netzwerkkarten
            if (vm.NWCardsVisibility.Value == Visibility.Visible)
            {
                // Each section is written only when it is visible on screen, in the order network
                // cards, connection test, PPPoE, router.
                sb.Append(SectionToText(UserInterface.ConnTest_InformationFromLocalPC, vm.NWCards, vm.StateNWCards));
            }

            // Statusblock 2
            if (vm.ConnectionTestVisibility.Value == Visibility.Visible)
            {
                sb.Append(SectionToText(UserInterface.ConnTest_ConnectionTestOrProviderTest, vm.ConnectionTest, vm.StateConnectionTest));
            }

            // The PPPoE section is built inline. For its entries only Description is written,
            // indented, while SectionToText also writes Data.
            if (vm.PPPoETestVisibility.Value == Visibility.Visible)
            {
                sb.Append(UserInterface.ConnTest_PPPoEAccessText);
                if (vm.StatePPPoETest.Value!=null)
                {
                    sb.AppendFormat(UserInterface.ConnTest_MacroForSectionDescription, (object)((bool)vm.StatePPPoETest.Value ? UserInterface.ConnTest_SectionStateIsGoodText : UserInterface.ConnTest_SectionStateIsBadText));
                }
                sb.AppendLine();

                if (vm.PPPoEZugangstest != null)
                {
                    foreach (SingleEntry p in vm.PPPoEZugangstest)
                    {
                        if (p.TrafficLightState!=null)
                        {
                            sb.AppendFormat(UserInterface.ConnTest_MacroForQuestionMarkWithColon, (object)(((bool)p.TrafficLightState) ? UserInterface.ConnTest_SectionStateIsGoodText : UserInterface.ConnTest_SectionStateIsBadText));
                        }

                        if (p.Description != null)
                        {
                            sb.Append(UserInterface.ConnTest_Space);
                            sb.Append(p.Description.Replace(Environment.NewLine, Environment.NewLine + UserInterface.ConnTest_Space));
                            sb.AppendLine();
                        }
                    }
                }

                sb.AppendLine();
            }
            
            // Statusblock 3
            if (vm.TR64RouterVisibility.Value == Visibility.Visible)
            {
                sb.Append(SectionToText(UserInterface.ConnTest_DeviceTestDslRouterWithTR064, vm.TR64RouterObservableCollection, vm.StateTR64MviewType));
            }

            return sb.ToString();
        }


        string SectionToText(String sectionName, ObservableCollection<SingleEntry> section, MVShared.MView.DatabindingHelper.MViewType<Nullable<bool>> sectionState)
        {
            StringBuilder sb = new StringBuilder();

            // Sektion wird immer ausgegeben
            sb.Append(sectionName);
            // Good or bad text is added only when a state is known; a null state leaves just the
            // section name.
            if (sectionState != null && sectionState.Value != null)
            {
                sb.AppendFormat(UserInterface.ConnTest_MacroForSectionDescription, (object)((bool)sectionState.Value ? UserInterface.ConnTest_SectionStateIsGoodText : UserInterface.ConnTest_SectionStateIsBadText));
            }
            sb.AppendLine();

            if (section != null) // allgemein eine Sectionsausgabe nur für den Fall vorhandener Ziele
            {
                foreach (SingleEntry p in section)
                {
                    // The per-entry status prefix appears only for entries with a traffic light,
                    // so plain text lines come out without one.
                    if (p.TrafficLightState != null) // list des Elementes
                    {
                        sb.AppendFormat(UserInterface.ConnTest_MacroForQuestionMarkWithColon, (object)(((bool)p.TrafficLightState) ? UserInterface.ConnTest_SectionStateIsGoodText : UserInterface.ConnTest_SectionStateIsBadText));
                    }

                    if (p.Description != null)
                    {
                        sb.Append(p.Description);
                        sb.AppendLine();
                    }

                    if (p.Data != null) // Listelemente-Ausgabe
                    {
                        sb.Append(UserInterface.ConnTest_Space);
                        // Every line break inside Data repeats the indent, so multi-line details
                        // stay indented. Example: Data "Name: A" newline "Typ: LAN" newline
                        // becomes indent, name line, indent, type line, then a line holding only
                        // the indent.
                        sb.Append(p.Data.Replace(Environment.NewLine, Environment.NewLine + UserInterface.ConnTest_Space));
                        sb.AppendLine();
                    }
                }
            }
            // A blank line closes every section, even an empty one.
            sb.AppendLine();

            return sb.ToString();
        }

        #endregion
    }
}
