/*
 * Builds a security-status page: a background worker gathers antivirus, firewall, anti-spyware,
 * Windows Update, Internet Explorer zone and WLAN information into fields, and the UI then turns
 * those fields into view-model entries. OnSetActive triggers OnCMDRefreshInformation, which runs
 * DlgProgressWorkerThread under a progress dialog, clears every view-model list and summary state,
 * and then calls the Show methods. On Windows XP, each entry gets its own traffic light and the
 * summary states for antivirus and firewall are worked out from the WMI product data. On newer
 * systems, the summary states come from security-provider health queries and extra product lists
 * are read. The fields are shared between the worker and the display step, so the Show methods
 * only read what the most recent worker run stored.
 */
using System;
using System.ComponentModel;
using System.Windows;

using System.Windows.Controls;


using System.Text;


using MVShared.MView.Helper;
using MVShared.Model;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.WMI;
using WMI = Welvetro.MSystemHlp.WMI;
using MCommon.Helper;
using Welvetro.MSystemHlp.OS;
using BELVOLIA.Pages.PageSystemDiag;
using Welvetro.MInfraIS2.Info;
using DlgMisc;

namespace BELVOLIA.Pages.PageSecure
{
    /// <summary>
    /// Page view-model that keeps query results between the worker thread and the display step, and
    /// forwards page lifecycle events to the base-class PageCalled handlers.
    /// </summary>
    internal class VMLPageSecure : MVShared.MView.BaseClasses.VMLPageBase
    {
         #region member vars and consts
        //Note: We have to store the state of the infos, because we need for example the
        //results from more than one WMI-request for the current displaying of 
        private WMI.AntiVirusProduct[] _avProducts;
        /// <summary>
        /// Product lists from the non-XP query path; only their display names are shown, with no
        /// traffic light.
        /// </summary>
        private WMI.VistaSecurityProductInfos[] _avProductsVista;
        private WMI.FirewallProduct[] _fwProducts;
        /// <summary>
        /// Filled by the worker on every refresh; decides whether the extra Windows Firewall entry
        /// appears and, on XP, makes the firewall summary true by itself.
        /// </summary>
        private bool _isWindowsFirewallActive;
        private WMI.VistaSecurityProductInfos[] _fwProductsVista;
        private WMI.AntiSpywareProduct[] _antiSpywareProduct;
        private WMI.VistaSecurityProductInfos[] _antiSpywareProductsVista;
        /// <summary>
        /// Connections last read from the client info object; set to null when none are returned,
        /// and left unchanged when that object is unavailable.
        /// </summary>
        private CMIOB_Connection[] _connections;
        private WMI.IESecurityLevel[] _ieSecurityLevel;
        /// <summary>
        /// Automatic-update configuration; null makes the page show a "could not be determined"
        /// entry.
        /// </summary>
        private WMI.WinAutoUpdateSettings _updateSettings;

        /// <summary>
        /// Three-state summary values pushed to the view model by ShowSecurityStateInformation:
        /// true is compliant, false is not, and null is unknown or not monitored. They are not
        /// reset before a refresh, so a query that fails keeps the previous value, which is null on
        /// the first refresh.
        /// </summary>
        private System.Nullable<bool> _securityStateFirewall;
        private System.Nullable<bool> _securityStateAntivirus;
        private System.Nullable<bool> _securityStateWireless;
        private System.Nullable<bool> _securityStateAutomaticUpdates;
        private System.Nullable<bool> _securityStateIE;
        private System.Nullable<bool> _securityStateAntiSpyware;
        #endregion

        #region Constructor
        public VMLPageSecure()
            : base()
        {
        }
        #endregion

        #region ---> Local View-Model
        /// <summary>
        /// Resolves the typed view model through GetVM on each access; every Show method writes
        /// into its collections.
        /// </summary>
        public VMPageSecure vm { get { return (VMPageSecure)GetVM<VMPageSecure>(); } }
        #endregion

        #region Events
        #region ---> VM-Events
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }
        /// <summary>
        /// Re-queries everything each time the page becomes active, before the base activation
        /// result is returned, so the page never shows data from an earlier visit.
        /// </summary>
        public override bool OnSetActive()
        {
            OnCMDRefreshInformation();

            return PageCalledOnSetActive(this);
        }
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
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
        #endregion

