/*
 * Gathers diagnostic data about the computer, its network adapters, routers, RAS devices, internet
 * access details, error history, default browser and mail client, and shows it as entries in the
 * view model's observable collections. RefreshInformation runs DlgProgressWorkerThread under a
 * cancellable progress dialog. The worker only stores its results in private fields. Once
 * RunWorkerThread returns, RefreshInformation clears every collection and, unless the dialog was
 * cancelled, the Show methods rebuild the collections from those fields. InformationToText turns
 * the collections into plain text for the export and print commands. OnSetActive starts a new
 * refresh each time the page becomes active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using MVShared.MView.BaseClasses;
using System.Net;
using LORRAVEX.Model;
using MVShared.MView.Helper;
using DlgMisc;
using BELVOLIA;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using System.Collections.ObjectModel;
using MVShared.View.ValueConverter;

using System.Management;

using DlgManagerNS;


using Welvetro.MInfraIS2.Info;
using MVShared.MView.DatabindingHelper;
using Welvetro.MSystemHlp.WMI;
using MVShared.Model;
using System.Threading;
using System.ComponentModel;

using Welvetro.MSystemHlp.Ras;


using System.Security.Principal;

using WizAccessErrorNS.Shared.View.Helper;

using MCommon;


using OS = Welvetro.MSystemHlp.OS;

namespace BELVOLIA.Pages.PageSystemDiag
{
    /// <summary>
    /// Page logic for the system diagnosis page. Its fields are the hand-off between the background
    /// worker, which writes them, and the Show methods, which read them.
    /// </summary>
    class VMLPageSystemDiag : VMLPageBase
    {
        /// <summary>
        /// Fetched through GetVM on every access. All Show methods and InformationToText read and
        /// write the collections of this view model.
        /// </summary>
        public VMPageSystemDiag vm { get { return GetVM<VMPageSystemDiag>(); } }

        /// <summary>
        /// Sort order for the internet access keys used by SortedKeyValuePair. Keys not in this
        /// array are placed after all listed keys. These are also the four keys that
        /// registerTranslationPairs registers.
        /// </summary>
        private string[] keyOrder = {"computername","osname", "username","internetExplorerVersion"};
        /// <summary>
        /// Results of the worker-thread queries. They stay in fields so the Show methods can read
        /// them after the progress dialog returns, and a later refresh overwrites them.
        /// </summary>
        private string[] _cpus;
        private string _ram;
        private Welvetro.MSystemHlp.WMI.DiskDriveInfo[] _disks;
        private bool _isAdmin;
        private string _os;
        private int _osServicePack;

        /// <summary>
        /// Pairs an adapter object from the client info with the TCP/IP properties queried by its
        /// WMI GUID. Because it is a struct, the worker fills each array element in place through
        /// _adapter[i].
        /// </summary>
        private struct AdapterInfo
        {
            public Welvetro.MInfraIS2.Info.CMIOB_Adapter cmiob_adapter;
            public Welvetro.MSystemHlp.OS.DeviceTcpIpPropHelper.TcpIpProperties adapterTcpProp;
        }

        /// <summary>
        /// Stays null when no client info object or no adapter list was available in the last run.
        /// ShowNetworkInformation then shows its "no network binding" entry.
        /// </summary>
        private AdapterInfo[] _adapter;
        private Welvetro.MInfraIS2.Info.CMIOB_TR64Router[] _router;
        private Welvetro.MSystemHlp.Ras.RasDevInfo[] _rasdevsISDNModemPPPoE;
        /// <summary>
        /// Default browser name, browser executable path and mail client name.
        /// ShowBrowserInformation and ShowMailInformation add an entry only for a value that is not
        /// empty.
        /// </summary>
        private string _defaultBrowserName;
        private string _defaultBrowserPath;
        private string _defaultEmailClient;

        /// <summary>
        /// Key/value pairs from the SOAP access helper. The worker assigns them only when internet
        /// access is reported and the login status is SUCCESS.
        /// </summary>
        private List<KeyValuePair<string, string>> _internetAccessInformation;

        /// <summary>
        /// Error entries loaded from the persistent error log and shown by ShowErrorHistory in list
        /// order.
        /// </summary>
        private LinkedList<ErrorInformation<WizAccessErrorNS.Shared.View.Helper.ErrorCode>> _errorHistory;

        /// <summary>
        /// Asks for a target file, builds the full report text and writes it to that file. The
        /// helper returns a system error code instead of throwing, so a failure is reported to the
        /// user in a message box that includes the code.
        /// </summary>
        internal void OnCMDExportInformation()
        {
            string strFile = string.Empty;
            // A false return from the dialog means the user cancelled, so nothing is built or
            // written.
            if (!MWindowsFormsHlp.SaveFileDialog.Show("Exportieren als ...", null, ref strFile, "Textdokumente (*.txt)|*.txt|Alle Dateien (*.*)|*.*"))
            {
                // = Cancel
                return;
            }

            string strInfoText = InformationToText();

            // The result is compared with ERROR_SUCCESS, and any other code goes into the error
            // text.
            OS.SystemErrorCodes result = FileHelper.StringToFile(strFile, strInfoText, false);
            if (OS.SystemErrorCodes.ERROR_SUCCESS != result)
            {
                // = Fehler
                string errorText = String.Format("Die Datei konnte nicht gespeichert werden (Fehler: {0}).", result);
                DlgManagerNS.MessageBox.Show(SafeOwner(), Challenges.GetLIZW(), errorText, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Built once, when the type is initialized, by registerTranslationPairs. It maps a raw key
        /// to its display label and a value converter. TranslateStringsForInternetInformation reads
        /// it with the indexer, which throws for unknown keys.
        /// </summary>
        private static Dictionary<string, TranslateIIPairs> translationPairs = registerTranslationPairs();

        /// <summary>
        /// Sends the same text that the export command writes to the printer helper.
        /// </summary>
        internal void OnCMDPrintInformation()
        {
            string strInfoText = InformationToText();
            bool bSuccess = PrinterHelper.PrintText(Challenges.GetLIZW(), strInfoText, Challenges.GetLIZW());
        }

        /// <summary>
        /// Concatenates the sections in a fixed order, each formatted by SectionToText.
        /// SecurityInformation and TestInformation are not part of this text.
        /// </summary>
        private string InformationToText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Hinweise zum Netzcheck");
            sb.AppendLine();
            sb.AppendLine();
            sb.Append(SectionToText("Allgemeine Informationen", vm.SystemInformation));
            sb.Append(SectionToText("Netzwerkinformationen", vm.NetworkInformation));
            sb.Append(SectionToText("Routerinformationen", vm.RouterInformation));
            sb.Append(SectionToText("RAS-Informationen", vm.RASInformation));
            sb.Append(SectionToText("Internetanbindung", vm.InternetAccessInformation));
            sb.Append(SectionToText("Fehlerhistorie", vm.ErrorHistory));
            sb.Append(SectionToText("Emailclient", vm.MailInformation));
            sb.Append(SectionToText("Browsereinstellung", vm.BrowserInformation));
            return sb.ToString();
        }

        /// <summary>
        /// Formats one section: the name on its own line, then each entry, then a blank line. An
        /// entry with Description "CPU" and Data "A" + NewLine + "B" gives "CPU", "  - A" and "  -
        /// B" on three lines. A null collection produces only the header and the blank line.
        /// </summary>
        private string SectionToText(string sectionName, ObservableCollection<SingleEntry> section, MViewType<bool?> sectionState = null)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(sectionName);
            // The header status is written only when a state object is passed and its nullable
            // value is set. True prints OK and false prints NOK.
            if ((sectionState != null) &&
                (sectionState.Value != null))
            {
                sb.AppendFormat("\tStatus: {0}",
                    sectionState.Value.Value ? "OK" : "NOK"
                    );
            }
            sb.AppendLine();
            if (section != null)
            {
                foreach (SingleEntry entry in section)
                {
                    // A null TrafficLightState means no status. Otherwise the tab and "Status:
                    // OK/NOK" text is appended with no line break, so it ends up directly in front
                    // of the description on the same line.
                    if (entry.TrafficLightState != null)
                    {
                        sb.AppendFormat("\tStatus: {0}",
                            entry.TrafficLightState.Value ? ("OK") : ("NOK")
                            );
                    }
                    if (entry.Description != null)
                    {
                        sb.Append(entry.Description);
                        sb.AppendLine();
                    }
                    if (entry.Data != null)
                    {
                        sb.Append("  - ");
                        // Data may span several lines. Every embedded newline is followed by the
                        // same "  - " prefix, so each line of the data is shown as its own bullet.
                        sb.Append(entry.Data.Replace(Environment.NewLine, Environment.NewLine + "  - "));
                        sb.AppendLine();
                    }
                }
            }
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// PageCalledOnInitPage
        /// </summary>
        public override void OnInitPage()
        {
            // Runs the base page initialization before forwarding the event to
            // PageCalledOnInitPage.
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// PageCalledOnSetActive
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            // The refresh, and with it the progress dialog and all queries, runs each time the
            // page is activated. It happens before the activation result is computed.
            RefreshInformation();
            return PageCalledOnSetActive(this);
        }

        /// <summary>
        /// PageCalledOnShowPage
        /// </summary>
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        /// <summary>
        /// PageCalledOnKillActive
        /// </summary>
        /// <returns></returns>
        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        /// <summary>
        /// PageCalledOnHidePage
        /// </summary>
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        /// <summary>
        /// PageCalledOnCleanupPage
        /// </summary>
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// PageCalledOnQueryIsModified
        /// </summary>
        /// <returns></returns>
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// PageCalledOnQueryCancel
        /// </summary>
        /// <returns></returns>
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// PageCalledOnCancel
        /// </summary>
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        /// <summary>
        /// Rebuilds the general section from the worker's results. CPUs become one entry with one
        /// processor per line. RAM, the disks and the OS name are added only when present. The
        /// admin and service-pack entries are always added, so the section is never empty.
        /// </summary>
        private void ShowAllgmeineInformationen(string[] cpus, string ram, Welvetro.MSystemHlp.WMI.DiskDriveInfo[] disks, bool isAdmin, string os, int osServicePack)
        {
            vm.SystemInformation.Clear();

            if ((cpus != null) &&
                (cpus.Length > 0))
            {
                SingleEntry se = new SingleEntry("CPU");
                bool first = true;
                foreach (string cpu in cpus)
                {
                    // Joins the processors with newlines. For the array {"X","Y"}, Data ends up as
                    // "X" + NewLine + "Y", which SectionToText prints as two bullets.
                    if (first) { se.Data = cpu; first = false; }
                    else se.Data = se.Data + Environment.NewLine + cpu;

                }
                vm.SystemInformation.Add(se);
            }

            if (!string.IsNullOrEmpty(ram))
            {
                SingleEntry se = new SingleEntry("RAM");
                se.Data = ram;
                vm.SystemInformation.Add(se);
            }

            if ((disks != null) &&
                (disks.Length > 0))
            {
                SingleEntry se = new SingleEntry("Festplatten");
                bool first = true;
                StringBuilder sb = new StringBuilder();

                // Each disk gives its caption line followed by one line per logical drive, in the
                // form "<id> - Gesamt: <size> frei: <free>". The first flag and the first2 flag
                // stop a line break from being added before the first disk and before the first
                // drive of each disk.
                foreach (DiskDriveInfo disk in disks)
                {
                    if (first) first = false;
                    else sb.AppendLine();
                    sb.Append(disk._strCaption);
                    sb.AppendLine();
                    bool first2 = true;

                    foreach (LogicalDiskInfo logical in disk._logicalInfoList)
                    {
                        if (first2) first2 = false;
                        else sb.AppendLine();
                        sb.Append(logical._sDeviceID);
                        sb.Append(" - Gesamt: ");
                        sb.Append(logical._sSize);
                        sb.Append(" frei: ");
                        sb.Append(logical._sFreeSpace);
                    }
                }

                se.Data = sb.ToString();

                vm.SystemInformation.Add(se);
            }

            SingleEntry seAdmin = new SingleEntry("Admin");

            // The yes/no texts come from the Challenges text provider, as they do elsewhere on
            // this page.
            seAdmin.Data = (isAdmin) ? (Challenges.YES()) : (Challenges.NO());

            vm.SystemInformation.Add(seAdmin);

            if (!string.IsNullOrEmpty(os))
            {
                SingleEntry se = new SingleEntry("OS");
                se.Data = os;
                vm.SystemInformation.Add(se);
            }

            SingleEntry seSP = new SingleEntry("OS-ServicePack");
            // The major service-pack number is printed as a plain integer, so 0 is also shown.
            seSP.Data = osServicePack.ToString();
            vm.SystemInformation.Add(seSP);
        }

        /// <summary>
        /// Fills the network section from adapters, then the router section in two passes: TR-064
        /// routers, then devices found at the gateway addresses of connected adapters. Entries are
        /// only added, never cleared, so the method relies on RefreshInformation clearing both
        /// collections first.
        /// </summary>
        private void ShowNetworkInformation(AdapterInfo[] adapter, CMIOB_TR64Router[] router)
        {
            SingleEntry singleEntry = null;
            bool anyDataValid = false;
            //Netzwerkinformationen
            if ((adapter != null) &&
                (adapter.Length > 0))
            {
                // The interface number counts only adapters that are actually shown. If adapter A
                // is not signaled and B is connected, B becomes "Schnittstelle 1".
                int i = 1;
                foreach (AdapterInfo aI in adapter)
                {
                    Welvetro.MInfraIS2.Info.CMIOB_Adapter adptr = aI.cmiob_adapter;
                    // Adapters that are not signaled, or that are in a state outside the six
                    // listed, are skipped without using up a number.
                    if (adptr.isSignaled)
                    {
                        if ((adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Connecting) ||
                            (adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Connected) ||
                            (adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Connected_But_Limited) ||
                            (adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Disconnected) ||
                            (adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Up) ||
                            (adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Disconnecting)
                            )
                        {
                            String header = string.Format("Schnittstelle {0}", i);
                            singleEntry = new SingleEntry(header);

                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("{0} (Netzwerkkarte / Schnittstelle {1})", adptr.Name, i);
                            sb.AppendLine();
                            sb.AppendFormat("{0} (Netzwerkverbindung {1})", adptr.NetConnectionID, i);
                            sb.AppendLine();
                            sb.AppendFormat("MAC-Adresse: {0} (Schnittstelle {1})", adptr.MACAddress, i);
                            sb.AppendLine();
                            sb.AppendFormat("Eigene IP-Adresse(n) (Schnittstelle {0})", i);
                            // Each address is appended after ", ", so the line reads like "label,
                            // a, b". An empty or null list leaves just the label.
                            if (adptr.IPAddressv4 != null &&
                                (adptr.IPAddressv4.Length > 0))
                            {
                                foreach (String ip in adptr.IPAddressv4)
                                {
                                    sb.Append(", ");
                                    sb.Append(ip);
                                }
                            }
                            sb.AppendLine();
                            sb.AppendFormat("Subnetz (IPv4) (Schnittstelle {0})", i);
                            if (adptr.IPSubnetv4 != null &&
                                (adptr.IPSubnetv4.Length > 0))
                            {
                                foreach (String ip in adptr.IPSubnetv4)
                                {
                                    sb.Append(", ");
                                    sb.Append(ip);
                                }
                            }
                            sb.AppendLine();
                            sb.AppendFormat("Gateway-Adresse(n) (IPv4) (Schnittstelle {0})", i);
                            if (adptr.DefaultIPGatewayIPv4 != null &&
                                (adptr.DefaultIPGatewayIPv4.Length > 0))
                            {
                                foreach (String ip in adptr.DefaultIPGatewayIPv4)
                                {
                                    sb.Append(", ");
                                    sb.Append(ip);
                                }
                            }
                            sb.AppendLine();
                            sb.AppendFormat("DNS-Serveradresse(n) (IPv4) (Schnittstelle {0})", i);
                            if (adptr.DNSServerIPv4 != null &&
                                (adptr.DNSServerIPv4.Length > 0))
                            {
                                foreach (String ip in adptr.DNSServerIPv4)
                                {
                                    sb.Append(", ");
                                    sb.Append(ip);
                                }
                            }
                            sb.AppendLine();

                            // The state sets the traffic light. Disconnected and Disconnecting
                            // give false (NOK), Up and Connected give true (OK), and Connecting
                            // and Connected_But_Limited give null, so no status is printed. Each
                            // case also sets a help scroll id as the tooltip.
                            var adapterState = adptr.AdapterState;
                            string statusStr = ConverterNetworkAdapterStatus2String.NetworkAdapterStatus2String(adapterState);
                            switch (adapterState)
                            {
                                case AdapterStateValues.ADAPTERSTATE_Disconnected:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_DISCONNECTED);
                                        singleEntry.TrafficLightState = false;
                                    }
                                    break;
                                case AdapterStateValues.ADAPTERSTATE_Disconnecting:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_DISCONNECTED);
                                        singleEntry.TrafficLightState = false;
                                    }
                                    break;
                                case AdapterStateValues.ADAPTERSTATE_Up:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_UP);
                                        singleEntry.TrafficLightState = true;
                                    }
                                    break;

                                case AdapterStateValues.ADAPTERSTATE_Connected:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_CONNECTED);
                                        singleEntry.TrafficLightState = true;
                                    }
                                    break;
                                case AdapterStateValues.ADAPTERSTATE_Connecting:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_CONNECTING);
                                        singleEntry.TrafficLightState = null;
                                    }
                                    break;
                                case AdapterStateValues.ADAPTERSTATE_Connected_But_Limited:
                                    {
                                        singleEntry.TrafficLightVisibility = System.Windows.Visibility.Visible;
                                        singleEntry.Tooltiptext = AccessHelper.GetAccessHelpScrollId(AccessHelper.EnumAccessHelpId.NW_IF_CONNECTED_NO_CONNECTIVITY);
                                        singleEntry.TrafficLightState = null;
                                    }
                                    break;
                                // The default branch leaves the light unset. With the state filter
                                // above, each of the six allowed states has its own case.
                                default:
                                    {
                                    }
                                    break;
                            }

                            sb.AppendFormat("Status: {0} (Schnittstelle {1})", statusStr, i);
                            sb.AppendLine();
                            sb.AppendFormat("Art der Netzwerkkarte (Schnittstelle {0})", i);
                            if (adptr.IsWlan())
                            {
                                sb.Append(": WLan");
                            }
                            else
                            {
                                sb.Append(": LAN");
                            }

                            // When the TCP/IP query returned null, the whole TCP settings block is
                            // left out of this adapter's text.
                            if (aI.adapterTcpProp != null)
                            {
                                sb.AppendLine();
                                sb.AppendFormat("TCP/IP-Einstellungen (Schnittstelle {0})", i);
                                sb.AppendLine();
                                sb.AppendFormat("MTU-Größe (Maximum Transmission Unit) (Schnittstelle {0})", i);
                                // Each value prints "(Standard)" when its default flag is set, and
                                // otherwise the configured number.
                                if (aI.adapterTcpProp.IsDefaultMTU) sb.Append(": (Standard)");
                                else sb.AppendFormat(": {0}", aI.adapterTcpProp.MTU);
                                sb.AppendLine();
                                sb.AppendFormat("TCP-Empfangs-MSS (Maximum Segment Size) (Schnittstelle {0})", i);
                                if (aI.adapterTcpProp.IsDefaultTcpRecvSegmentSize) sb.Append(": (Standard)");
                                else sb.AppendFormat(": {0}", aI.adapterTcpProp.TcpRecvSegmentSize);
                                sb.AppendLine();
                                sb.AppendFormat("TCP-Sende-MSS (Maximum Segment Size) (Schnittstelle {0})", i);
                                if (aI.adapterTcpProp.IsDefaultTcpSendSegmentSize) sb.Append(": (Standard)");
                                else sb.AppendFormat(": {0}", aI.adapterTcpProp.TcpSendSegmentSize);
                                sb.AppendLine();
                                sb.AppendFormat("TCP-Empfangssliding-Fenster-Größe (Window Size) (Schnittstelle {0})", i);
                                if (aI.adapterTcpProp.IsDefaultTcpWindowSize) sb.Append(": (Standard)");
                                else sb.AppendFormat(": {0}", aI.adapterTcpProp.TcpWindowSize);
                                sb.AppendLine();
                                sb.AppendFormat("RTT und Sequenznummern (RFC 1323) (Schnittstelle {0})", i);
                                // Bit 0x01 of Tcp1323Opts is shown as RTT and bit 0x02 as sequence
                                // numbers. A value of 3 gives yes/yes, 2 gives no/yes and 0 gives
                                // no/no.
                                sb.AppendFormat(": RTT: {0}, Sequenznummern: {1}",
                                    (1 == (aI.adapterTcpProp.Tcp1323Opts & 0x01)) ? (Challenges.YES()) : (Challenges.NO()),
                                    (2 == (aI.adapterTcpProp.Tcp1323Opts & 0x02)) ? (Challenges.YES()) : (Challenges.NO())
                                    );
                            }

                            // The entry is added only after its text is complete. anyDataValid
                            // then records that at least one adapter was shown.
                            singleEntry.Data = sb.ToString();
                            vm.NetworkInformation.Add(singleEntry);
                            anyDataValid = true;
                            ++i;
                        }
                    }
                }
            }
            // When no adapter qualified, or the array was null or empty, a single placeholder
            // entry is shown instead.
            if (!anyDataValid)
            {
                vm.NetworkInformation.Add(new SingleEntry("Keine Netzwerkbindung."));
            }

            //Routerinformationen

            anyDataValid = false;
            // routerNum is not reset between the two router passes, so gateway devices are
            // numbered after the TR-064 routers. With two routers shown, the first gateway device
            // becomes "Gerät 3".
            int routerNum = 1;
            if ((router != null) &&
                (router.Length > 0))
            {
                foreach (CMIOB_TR64Router r in router)
                {
                    // Routers that are not signaled or not marked Visible are skipped and do not
                    // use up a number.
                    if (!r.isSignaled) continue;
                    if (r.Visibility != Welvetro.MInfraIS2.Info.Visibility.Visible) continue;

                    String header = string.Format("Gerät {0}", routerNum);
                    singleEntry = new SingleEntry(header);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Name: {0} (Gerät {1})", r.Modelname, routerNum);
                    sb.AppendLine();

                    // Bit rates are shown only for routers on a DSL WAN. Other routers get the
                    // Challenges.GetINTE text in place of the value.
                    if (TR064RouterHelper.IsRouterUsingDSLWAN(r))
                    {
                        sb.AppendFormat("Downstream: {0} (Gerät {1})", r.DownstreamBitRate, routerNum);
                    }
                    else
                    {
                        sb.AppendFormat("{0} (Gerät {1})", Challenges.GetINTE(), routerNum);
                    }
                    sb.AppendLine();

                    if (TR064RouterHelper.IsRouterUsingDSLWAN(r))
                    {
                        sb.AppendFormat("Upstream: {0} (Gerät {1})", r.UpstreamBitRate, routerNum);
                    }
                    else
                    {
                        sb.AppendFormat("{0} (Gerät {1})", Challenges.GetINTE(), routerNum);
                    }
                    sb.AppendLine();

                    sb.AppendFormat("Seriennummer: {0} (Gerät {1})", r.Serialnumber, routerNum);
                    sb.AppendLine();
                    sb.AppendFormat("FW-Version: {0} (Gerät {1})", r.Firmwareversion, routerNum);
                    sb.AppendLine();

                    // Every WAN-dependent value goes through GetWANAccessModeDependableString, so
                    // a non-DSL router shows the same substitute text for connection state,
                    // uptime, IP, status and last error.
                    string yesString = r.IsWANConnected ? Challenges.YES() : Challenges.NO();
                    sb.AppendFormat(Challenges.INTE() + ": {0} (Gerät {1})", GetWANAccessModeDependableString(r, yesString), routerNum);
                    sb.AppendLine();

                    // The placeholders are in reverse order so the device number appears in the
                    // label and the address comes after the colon.
                    sb.AppendFormat("Lokale IP-Adresse(n) (Gerät {1}): {0}", r.LocalIPAddr, routerNum);
                    sb.AppendLine();

                    // Uptime, connection status and last error are turned into display text by the
                    // shared value converters before the WAN-mode substitution.
                    string wanUpTimeString = MVShared.View.ValueConverter.ConverterTR64RouterUptime2String.TR64RouterUptime2String(r.WANUpTime);
                    sb.AppendFormat(Challenges.GetINTE2() + ": {0} (Gerät {1})", GetWANAccessModeDependableString(r, wanUpTimeString), routerNum);
                    sb.AppendLine();

                    sb.AppendFormat("IP: {0} (Gerät {1})", GetWANAccessModeDependableString(r, r.WANIpAddr), routerNum);
                    sb.AppendLine();

                    string isUp = MVShared.View.ValueConverter.ConverterTR64RouterConnectionStatus2String.TR64RouterConnectionStatus2String(r);
                    sb.AppendFormat(Challenges.LOKA() + ": {0} (Gerät {1})", GetWANAccessModeDependableString(r, isUp), routerNum);
                    sb.AppendLine();

                    string lastConnectionError = MVShared.View.ValueConverter.ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(r.LastConnectionError);
                    sb.AppendFormat(Challenges.GetLOKB() + ": {0} (Gerät {1})", GetWANAccessModeDependableString(r, lastConnectionError), routerNum);
                    sb.AppendLine();

                    sb.AppendFormat("ProvisioningCode: {0} (Gerät {1})", r.ProvisioningCode, routerNum);
                    sb.AppendLine();

                    // The raw access mode is mapped to a readable name. Modes that are not
                    // recognised are printed as they are.
                    sb.AppendFormat("WAN-Zugang: {0} (Gerät {1})", GetReadableString4WANAccessMode(r.WANAccessMode), routerNum);
                    sb.AppendLine();

                    singleEntry.Data = sb.ToString();

                    vm.RouterInformation.Add(singleEntry);
                    anyDataValid = true;

                    ++routerNum;
                }
            }

            //Routerinformationen

            ITAHMAppModelMain si = System.Windows.Application.Current as ITAHMAppModelMain;

            MCommon.MInfraISClientInfoMain mInfraISClientInfoMain = null;
            if (si != null)
            {
                mInfraISClientInfoMain = si.GetMInfraISClientInfoMain();

                // The pass reads the _adapter field, which RefreshInformation also passes in as
                // adapter. Only adapters in the Connected state are looked at.
                if (mInfraISClientInfoMain != null && _adapter != null)
                {
                    CMIOB_IPMac ipmac = null;

                    foreach (AdapterInfo aI in _adapter)
                    {
                        Welvetro.MInfraIS2.Info.CMIOB_Adapter adptr = aI.cmiob_adapter;
                        if ((adptr.AdapterState == AdapterStateValues.ADAPTERSTATE_Connected)
                            )
                        {
                            String header = string.Format("Gerät {0}", routerNum);
                            singleEntry = new SingleEntry(header);

                            StringBuilder sb = new StringBuilder();
                            if (adptr.DefaultIPGatewayIPv4 != null &&
                                (adptr.DefaultIPGatewayIPv4.Length > 0))
                            {
                                foreach (String ip in adptr.DefaultIPGatewayIPv4)
                                {
                                    // Each IPv4 gateway address is looked up together with the
                                    // adapter's device id. A device is shown only when an entry
                                    // exists, its node type is not GATEWAY and it is marked
                                    // Visible.
                                    ipmac = mInfraISClientInfoMain.GetIPMac4IPAndDeviceID(ip, adptr.DeviceID);
                                    if (ipmac != null &&
                                        (ipmac.NodeTyp != IPMacType.GATEWAY) &&
                                        ipmac.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                                    {
                                        sb.AppendFormat("NET-BIOS-Name: {0} (Gerät {1})", ipmac.NBName, routerNum);
                                        sb.AppendLine();
                                        sb.AppendFormat("DNS-Name: {0} (Gerät {1})", ipmac.DNSName, routerNum);
                                        sb.AppendLine();
                                        sb.AppendFormat("IP-Adresse: {0} (Gerät {1})", ipmac.IPAddress, routerNum);
                                        sb.AppendLine();
                                        sb.AppendFormat("MAC-Adresse: {0} (Gerät {1})", ipmac.MacAddress.ToString(), routerNum);

                                        anyDataValid = true;

                                        singleEntry.Data = sb.ToString();

                                        vm.RouterInformation.Add(singleEntry);

                                        ++routerNum;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The placeholder appears only when neither pass added a router or device entry.
            if (!anyDataValid)
            {
                vm.RouterInformation.Add(new SingleEntry("Keine Routerinformationen abrufbar."));
            }
        }

        /// <summary>
        /// Returns the given text for routers using a DSL WAN, and otherwise the Challenges.GetINTE
        /// text.
        /// </summary>
        private string GetWANAccessModeDependableString(CMIOB_TR64Router router, string str)
        {
            if (TR064RouterHelper.IsRouterUsingDSLWAN(router))
            {
                return str;
            }
            return Challenges.GetINTE();
        }

        /// <summary>
        /// Checks the DSL, Ethernet and mobile modes in that order and returns the first match's
        /// readable name. A mode matching none of them is returned unchanged.
        /// </summary>
        private string GetReadableString4WANAccessMode(string wanAccessMode)
        {
            if (TR064RouterHelper.IsRouterUsingDSLWAN(wanAccessMode))
            {
                return "DSL/ADSL";
            }
            else if (TR064RouterHelper.IsRouterUsingEthernetWAN(wanAccessMode))
            {
                return "Ethernet";
            }
            else if (TR064RouterHelper.IsRouterUsingMobileWAN(wanAccessMode))
            {
                return "Mobil (Datenmodem)";
            }

            return wanAccessMode;
        }

        /// <summary>
        /// One entry per RAS device, with the name and the type on two lines, numbered from 1. The
        /// parameter has the same name as the field it is called with.
        /// </summary>
        private void ShowRASInformation(Welvetro.MSystemHlp.Ras.RasDevInfo[] _rasdevsISDNModemPPPoE)
        {
            bool anyDataValid = false;
            if ((_rasdevsISDNModemPPPoE != null) &&
                (_rasdevsISDNModemPPPoE.Length > 0))
            {
                int i = 1;
                foreach (Welvetro.MSystemHlp.Ras.RasDevInfo d in _rasdevsISDNModemPPPoE)
                {
                    String header = string.Format("Schnittstelle {0}", i);
                    SingleEntry singleEntry = new SingleEntry(header);
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0} (Schnittstelle {1})", d.szDeviceName, i);
                    sb.AppendLine();
                    sb.AppendFormat("{0} (Schnittstelle {1})", d.szDeviceType, i);
                    singleEntry.Data = sb.ToString();
                    vm.RASInformation.Add(singleEntry);
                    anyDataValid = true;

                    ++i;
                }
            }
            // A null or empty device array, including the null that the worker stores after an
            // enumeration error, gives the "no RAS interfaces" entry.
            if (!anyDataValid)
            {
                vm.RASInformation.Add(new SingleEntry("Keine RAS-Schnittstellen."));
            }
        }

        /// <summary>
        /// Adds a single fixed entry to TestInformation.
        /// </summary>
        private void ShowMainBrowserTestInformation()
        {
            SingleEntry singleEntry = new SingleEntry("Internet Explorer - - > DEFAULT_PROFILE");
            vm.TestInformation.Add(singleEntry);
        }

        /// <summary>
        /// Name and path are separate entries, each added only when it is not empty. The failure
        /// entry appears only when both are missing.
        /// </summary>
        private void ShowBrowserInformation(string defaultBrowserName, string defaultBrowserPath)
        {
            bool anyDataValid = false;

            if(!string.IsNullOrEmpty(defaultBrowserName))
            {
                SingleEntry de = new SingleEntry("Standard-Browser");
                de.Data = defaultBrowserName;
                vm.BrowserInformation.Add(de);
                anyDataValid = true;
            }
            if (!string.IsNullOrEmpty(defaultBrowserPath))
            {
                SingleEntry de = new SingleEntry("Standard-Browser (Dateipfad)");
                de.Data = defaultBrowserPath;
                vm.BrowserInformation.Add(de);
                anyDataValid = true;
            }
            if (!anyDataValid)
            {
                vm.BrowserInformation.Add(new SingleEntry("Ermittlung des Browsers fehlerhaft."));
            }
        }

        /// <summary>
        /// Adds the mail client entry when a name is present. Otherwise it adds the failure text,
        /// which also covers a lookup error, because the worker sets the field to null in that
        /// case.
        /// </summary>
        private void ShowMailInformation(string defaultEmailClient)
        {
            bool anyDataValid = false;

            if (!string.IsNullOrEmpty(defaultEmailClient))
            {
                SingleEntry de = new SingleEntry("Standard-EMail-Client");
                de.Data = defaultEmailClient;
                vm.MailInformation.Add(de);
                anyDataValid = true;
            }
            if (!anyDataValid)
            {
                vm.MailInformation.Add(new SingleEntry("Ermittlung des EMail-Clients fehlerhaft."));
            }
        }

        /// <summary>
        /// Sorts the pairs by keyOrder, translates each key and value, and adds "Information n
        /// (label)" entries. Pairs with an empty key or value are skipped. An unknown key throws
        /// KeyNotFoundException, which is logged and skipped without using up a number.
        /// </summary>
        private void ShowInternetInformation(List<KeyValuePair<string,string>> values)
        {
            bool anyDataValid = false;

            if (values != null)
            {
                if (values.Count > 0)
                {
                    int entryNumber = 1;
                    // SortedKeyValuePair sorts the passed list in place, so the worker's list
                    // itself is reordered. For the keys username, foo and osname, the order
                    // becomes osname, username, foo, and foo is then logged and skipped.
                    foreach (KeyValuePair<string, string> entry in SortedKeyValuePair(values))
                    {
                        if (!string.IsNullOrEmpty(entry.Key) &&
                            !string.IsNullOrEmpty(entry.Value))
                        {
                            string key = entry.Key;
                            string value = entry.Value;

                            try
                            {
                                TranslateStringsForInternetInformation(ref key, ref value);

                                String header = string.Format("Information {0} ({1})", entryNumber, key);
                                SingleEntry newEntry = new SingleEntry(header);
                                newEntry.Data = value;
                                vm.InternetAccessInformation.Add(newEntry);
                                anyDataValid = true;

                                ++entryNumber;
                            }
                            catch (KeyNotFoundException)
                            {
                                // key still holds the raw name here, because the translation
                                // assigns the ref parameters only after both lookups succeed.
                                OutputHelper.WriteLine(string.Format("VMLPageSystemDiag.ShowInternetInformation: KeyNotFoundException for {0}", key));
                            }
                        }
                    }
                }
            }

            // Reached when the list was null, empty or fully skipped. The failure message then
            // stands in for the data.
            if (!anyDataValid)
            {
                FailureMessagesForShowInternetInformation();
            }
        }

        /// <summary>
        /// Turns a raw value from the access information into its display text.
        /// </summary>
        private delegate string TranslateIIString(string str);

        /// <summary>
        /// Display label and value converter for one raw key, stored in translationPairs.
        /// </summary>
        private class TranslateIIPairs
        {
            public string translatedKey;
            public TranslateIIString translateValue;

            public TranslateIIPairs(string tKey, TranslateIIString tValue)
            {
                translatedKey = tKey;
                translateValue = tValue;
            }
        }

        /// <summary>
        /// Builds the key table for the four keys in keyOrder. computername, username and
        /// internetExplorerVersion keep their values unchanged. A duplicate key would make Add
        /// throw ArgumentException, which is logged, and the entries added before it are kept.
        /// </summary>
        private static Dictionary<string, TranslateIIPairs> registerTranslationPairs()
        {
            /*
            * Computername → computername
            Betriebssystem → osname
            Benutzerkonto → username 
            Browser → internetExplorerVersion
            */
            Dictionary<string, TranslateIIPairs> translationPairs = new Dictionary<string, TranslateIIPairs>();

            TranslateIIString computername = s => { return s; };
            TranslateIIString osname = s =>
            {
                string result = "Unbekannte Version";
                //Windows Vista
                if (s.Equals("Microsoft Windows Vista Business")) result = Challenges.YES();
                else if (s.Equals("Microsoft Windows Vista Enterprise")) result = Challenges.NO();

                return result;
            };
            TranslateIIString username = s => { return s; };
            TranslateIIString internetExplorerVersion = s => { return s; };

            try
            {
                translationPairs.Add("computername", new TranslateIIPairs("Computername", computername));
                translationPairs.Add("osname", new TranslateIIPairs("Betriebssystem", osname));
                translationPairs.Add("username", new TranslateIIPairs("Benutzerkonto/Benutzer", username));
                translationPairs.Add("internetExplorerVersion", new TranslateIIPairs("Browser (Internet Explorer)", internetExplorerVersion));
            }
            catch (ArgumentException)
            {
                OutputHelper.WriteLine("VMLPageSystemDiag.registerTranslationPairs: ArgumentException e");
            }

            return translationPairs;
        }

        /// <summary>
        /// Both lookups use the dictionary indexer, so an unknown key throws KeyNotFoundException
        /// before anything is assigned. ShowInternetInformation relies on this to skip such pairs.
        /// </summary>
        private void TranslateStringsForInternetInformation(ref string key, ref string value)
        {
            string translatedKey;
            string translatedValue;
            
            translatedKey = translationPairs[key].translatedKey;
            translatedValue = translationPairs[key].translateValue(value);

            key = translatedKey;
            value = translatedValue;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null list. It sorts the list in place and returns the
        /// same instance rather than a copy.
        /// </summary>
        private List<KeyValuePair<string, string>> SortedKeyValuePair(List<KeyValuePair<string,string>> list)
        {
            if(list == null)
            {
                throw new ArgumentNullException();
            }

            List<string> temp = new List<string>(keyOrder);
            try
            {
                list.Sort(
                    // x vor y = -1
                    // x nach y = 1
                    // x entspricht y = 0
                    (x, y) =>
                    {
                        // IndexOf returns -1 for keys that are not in keyOrder. For computername
                        // (0) against username (2), the result is 0-2 = -2, so computername sorts
                        // first.
                        int xIndex = temp.IndexOf(x.Key);
                        int yIndex = temp.IndexOf(y.Key);

                        //x steht vor y
                        if (xIndex > -1 && yIndex > -1)
                            return xIndex - yIndex;

                        // Only x is known, so x goes first. In every other case, including two
                        // unknown keys, 1 is returned.
                        if (xIndex > -1)
                            return -1;

                        return 1;
                    }
                );
            }
            catch (ArgumentException)
            {
            }

            return list;
        }

        /// <summary>
        /// Chooses the message shown when no internet access entry could be displayed. When the
        /// application does not implement ITAHMAppModelMain, a proxy/firewall settings message is
        /// added. Otherwise a retry-later message is added.
        /// </summary>
        private void FailureMessagesForShowInternetInformation()
        {
            ITAHMAppModelMain si = System.Windows.Application.Current as ITAHMAppModelMain;

            if (si != null)
            {
                IConfiguration configuration = si.GetIConfiguration();
                if (configuration != null &&
                    configuration.MeineDiensteLoginStatus != SELROLIAServicesLoginVerificationStatus.SUCCESS)
                {
                    vm.InternetAccessInformation.Add(new SingleEntry("Die Informationen sind derzeit nicht verfügbar. Bitte versuchen Sie es später noch einmal.\nFalls der Fehler weiterhin bestehen bleibt, überprüfen Sie bitte die Einstellungen für Ihren Proxy oder Ihre Firewall in den Internetoptionen des Internet Explorers."));
                }
                else
                {
                    vm.InternetAccessInformation.Add(new SingleEntry("Die Informationen sind derzeit nicht verfügbar. Bitte versuchen Sie es später noch einmal.\nFalls der Fehler weiterhin bestehen bleibt, überprüfen Sie bitte die Einstellungen für Ihren Proxy oder Ihre Firewall in den Internetoptionen des Internet Explorers."));
                }
            }
            else
            {
                vm.InternetAccessInformation.Add(new SingleEntry("Die Einstellungen für Ihren Proxy oder Ihre Firewall werden nicht von dem Internet Explorer unterstützt. Bitte passen Sie die Einstellungen entsprechend an."));
            }
        }

        //Fehlerhistorie

        private void ShowErrorHistory(LinkedList<ErrorInformation<WizAccessErrorNS.Shared.View.Helper.ErrorCode>> errors)
        {
            if (errors == null || errors.Count == 0)
            {
                vm.ErrorHistory.Add(new SingleEntry(Challenges.GetKEFE()));
                return;
            }

            string entry = string.Empty;
            int count = 1;

            // Fehler in LORRAVEX
            foreach (ErrorInformation<WizAccessErrorNS.Shared.View.Helper.ErrorCode> foundError in errors)
            {
                // Three format strings from the text provider receive the running number together
                // with the timestamp (general short date/time pattern "g" in the current culture),
                // the error code and the message, and are joined into one entry.
                entry = String.Format(Challenges.GetZCIM(), count, foundError.timeStamp.ToString("g"));
                entry += String.Format(Challenges.GetINTB(), count, foundError.errorCode);
                entry += String.Format(Challenges.GetZMIB(), count, foundError.errorMessage);
                vm.ErrorHistory.Add(new SingleEntry(entry));
                ++count;
            }
        }

        /// <summary>
        /// Opens a cancellable progress dialog with a 0 to 100 range and runs the worker inside it.
        /// It then rebuilds all sections from the fields the worker set.
        /// </summary>
        internal void RefreshInformation()
        {
            DlgTProgress dlg = new DlgTProgress();
            dlg.SetWndOwnerSafe(_PM.wndOwnable);
            dlg.DialogText = Challenges.GetREWU();
            dlg.CancelAllowed = true;

            DlgMisc.DlgProgressSettings dlgSettings = new DlgMisc.DlgProgressSettings();

            dlgSettings.StartIncValue = 0;
            dlgSettings.EndIncValue = 100;

            bool result = dlg.RunWorkerThread(dlgSettings, DlgProgressWorkerThread);

            // All collections are cleared whether or not the dialog was cancelled, so a cancelled
            // refresh leaves the page empty. SecurityInformation and TestInformation are cleared
            // here but not refilled.
            vm.NetworkInformation.Clear();
            vm.RouterInformation.Clear();
            vm.SecurityInformation.Clear();
            vm.SystemInformation.Clear();
            vm.MailInformation.Clear();
            vm.BrowserInformation.Clear();
            vm.RASInformation.Clear();
            vm.TestInformation.Clear();
            vm.InternetAccessInformation.Clear();
            vm.ErrorHistory.Clear();

            // The Show methods run only after a refresh that was not cancelled. They read the
            // fields in the same order the sections appear on the page.
            if (!dlg.Cancelled)
            {
                ShowAllgmeineInformationen(_cpus, _ram, _disks, _isAdmin, _os, _osServicePack);
                ShowNetworkInformation(_adapter, _router);
                ShowRASInformation(_rasdevsISDNModemPPPoE);
                ShowInternetInformation(_internetAccessInformation);
                ShowErrorHistory(_errorHistory);
                ShowBrowserInformation(_defaultBrowserName, _defaultBrowserPath);
                ShowMailInformation(_defaultEmailClient);
            }
           
        }

        /// <summary>
        /// Runs on the BackgroundWorker given as sender and only writes fields. It checks
        /// CancellationPending between steps and returns early when set. Fields that were not
        /// reached keep the values from the previous run.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            // WorkerThread starten
            BackgroundWorker worker = (BackgroundWorker)sender;
            DlgMisc.DlgProgressSettings dlgSettings = (DlgMisc.DlgProgressSettings)e.Argument;

            // The hardware and OS queries run before the first cancellation check, so they always
            // complete once started.
            worker.ReportProgress(30, Challenges.GetAKTZ());
            _cpus = Welvetro.MSystemHlp.WMI.SystemInfos.GetProcessor();
            _ram = Welvetro.MSystemHlp.WMI.SystemInfos.GetRAM();
            _disks = Welvetro.MSystemHlp.WMI.SystemInfos.GetDiskInfos();
            _isAdmin = Welvetro.MSystemHlp.OS.OSInfo.IsAdmin();
            _os = Welvetro.MSystemHlp.OS.OSInfo.GetOSName();
            _osServicePack = Welvetro.MSystemHlp.OS.OSInfo.GetServicePackMajor();
            
            if (worker.CancellationPending)
            {
                return;
            }

            ITAHMAppModelMain si = System.Windows.Application.Current as ITAHMAppModelMain;
            MCommon.MInfraISClientInfoMain mInfraISClientInfoMain = null;

            if (si != null)
            {
                mInfraISClientInfoMain = si.GetMInfraISClientInfoMain();

                if (mInfraISClientInfoMain != null)
                {
                    // When forcing a router data update returns true, the thread sleeps 5000 ms
                    // before the router objects are read further down. Cancellation is not checked
                    // during that wait.
                    if (mInfraISClientInfoMain.ForceRtrDeviceInfoDataForAllActiveRouter())
                    {
                        Thread.Sleep(5000);
                    }
                }
            }

            if (worker.CancellationPending)
            {
                return;
            }

            // Adapterinformationen sammeln
            worker.ReportProgress(40, Challenges.GetERMW());
            // Both fields are reset first, so without client info the page shows the "no data"
            // entries instead of results from an earlier run.
            _adapter = null;
            _router = null;
            if (si != null)
            {
                if (mInfraISClientInfoMain != null)
                {
                    // Adapterinfos
                    CMIOB_Adapter[] adapterList = mInfraISClientInfoMain.GetAdapterList();
                    if (adapterList != null)
                    {
                        // One struct per adapter. The TCP/IP properties are queried using the
                        // adapter's WMI GUID as a string.
                        _adapter = new AdapterInfo[adapterList.Length];

                        int i;
                        for (i = 0; i < adapterList.Length; ++i)
                        {
                            _adapter[i].cmiob_adapter = adapterList[i];

                            string guid = _adapter[i].cmiob_adapter.wmiGUID.ToString();
                            _adapter[i].adapterTcpProp = Welvetro.MSystemHlp.OS.DeviceTcpIpPropHelper.QueryDeviceTcpIpProperties(guid);
                        }
                    }

                    if (worker.CancellationPending)
                    {
                        return;
                    }

                    // Routerinfos
                    _router = mInfraISClientInfoMain.GetTR64RouterObjects();
                } // if (mInfraISClientInfoMain != null)
            } // if (si != null)

            worker.ReportProgress(60, Challenges.GetEWIN());

            if (worker.CancellationPending)
            {
                return;
            }

            // RAS-Devices
            _rasdevsISDNModemPPPoE = null;
            // wg RasDeviceType.PCCARD muss hier PPPoE mit eingeschlossen werden
            // siehe auch MSystemHlp.Ras.RasDevice.GetRasDevices
            Welvetro.MSystemHlp.Ras.RasDeviceTypeMask rasDeviceMask = RasDeviceTypeMask.RDT_Modem | RasDeviceTypeMask.RDT_Isdn | RasDeviceTypeMask.RDT_PPPoE;
            // NoFiltering keeps every device of the selected types, whatever its name.
            Welvetro.MSystemHlp.Ras.RasDeviceNameFilterOption filterOption = RasDeviceNameFilterOption.NoFiltering;
            if (RasHelper.RasEnumDevicesEx(rasDeviceMask, filterOption, out _rasdevsISDNModemPPPoE) != RasError.ERROR_SUCCESS)
            {
                _rasdevsISDNModemPPPoE = null;
            }

            worker.ReportProgress(70, Challenges.GetVWIN());
            // weitere Infos
            
            IConfiguration cfg = si.GetIConfiguration();

            // A null answer from IsINetAvailable counts as not available. The access information
            // is fetched only when it is true and the login status is SUCCESS.
            if (si.IsINetAvailable() ?? false)
            {
                if (cfg.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.SUCCESS)
                {
                    // The callback is the helper's continuation check. It returns false once
                    // cancellation is pending and otherwise reports progress. The stored user,
                    // password and current WAN address are passed to the helper.
                    _internetAccessInformation = Welvetro.MSystemHlp.Soap2AccessHelper.getInternetAccessInformation(delegate()
                    {
                        bool continueWork = true;
                        if (worker.CancellationPending)
                        {
                            continueWork = false;
                        }
                        else
                        {
                            worker.ReportProgress(80, Challenges.GetVWIN());
                        }
                        return continueWork;
                    }, cfg.MeineDiensteUser, cfg.MeineDienstePassword, si.GetCurrentWANIPAddress());
                }
            }

            worker.ReportProgress(65, Challenges.GetADUN());

            if (worker.CancellationPending)
            {
                return;
            }

            // Loads the persisted error list from the log path supplied by the application object
            // and keeps its List for ShowErrorHistory.
            PersistentErrorList<WizAccessErrorNS.Shared.View.Helper.ErrorCode> errorList = new PersistentErrorList<WizAccessErrorNS.Shared.View.Helper.ErrorCode>(50, si.GetErrorAssistentErrorLogPath());
            if(errorList != null)
            {
                _errorHistory = errorList.List;
            }
            else
            {
                _errorHistory = null;
            }


            worker.ReportProgress(100, Challenges.GetZIIM());

            if (worker.CancellationPending)
            {
                return;
            }

            _defaultBrowserName = null;
            // The browser name is the ToString of the value GetDefaultBrowser returns. The
            // executable path is written into the field through the ref parameter.
            _defaultBrowserName = Browser.GetDefaultBrowser().ToString();
            _defaultBrowserPath = null;
            Browser.GetDefaultBrowserExecutable(ref _defaultBrowserPath);
            
            // Any registry result other than Success clears the mail client, so
            // ShowMailInformation shows its failure text.
            RegistryError redec = EmailClient.GetDefaultEmailClient(ref _defaultEmailClient);
            if (redec != RegistryError.Success)
            {
                _defaultEmailClient = null;
            }
        }
    }
}