        #region Methods
        /// <summary>
        /// Fills the antivirus, firewall and anti-spyware lists. Each category first adds the
        /// detailed WMI products, then the name-only entries from the non-XP lists, and adds a
        /// placeholder line when neither produced an entry. The anyInformationAdded flag is reused
        /// for each category, so it must be cleared between them.
        /// </summary>
        private void ShowSecurityInformation(WMI.AntiVirusProduct[] avProducts, WMI.FirewallProduct[] fwProducts,
                WMI.VistaSecurityProductInfos[] avProductsVista, WMI.VistaSecurityProductInfos[] fwProductsVista,
                WMI.AntiSpywareProduct[] antiSpywareProducts, WMI.VistaSecurityProductInfos[] antispywareVista)
        {
            bool anyInformationAdded = false;
            if ((avProducts != null) && (avProducts.Length > 0))
            {
                foreach (WMI.AntiVirusProduct anti in avProducts)
                {
                    // One entry per product, holding vendor, name and version, then the on-access
                    // scanning flag and the up-to-date flag.
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Antivirenstatus)");
                    StringBuilder contentAnti = new StringBuilder();
                    // first line: ---------------------------------------
                    contentAnti.AppendFormat("Hersteller: {0}", anti.companyName);
                    contentAnti.AppendFormat("Sicherheitssoftware: {0}", anti.displayName);
                    contentAnti.AppendFormat("Version: {0}", anti.versionNumber);


                    // Starts green and only turns red. For example, a product that is scanning but
                    // out of date ends with false, because either failing check sets it.
                    System.Nullable<bool> stateString = true;
                    contentAnti.Append("Sicherheitssoftware aktiv");
                    if (anti.onAccessScanningEnabled)
                        contentAnti.Append("Ja");
                    else
                    {
                        stateString = false;
                        contentAnti.Append("Nein");
                    }

                    //Status line: --------------------------------------
                    contentAnti.Append(", Aktualität (Patternfiles o. Signatur) der Sicherheitssoftware: ");
                    if (anti.productUptoDate)
                        contentAnti.Append("Ja");
                    else
                    {
                        stateString = false;
                        contentAnti.Append("Nein");
                    }


                    // The state is always stored, but the light is only made visible, with its
                    // tooltip, on Windows XP; newer systems rely on the summary states instead.
                    infoRec.TrafficLightState = stateString;

                    // a little hack for Windows XP-only-software ...
                    if (OSInfo.IsOSWinXP())
                    {
                        infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                        infoRec.Tooltiptext = this.ConvertSecurityState2TooltipText(infoRec.TrafficLightState);
                    }

                    infoRec.Data = contentAnti.ToString();
                    vm.AntivirInformation.Add(infoRec);
                    anyInformationAdded = true;
                }
            }
            // Entries from the non-XP list carry only the display name and keep the default
            // traffic-light settings of SingleEntry.
            if ((avProductsVista != null) && (avProductsVista.Length > 0))
            {
                foreach (WMI.VistaSecurityProductInfos antiVista in avProductsVista)
                {
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Antivirenstatus)");
                    StringBuilder contentAnti = new StringBuilder();
                    // first line: ---------------------------------------
                    contentAnti.AppendFormat("Sicherheitssoftware: {0}", antiVista.displayName);
                    infoRec.Data = contentAnti.ToString();
                    vm.AntivirInformation.Add(infoRec);
                    anyInformationAdded = true;
                }
            }
            // Only reached with no entry from either list, so a machine with no antivirus still
            // shows one line.
            if (!anyInformationAdded)
                vm.AntivirInformation.Add(new SingleEntry("Sicherheitseinstellungen (Antivirenstatus): Kein Antivirus installiert"));


            // Reset so the firewall section judges only its own entries.
            anyInformationAdded = false;
            if ((fwProducts != null) && (fwProducts.Length > 0))
            {
                foreach (WMI.FirewallProduct fw in fwProducts)
                {
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Firewall)");
                    StringBuilder contentFw = new StringBuilder();
                    // first line: ---------------------------------------
                    contentFw.AppendFormat("Hersteller: {0}", fw.companyName);
                    contentFw.AppendFormat("Sicherheitssoftware: {0}", fw.displayName);
                    contentFw.AppendFormat("Version: {0}", fw.versionNumber);

                    // Same rule as for antivirus, but only the enabled flag counts: a disabled
                    // product is red.
                    System.Nullable<bool> stateString = true;
                    contentFw.Append("Sicherheitssoftware ");
                    if (fw.enabled)
                        contentFw.Append("Ja");
                    else
                    {
                        stateString = false;
                        contentFw.Append("Nein");
                    }

                    infoRec.TrafficLightState = stateString;

                    // a little hack for Windows XP-only-software ...
                    if (OSInfo.IsOSWinXP())
                    {
                        infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                        infoRec.Tooltiptext = this.ConvertSecurityState2TooltipText(infoRec.TrafficLightState);
                    }

                    infoRec.Data = contentFw.ToString();
                    vm.FirewallInformation.Add(infoRec);
                    anyInformationAdded = true;
                }
            }
            if ((fwProductsVista != null) && (fwProductsVista.Length > 0))
            {
                foreach (WMI.VistaSecurityProductInfos fwVista in fwProductsVista)
                {
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Firewall)");
                    StringBuilder contentAnti = new StringBuilder();
                    // first line: ---------------------------------------
                    contentAnti.AppendFormat("Sicherheitssoftware: {0}", fwVista.displayName);
                    infoRec.Data = contentAnti.ToString();
                    vm.FirewallInformation.Add(infoRec);
                    anyInformationAdded = true;
                }
                
            }

            // Reduces to "no product entry, or Windows Firewall active". Example: one third-party
            // firewall and Windows Firewall off gives no extra entry, while no products and
            // Windows Firewall off gives an entry marked inactive with a red light.
            if ((!anyInformationAdded) || ((anyInformationAdded) && (this._isWindowsFirewallActive)))
            {
                SingleEntry infoRec = new SingleEntry("Windows Firewall");

                infoRec.Data = "Sicherheitssoftware ";

                if (this._isWindowsFirewallActive)
                {
                    infoRec.Data += "aktiviert";
                    infoRec.TrafficLightState = new System.Nullable<bool>(true);
                }
                else
                {
                    infoRec.Data += "inaktiviert";
                    infoRec.TrafficLightState = new System.Nullable<bool>(false);
                }

                // a little hack for Windows XP-only-software ...
                if (OSInfo.IsOSWinXP())
                {
                    infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                    infoRec.Tooltiptext = this.ConvertSecurityState2TooltipText(infoRec.TrafficLightState);
                }

                vm.FirewallInformation.Add(infoRec);
            }

            // Reset so the anti-spyware placeholder depends only on anti-spyware entries.
            anyInformationAdded = false;
            if ((antiSpywareProducts != null) && (antiSpywareProducts.Length > 0))
            {
                foreach (WMI.AntiSpywareProduct antiSpy in antiSpywareProducts)
                {
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Anti-Spyware)");
                    StringBuilder antiSpyContent = new StringBuilder();
                    // first line: ---------------------------------------
                    antiSpyContent.AppendFormat("Hersteller: {0}", antiSpy.companyName);
                    antiSpyContent.AppendFormat("Sicherheitssoftware: {0}", antiSpy.displayName);
                    antiSpyContent.AppendFormat("Version: {0}", antiSpy.versionNumber);

                    System.Nullable<bool> stateString = true;
                    antiSpyContent.Append("Sicherheitssoftware ");
                    if (antiSpy.enabled)
                        antiSpyContent.Append("Ja");
                    else
                    {
                        stateString = false;
                        antiSpyContent.Append("Nein");
                    }
                    infoRec.TrafficLightState = stateString;

                    // a little hack for Windows XP-only-software ...
                    if (OSInfo.IsOSWinXP())
                    {
                        infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                        infoRec.Tooltiptext = this.ConvertSecurityState2TooltipText(infoRec.TrafficLightState);
                    }

                    infoRec.Data = antiSpyContent.ToString();

                    vm.AntiSpywareInformation.Add(infoRec);
                    anyInformationAdded = true;
                }
            }
            if ((antispywareVista != null) && (antispywareVista.Length > 0))
            {
                foreach (WMI.VistaSecurityProductInfos antiSpywareVista in antispywareVista)
                {
                    SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Anti-Spyware)");
                    StringBuilder content = new StringBuilder();
                    // first line: ---------------------------------------
                    content.AppendFormat("Sicherheitssoftware: {0}", antiSpywareVista.displayName);
                    infoRec.Data = content.ToString();
                    vm.AntiSpywareInformation.Add(infoRec);
                    anyInformationAdded = true;
                }

            }
            // Added only when neither anti-spyware list produced an entry.
            if (!anyInformationAdded)
                vm.AntiSpywareInformation.Add(new SingleEntry("Sicherheitseinstellungen (Anti-Spyware): Kein Anti-Spyare-Programm installiert"));
        }

        /// <summary>
        /// Copies the six summary fields set by the worker (and, on XP, by
        /// ShowWindowsUpdateSettings) to the view model, each with its tooltip. It must run after
        /// ShowWindowsUpdateSettings so the XP update state is included.
        /// </summary>
        private void ShowSecurityStateInformation()
        {
            this.vm.SecurityStateAntivirus.Value = this._securityStateAntivirus;
            this.vm.ToolTipTextAntivirus.Value = this.ConvertSecurityState2TooltipText(this._securityStateAntivirus);

            this.vm.SecurityStateAutomaticUpdates.Value = this._securityStateAutomaticUpdates;
            this.vm.ToolTipTextAutomaticUpdates.Value = this.ConvertSecurityState2TooltipText(this._securityStateAutomaticUpdates);

            this.vm.SecurityStateFirewall.Value = this._securityStateFirewall;
            this.vm.ToolTipTextFirewall.Value = this.ConvertSecurityState2TooltipText(this._securityStateFirewall);

            this.vm.SecurityStateIE.Value = this._securityStateIE;
            this.vm.ToolTipTextIE.Value = this.ConvertSecurityState2TooltipText(this._securityStateIE);

            this.vm.SecurityStateWireless.Value = this._securityStateWireless;
            this.vm.ToolTipTextWireless.Value = this.ConvertSecurityState2TooltipText(this._securityStateWireless);

            this.vm.SecurityStateAntiSpyware.Value = this._securityStateAntiSpyware;
            this.vm.ToolTipTextAntiSpyware.Value = this.ConvertSecurityState2TooltipText(this._securityStateAntiSpyware);

        }
        /// <summary>
        /// Adds one wireless entry per connection that is signaled, of WLAN type and connected, and
        /// describes its encryption. When no connection passes, it adds a single "no active WLAN
        /// connection" line.
        /// </summary>
        private void ShowConnectionInformation(CMIOB_Connection[] connections)
        {
            bool anyInformationAdded = false;
            if ((connections != null) && (connections.Length > 0))
            {
                foreach (CMIOB_Connection con in connections)
                {
                    // Non-signaled connections are skipped without any entry.
                    if (con.isSignaled)
                    {
                        if (con.eConnectionType != ConnectionType.AD_WLAN)
                            continue;

                        if (con.WLANConnectedState != WlanConnectionState.CONNECTED)
                            continue;

                        SingleEntry infoRec = new SingleEntry("Sicherheitseinstellungen (Wireless)");
                        infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                        StringBuilder data = new StringBuilder();

                        data.AppendFormat("Aktuell verbundenes WLAN: {0}.", con.WLANSSID);
                        // Maps the raw cipher algorithm to a coarse category; the category decides
                        // both the text and the light.
                        WlanHelper.WLanBssidFlatEncType wlanFlatEncType = ConverterWLanBssidEncType2Image.ConvertDot11CipherAlgorithm2FlatEncType(con.WLANEncryption);
                        switch (wlanFlatEncType)
                        {
                            // UNDEF and MAX add no text or state, so the entry shows only the SSID
                            // line with the default light.
                            case WlanHelper.WLanBssidFlatEncType.UNDEF:
                                break;
                            // 0) encryption not activated
                            case WlanHelper.WLanBssidFlatEncType.ENC_OFF:
                                StringBuilder builder = data.AppendFormat("Verschlüsselung ist nicht aktiviert! Dies stellt ein erhebliches Sicherheitsrisiko dar: Bitte kontaktieren Sie schnellstmöglich den Systemverantwortlichen!");
                                // Missing encryption is the only case shown red.
                                infoRec.TrafficLightState = false;
                                infoRec.Tooltiptext = "Verschlüsselung nicht aktiviert.";
                                break;
                            // 1) aaa: old WEP with standart pass-phrase
                            case WlanHelper.WLanBssidFlatEncType.ENC_WEP:
                                data.AppendFormat("WEP wird verwendet. Die Verschlüsselung wird von der aktuell verwendeten WLAN-Karte nur eingeschränkt unterstützt. Die Konfiguration der Verschlüsselung muß mit der WLAN-Kartensoftware geändert werden.");
                                // WEP is shown as unknown (null), not as a failure.
                                infoRec.TrafficLightState = null;
                                infoRec.Tooltiptext = "AES nicht aktiviert. Verschlüsselung kann nicht eingeschätzt werden.";
                                break;
                            // 2) WPA-PSK - encryption activated
                            case WlanHelper.WLanBssidFlatEncType.ENC_WPA_PSK:
                                data.AppendFormat("WPA-PSK wird verwendet. Verschlüsselung kann nicht eingeschätzt werden (WLAN-Karte bietet nicht alles).");
                                infoRec.TrafficLightState = true;
                                infoRec.Tooltiptext = "WPA-PSK wird verwendet. (WLAN-Karte bietet nicht alles).";
                                break;
                            // 3) WPA / WPA2 is activated with 802_1x-Funktions
                            case WlanHelper.WLanBssidFlatEncType.ENC_WPA:
                                data.AppendFormat("WPA wird verwendet. Verschlüsselung kann nicht eingeschätzt werden (WLAN-Karte bietet nicht alles).");
                                infoRec.TrafficLightState = true;
                                infoRec.Tooltiptext = "WPA wird verwendet. Verschlüsselung kann nicht eingeschätzt werden (WLAN-Karte bietet nicht alles).";
                                break;
                            case WlanHelper.WLanBssidFlatEncType.MAX:
                                break;
                        }

                        infoRec.Data = data.ToString();
                        vm.WirelessInformation.Add(infoRec);
                        anyInformationAdded = true;
                    }
                }
            }
            // Also covers a null connection array, so the section is never empty.
            if (!anyInformationAdded)
                vm.WirelessInformation.Add(new SingleEntry("Sicherheitseinstellungen (Wireless): Keine WLAN-Verbindung aktiv"));
        }
        /// <summary>
        /// Shows one entry per IE security zone, using the fixed order Internet, local intranet,
        /// trusted, restricted.
        /// </summary>
        private void ShowInternetExplorerInformation(WMI.IESecurityLevel[] ieSecurityLevel)
        {
            // Only an array of exactly four levels is mapped to the four zone titles; any other
            // length, or null, gives one "zone structure not known" entry.
            if ((ieSecurityLevel != null) && (ieSecurityLevel.Length > 0) && (ieSecurityLevel.Length == 4))
            {
                vm.ExplorerInformation.Add(this.ConvertSecurityLevel2SingleEntry("Internet", ieSecurityLevel[0]));
                vm.ExplorerInformation.Add(this.ConvertSecurityLevel2SingleEntry("Lokales Intranet", ieSecurityLevel[1]));
                vm.ExplorerInformation.Add(this.ConvertSecurityLevel2SingleEntry("Vertrauenswürdige Domains", ieSecurityLevel[2]));
                vm.ExplorerInformation.Add(this.ConvertSecurityLevel2SingleEntry("Eingeschränkte Domains", ieSecurityLevel[3]));
            }
            else
                vm.ExplorerInformation.Add(new SingleEntry("Sicherheitseinstellungen (Internet Explorer): Neue Sicherheitszone-Struktur nicht bekannt"));
        }
        /// <summary>
        /// Describes the automatic-update option as text and a three-state light. On XP it also
        /// stores that state as the summary value, because the worker only fills it from provider
        /// health on newer systems.
        /// </summary>
        private void ShowWindowsUpdateSettings(WMI.WinAutoUpdateSettings updateSettings)
        {
            if (updateSettings != null)
            {
                SingleEntry infoRec = new SingleEntry("Windows Updateeinstellungen");
                StringBuilder content = new StringBuilder();
                // Starts as null, so an option value outside 1 to 5 gives no text, an unknown
                // state, and an unchanged light on the entry.
                System.Nullable<bool> state = new System.Nullable<bool>();
                // Konfiguration der automatischen Updates.
                // 1	Automatische Updates sind nicht konfiguriert.
                if (updateSettings.AUOptions == 1)
                {
                    // Option 1 (not configured) is the only red case.
                    content.Append("Automatische Updates sind nicht konfiguriert.");
                    state = new System.Nullable<bool>(false);
                    infoRec.TrafficLightState = false;
                }
                // 2	Benachrichtigt wird vor dem Herunterladen und Installieren von Updates.
                else if (updateSettings.AUOptions == 2)
                {
                    // Options 2 and 3 still need user action, so they count as unknown rather than
                    // compliant or failing.
                    content.Append("Benutzer wird vor dem Herunterladen und Installieren von Updates benachrichtigt.");
                    state = null;
                    infoRec.TrafficLightState = null;
                }
                // 3	Updates werden im Hintergrund heruntergeladen, aber der Download des Produkts muss bestätigt werden.
                else if (updateSettings.AUOptions == 3)
                {
                    content.Append("Updates werden automatisch heruntergeladen, aber die Installation muß bestätigt werden.");
                    state = null;
                    infoRec.TrafficLightState = null;
                }
                // 4	Alle Updates werden automatisch komplett heruntergeladen und installiert.
                else if (updateSettings.AUOptions == 4)
                {
                    content.Append("Alle Updates werden automatisch heruntergeladen und installiert.");
                    state = true;
                    infoRec.TrafficLightState = true;
                }
                // 5 (Nur für Windows Vista und andere neuere Betriebssysteme). 
                // Ermöglicht dem lokalen Administrator die Auswahl der weitere Optionen im UI:
                // Täglich an Zeit
                // Wöchentlich an Tag und Zeit
                // Monatlich an Tag und Zeit
                else if (updateSettings.AUOptions == 5)
                {
                    // Option 5 is treated the same as option 4: fully automatic, green.
                    content.Append("Alle Updates werden automatisch heruntergeladen und installiert.");
                    state = true;
                    infoRec.TrafficLightState = true;
                }

                // a little hack for Windows XP-only-software ...
                if (OSInfo.IsOSWinXP())
                {
                    // Overwrites the summary field here rather than in the worker;
                    // ShowSecurityStateInformation reads it afterwards.
                    this._securityStateAutomaticUpdates = state;

                    infoRec.Tooltiptext = this.ConvertSecurityState2TooltipText(this._securityStateAutomaticUpdates);
                    infoRec.TrafficLightVisibility = System.Windows.Visibility.Visible;
                }


                // Added only when the settings object was obtained; otherwise the else branch adds
                // a failure line instead.
                infoRec.Data = content.ToString();
                vm.UpdatesInformation.Add(infoRec);
            }
            else
                vm.UpdatesInformation.Add(new SingleEntry("Sicherheitseinstellungen (Windows Updates): Konnten nicht ermittelt werden"));

        }

        /// <summary>
        /// Turns one zone level into an entry whose text is the German level name. Custom is shown
        /// as "Invalid", and a level outside the listed cases gets no text.
        /// </summary>
        private SingleEntry ConvertSecurityLevel2SingleEntry(string title, WMI.IESecurityLevel secLevel)
        {
            SingleEntry recInfo = new SingleEntry(title);
            StringBuilder content = new StringBuilder();
            switch (secLevel)
            {
                case WMI.IESecurityLevel.Custom:
                    content.Append("Invalid");
                    break;
                case WMI.IESecurityLevel.High:
                    content.Append("Hoch");
                    break;
                case WMI.IESecurityLevel.Low:
                    content.Append("Niedrig");
                    break;
                case WMI.IESecurityLevel.Medium:
                    content.Append("Mittel");
                    break;
                case WMI.IESecurityLevel.MediumLow:
                    content.Append("Mittelniedrig");
                    break;
                case WMI.IESecurityLevel.Minimal:
                    content.Append("Minimal");
                    break;
                case WMI.IESecurityLevel.Unknown:
                    content.Append("Unbekannt");
                    break;
            }

            recInfo.Data = content.ToString();
            return recInfo;
        }


        /// <summary>
        /// Only true yields the "compliant" text; both false and null (unknown) yield the "not
        /// compliant" text.
        /// </summary>
        private string ConvertSecurityState2TooltipText(System.Nullable<bool> state)
        {
            if (!state.HasValue)
                return "Punkt nicht konform mit den Mindestsicherheitseinstellungen.";

            if (state ?? false)
                return "Punkt konform mit den Mindestsicherheitseinstellungen.";

            return "Punkt nicht konform mit den Mindestsicherheitseinstellungen.";
        }




        #region ---> Security related: Infostring, Test-URLs
        /// <summary>
        /// Opens a fixed help page through the application model, owned by this page's window; does
        /// nothing if the application object is not that model.
        /// </summary>
        internal void OnCMDInfoSecurityPackage()
        {
            ITAHMAppModelMain model = Application.Current as ITAHMAppModelMain;
            if (model != null)
            {
                string url = "http://support.example/FAQ.Sicherheit.IT.Malware.Viren.localized.html";
                model.BrowserStarterWithDialing(url, base.SafeOwner());
            }
        }
        /// <summary>
        /// Same pattern as OnCMDInfoSecurityPackage, opening a fixed external information page.
        /// </summary>
        internal void OnCMDInfoGerSecureInINet()
        {
            ITAHMAppModelMain model = Application.Current as ITAHMAppModelMain;
            if (model != null)
            {
                string url = "https://www.bsi-fuer-buerger.de/cln_110/DE/BSIFB_Microsite/start_node.html";
                model.BrowserStarterWithDialing(url, base.SafeOwner());
            }
        }
        #endregion


        /// <summary>
        /// Runs the queries under a non-cancellable progress dialog, then rebuilds every list from
        /// the stored fields.
        /// </summary>
        internal void OnCMDRefreshInformation()
        {
            // The dialog is owned by the page's ownable window, so it stays tied to this page.
            DlgTProgress progress = new DlgTProgress();
            HelperWindow.SetWndOwnerSafe(progress, _PM.wndOwnable);
            progress.DialogText = "Frage Sicherheitseinstellungen ab, bitte warten !";
            progress.CancelAllowed = false;
            DlgProgressSettings sets = new DlgProgressSettings();
            sets.StartIncValue = 0;
            sets.EndIncValue = 100;
            // Progress runs from 0 to 100; the worker reports 20, 60, 80 and 100 along the way.
            bool ret = progress.RunWorkerThread(sets, new DoWorkEventHandler(this.DlgProgressWorkerThread));

            // Cleared before rebuilding, because every Show method only appends; without this,
            // each refresh would duplicate the entries.
            vm.FirewallInformation.Clear();
            vm.AntivirInformation.Clear();
            vm.ExplorerInformation.Clear();
            vm.UpdatesInformation.Clear();
            vm.WirelessInformation.Clear();
            vm.AntiSpywareInformation.Clear();

            // Summary lights are reset to unknown so a cancelled run does not show stale states.
            this.vm.SecurityStateAntivirus.Value = null;
            this.vm.SecurityStateAutomaticUpdates.Value = null;
            this.vm.SecurityStateFirewall.Value = null;
            this.vm.SecurityStateIE.Value = null;
            this.vm.SecurityStateWireless.Value = null;
            this.vm.SecurityStateAntiSpyware.Value = null;

            // When cancelled, the page stays cleared; otherwise the fields filled by the worker
            // are rendered.
            if (!progress.Cancelled)
            {
                // ShowWindowsUpdateSettings must run before ShowSecurityStateInformation, because
                // on XP it sets the update summary field.
                this.ShowSecurityInformation(this._avProducts, this._fwProducts, this._avProductsVista, this._fwProductsVista, this._antiSpywareProduct, this._antiSpywareProductsVista);
                this.ShowConnectionInformation(this._connections);
                this.ShowInternetExplorerInformation(this._ieSecurityLevel);
                this.ShowWindowsUpdateSettings(this._updateSettings);
                this.ShowSecurityStateInformation();
            }
        }

        /// <summary>
        /// Worker body: runs each query and stores the results in fields for the display step. It
        /// checks for cancellation at three points; returning early leaves the later fields holding
        /// the values from the previous run.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            DlgProgressSettings sets = (DlgProgressSettings)e.Argument;
            // The argument is unpacked but not used by the steps below.
            worker.ReportProgress(20, "Prüfe WMI ...");
            if (worker.CancellationPending)
                return;
            this._avProducts = SystemInfos.GetAntivirusInfos();
            if (worker.CancellationPending)
                return;

            worker.ReportProgress(60, "Sicherheitseinstellungen");
            this._fwProducts = SystemInfos.GetFirewallInfos();
            // Queried separately from the product list, because the firewall summary and the extra
            // Windows Firewall entry both depend on it.
            this._isWindowsFirewallActive = SecuritySettings.IsWindowsFirewallEnabled();
            if (worker.CancellationPending)
                return;

            // The update settings and the anti-spyware list are read without any cancellation
            // check in between.
            this._updateSettings = SystemInfos.GetCurrentWindowsAutoUpdateSettings();

            this._antiSpywareProduct = SystemInfos.GetAntiSpywareInfos();
            worker.ReportProgress(80, "Sicherheitseinstellungen");

            // On systems newer than XP, the summary states come from security-provider health; on
            // XP they are derived from the WMI product data instead.
            if (!OSInfo.IsOSWinXP())
            {
                // One variable is reused by reference for each query; its value is only used when
                // the call returns true, so a failed query leaves its summary field unchanged.
                SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH tmpHealth = SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH.WSC_SECURITY_PROVIDER_HEALTH_SNOOZE;

                // antivirus
                if (SecuritySettings.GetSecurityProviderHealth(SecuritySettings.WSC_SECURITY_PROVIDER.WSC_SECURITY_PROVIDER_ANTIVIRUS, ref tmpHealth))
                    this._securityStateAntivirus = this.ConvertSecurityProviderHealth2NullableBool(tmpHealth);
                // firewall
                if (SecuritySettings.GetSecurityProviderHealth(SecuritySettings.WSC_SECURITY_PROVIDER.WSC_SECURITY_PROVIDER_FIREWALL, ref tmpHealth))
                    this._securityStateFirewall = this.ConvertSecurityProviderHealth2NullableBool(tmpHealth);
                // automatic updates
                if (SecuritySettings.GetSecurityProviderHealth(SecuritySettings.WSC_SECURITY_PROVIDER.WSC_SECURITY_PROVIDER_AUTOUPDATE_SETTINGS, ref tmpHealth))
                    this._securityStateAutomaticUpdates = this.ConvertSecurityProviderHealth2NullableBool(tmpHealth);

                // internet explorer
                if (SecuritySettings.GetSecurityProviderHealth(SecuritySettings.WSC_SECURITY_PROVIDER.WSC_SECURITY_PROVIDER_INTERNET_SETTINGS, ref tmpHealth))
                    this._securityStateIE = this.ConvertSecurityProviderHealth2NullableBool(tmpHealth);

                // antispyware
                if (SecuritySettings.GetSecurityProviderHealth(SecuritySettings.WSC_SECURITY_PROVIDER.WSC_SECURITY_PROVIDER_ANTISPYWARE, ref tmpHealth))
                    this._securityStateAntiSpyware = this.ConvertSecurityProviderHealth2NullableBool(tmpHealth);

                // Name-only product lists used by ShowSecurityInformation; on XP these fields are
                // never assigned here.
                this._fwProductsVista = SystemInfos.GetFirewallInfosVISTA();
                this._avProductsVista = SystemInfos.GetAntivirusInfosVISTA();
                this._antiSpywareProductsVista = SystemInfos.GetAntiSpywareVISTA();
            }
            else
            {
                // On XP, no internet-settings or anti-spyware summary is set; automatic updates
                // are set later by ShowWindowsUpdateSettings.
                this._securityStateAntivirus = this.ExtractAntivirusStateFromWMIAntivirusInfo(this._avProducts);
                this._securityStateFirewall = this.ExtractFirewallStateFromWMIFirewallInfo(this._fwProducts, this._isWindowsFirewallActive);
            }

            // Internet Explorer
            this._ieSecurityLevel = SystemInfos.GetCurrentLevel4IEZones();

            // wireless.
            System.Nullable<bool> securityStateWireless = true;
            // Wireless state starts as true and can only be lowered. When the application model or
            // its client info is unavailable, it becomes false.
            if ((Application.Current as ITAHMAppModelMain) is ITAHMAppModelMain)
            {
                MCommon.MInfraISClientInfoMain infra = ((ITAHMAppModelMain)Application.Current).GetMInfraISClientInfoMain();

                if (infra != null)
                {
                    CMIOB_Connection[] con = infra.GetConnectionObjects();

                    // An empty or null connection list leaves the state true and clears the stored
                    // connections.
                    if ((con != null) && (con.Length > 0))
                    {
                        foreach (CMIOB_Connection sing in con)
                        {
                            if (sing.isSignaled)
                            {
                                if (sing.eConnectionType != ConnectionType.AD_WLAN)
                                    continue;

                                if (sing.WLANConnectedState != WlanConnectionState.CONNECTED)
                                    continue;

                                // Uses the same category mapping as ShowConnectionInformation, so
                                // the summary and the per-connection entries agree.
                                WlanHelper.WLanBssidFlatEncType wlanFlatEncType = ConverterWLanBssidEncType2Image.ConvertDot11CipherAlgorithm2FlatEncType(sing.WLANEncryption);
                                switch (wlanFlatEncType)
                                {
                                    // 0) encryption not activated
                                    case WlanHelper.WLanBssidFlatEncType.ENC_OFF:
                                        // False wins for good: later cases only lower true to
                                        // null, so false is never raised again. Example: the first
                                        // WLAN uses WEP (null), the second has no encryption
                                        // (false), and the result is false.
                                        securityStateWireless = false;
                                        break;
                                    // 1) aaa: old WEP with standart pass-phrase
                                    case WlanHelper.WLanBssidFlatEncType.ENC_WEP:
                                        // Lowers a green state to unknown but keeps an existing
                                        // false; a WEP link after an unencrypted one stays false.
                                        if (securityStateWireless ?? false)
                                            securityStateWireless = null;
                                        break;
                                    case WlanHelper.WLanBssidFlatEncType.UNDEF:
                                        if (securityStateWireless ?? false)
                                            securityStateWireless = null;
                                        break;
                                    case WlanHelper.WLanBssidFlatEncType.MAX:
                                        if (securityStateWireless ?? false)
                                            securityStateWireless = null;
                                        break;
                                    // 2) WPA-PSK - encryption activated
                                    case WlanHelper.WLanBssidFlatEncType.ENC_WPA_PSK:
                                        break;
                                    // 3) WPA / WPA2 is activated with 802_1x-Funktions
                                    case WlanHelper.WLanBssidFlatEncType.ENC_WPA:
                                        break;
                                }
                            }
                        }// end foreach
                        // Stored for ShowConnectionInformation, which applies its own filters
                        // again to build the entries.
                        this._connections = con;
                    }
                    else
                        this._connections = null;

                }// end if (infra != null)
                else
                    securityStateWireless = false;
            }// end if ((Application.Current as ITAHMAppModelMain) is ITAHMAppModelMain)
            else
                securityStateWireless = false;

            // Assigned once at the end, so a run that returns early keeps the previous wireless
            // state.
            this._securityStateWireless = securityStateWireless;

            worker.ReportProgress(100, "Prüfung erfolgreich.");
        }

        /// <summary>
        /// Maps provider health to the three-state light: GOOD is true, POOR is false,
        /// NOT_MONITORED and SNOOZE are null, and any other value is also null.
        /// </summary>
        private System.Nullable<bool> ConvertSecurityProviderHealth2NullableBool(SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH secProvHealth)
        {
            System.Nullable<bool> result = null;
            switch (secProvHealth)
            {
                case SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH.WSC_SECURITY_PROVIDER_HEALTH_GOOD:
                    result = new System.Nullable<bool>(true);
                    break;
                case SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH.WSC_SECURITY_PROVIDER_HEALTH_NOT_MONITORED:
                    result = null;
                    break;
                case SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH.WSC_SECURITY_PROVIDER_HEALTH_POOR:
                    result = new System.Nullable<bool>(false);
                    break;
                case SecuritySettings.WSC_SECURITY_PROVIDER_HEALTH.WSC_SECURITY_PROVIDER_HEALTH_SNOOZE:
                    result = null;
                    break;
            }
            return result;
        }




        /// <returns>true (o. null)= ok; false=notok</returns>
        private System.Nullable<bool> ExtractAntivirusStateFromWMIAntivirusInfo(WMI.AntiVirusProduct[] avProducts)
        {
            // Null or empty input gives null, the unknown state.
            System.Nullable<bool> retState = null;
            if ((avProducts == null) || (avProducts.Length == 0))
                return retState;

            // Every product must be both up to date and scanning. Example: two products, one out
            // of date, gives false.
            bool allUpToDate = true;
            bool onAccessScannerAllActive = true;
            foreach (WMI.AntiVirusProduct av in avProducts)
            {
                if (!av.productUptoDate)
                    allUpToDate = false;
                if (!av.onAccessScanningEnabled)
                    onAccessScannerAllActive = false;
            }

            if (onAccessScannerAllActive && allUpToDate)
                retState = new System.Nullable<bool>(true);
            else
                retState = new System.Nullable<bool>(false);

            return retState;
        }

        /// <summary>
        /// XP firewall summary: an active Windows Firewall is enough for true; otherwise no
        /// products gives false, and products give true only when every one is enabled.
        /// </summary>
        private System.Nullable<bool> ExtractFirewallStateFromWMIFirewallInfo(WMI.FirewallProduct[] fwProducts, bool isWindowsFirewallActive)
        {
            // Report unknown firewall state as unsecure (product identification problems).
            System.Nullable<bool> retState = new System.Nullable<bool>(false);

            // Checked first, so third-party product states are ignored whenever the Windows
            // Firewall is on.
            if (isWindowsFirewallActive)
            {
                retState = new System.Nullable<bool>(true);
                return retState;
            }

            if ((fwProducts == null) || (fwProducts.Length == 0))
                return retState;

            // Example: two products, one disabled, gives false.
            bool allEnabled = true;
            foreach (WMI.FirewallProduct fw in fwProducts)
            {
                if (!fw.enabled)
                    allEnabled = false;
            }
            retState = new System.Nullable<bool>(allEnabled);
            return retState;
        }

        /// <summary>
        /// Opens the Windows Update settings dialog; the page is not refreshed afterwards, and new
        /// settings appear on the next activation or refresh.
        /// </summary>
        internal void OnCMDChangeWindowsUpdatesSettings()
        {
            bool ret = SystemControlPanel.OpenWindowsUpdateDlg();
        }
        /// <summary>
        /// Opens the Internet settings dialog on its security tab; changes show up only after the
        /// next refresh.
        /// </summary>
        internal void OnCMDChangeIESecuritySettings()
        {
            bool ret = SystemControlPanel.OpenInternetSettingsDlg(SystemControlPanel.IESettingsProperty.SECURITY);
        }

        #endregion // end Methods
    }
}
