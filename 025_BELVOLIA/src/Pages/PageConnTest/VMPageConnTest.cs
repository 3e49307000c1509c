using System;
using System.Collections.ObjectModel;
using MVShared.MView.DatabindingHelper;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using System.Windows;
using MCommon;
using BELVOLIA.Pages.PageSystemDiag;

namespace BELVOLIA.Pages.PageConnTest
{
    /// <summary>
    /// Enumerator fuer Optionsart des Headers
    /// </summary>
    internal enum ConnectionTestHeader1
    {
        /// <summary>
        /// Status: Noch nicht getestet, Zurueckgesetzter Netzzugang
        /// </summary>
        NotYetTested1a,
        /// <summary>
        /// Status: vom Benutzer Unterbrochen, Zurueckgesetzter Netzzugang
        /// </summary>
        Breaked1a,
        /// <summary>
        /// Status: Werden getestet, Test läuft.
        /// </summary>
        Testing1b,
        /// <summary>
        /// Status: Test erfolgreich, Anmerkung, nach einem Test und Testerfolg
        /// </summary>
        TestSuccessful1c,
        /// <summary>
        ///  Test nicht erfolgreich, Anmerkung, nach einem Test und nicht erfolgreichem Test
        /// </summary>
        TestNOTSuccessful1d,
        /// <summary>
        /// Test nicht nötig, da bereits online.
        /// </summary>
        AlreadyOnline1e
    }

    /// <summary>
    /// Enumerator für die Optionsart des Headers der Betiteldungszeile
    /// E...-Version der Error-Logs mit Zugangspruefung!
    /// </summary>
    internal enum ConnectionTestHeader2
    {
        /// <summary>
        /// Noch keine Ergebnisse vorhanden, Bsp.: Status: Noch nicht getestet, Zurueckgesetzter Netzzugang
        /// </summary>
        NoResults10,
        /// <summary>
        /// Richtlogs: Status: Test läuft, oder Erfolgreich Getestetete Nachrichten, kein Zugangstest durchgefuehrt 
        /// </summary>
        NoErrorOnline1,
        /// <summary>
        /// Fehler Netzwerkkarte
        /// </summary>
        ErrorNoAdapter2,
        /// <summary>
        /// Fehler KeinZugang/Kein Kabel
        /// </summary>
        ErrorNoLink3,
        /// <summary>
        /// Fehler Kein Router Konfiguriert
        /// </summary>
        ErrorPPPoENoRouter4,
        /// <summary>
        /// Fehler, Nachrichten, kein Zugangstest durchgefuehrt
        /// </summary>
        ErrorPPPoEOK_NoConfigRouter,
        /// <summary>
        /// Fehlermeldung, Fehlermeldungen, kein Zugangstest durchgefuehrt
        /// </summary>
        PPPoEOKNoRouter5,
        /// <summary>
        /// Informationen zum fehlerhaft konfigurierten Router, AAK-Aufforderung
        /// </summary>
        ErrorTR64RouterWrongConfigured6,
        /// <summary>
        /// Informationen zum nicht konfigurierten Router, Tr064-Aktivierungsaufforderung
        /// </summary>
        ErrorTR64RouterNotConfigured7a,
        /// <summary>
        /// Aufforderung in Situation 7a, Aktivierung noch nicht möglich
        /// </summary>
        ErrorTR64RouterAAKFailed7b,
        /// <summary>
        /// Aufforederung im Webbrowser in Situation 7a und 7b zu gehen
        /// </summary>
        ErrorPPoEFailedAndTR64RouterFailed9a,
        /// <summary>
        /// Aussage das die Netzverbindung kurz unterbrochen werden muss um die Zugangsdaten zu erhalten 
        /// </summary>
        ErrorPPPoEOKUnknownRouter8,
        /// <summary>
        /// Ausage das unbekannter Router erkannt wurde und bitte im Webbrowser geprüft werden soll
        /// </summary>
        ErrorPPoEFailedAndUnknownRouterFailed9b
    }

    /// <summary>
    /// Zustaende des Netzwerkkarten  
    /// </summary>
    internal enum ConnTestAdapterErrorStates
    {
        /// <summary>
        /// Keine Verbindung, bspw. kein Netzwerkkabel gesteckt, nicht verbunden bei WLAN
        /// </summary>
        NOTConnected,
        /// <summary>
        /// Adapter gesteckt, aber deaktiviert
        /// </summary>
        Disabled,
        /// <summary>
        /// Adapter gesteckt, aber DHCP deaktiviert
        /// </summary>
        DHCPDisabled,
        /// <summary>
        /// Adapter gesteckt und aktiv
        /// </summary>
        OK
    }

    /// <summary>
    /// View model of the connection test page. It holds only display state: bound texts, visibility
    /// flags and entry lists. Command handlers hand the work to the page logic class returned by
    /// vml. Most setters only ever switch blocks to Visible, so the logic class has to call Clear
    /// or SetHeader1 to put the page back to a known state.
    /// </summary>
    internal class VMPageConnTest : VMPageBase
    {
        #region Commands

        /// <summary>
        /// Routed Command, welcher verwendet wird, um die Informationen neu auszulesen
        /// </summary>
        public static readonly RoutedCommand CMDRefreshInformation = new RoutedCommand("CMDRefreshInformation", typeof(VMPageConnTest));

        /// <summary>
        /// Routed Command, welcher verwendet wird, um die Informationen zu drucken
        /// </summary>
        public static readonly RoutedCommand CMDPrintInformation = new RoutedCommand("Druck", typeof(VMPageConnTest));

        /// <summary>
        /// Routed Command, welcher verwendet wird, um die Informationen zu exportieren
        /// </summary>
        public static readonly RoutedCommand CMDExportInformation = new RoutedCommand("Speichern", typeof(VMPageConnTest));

        /// <summary>
        /// Command, welche über eine Aktivierung einer Netzwerkkarte aufgerufen wird
        /// </summary>
        public static readonly RoutedCommand CMDEnableAdapter = new RoutedCommand("CMDEnableAdapter", typeof(VMPageConnTest));

        /// <summary>
        /// Command, welche über eine Aktivierung des DHCP-Dienstes aufgerufen wird
        /// </summary>
        public static readonly RoutedCommand CMDEnableDHCP = new RoutedCommand("CMDEnableDHCP", typeof(VMPageConnTest));

        /// <summary>
        /// Command, welche über den Aufruf von AAK aufgerufen wird
        /// </summary>
        public static readonly RoutedCommand CMDStartAAKRouter = new RoutedCommand("CMDStartAAKRouter", typeof(VMPageConnTest));

        /// <summary>
        /// Command, welche über den Aufruf der Startseite des WebUI's aufgerufen wird
        /// </summary>
        public static readonly RoutedCommand CMDStartRouterWebUI = new RoutedCommand("CMDStartRouterWebUI", typeof(VMPageConnTest));

        #endregion

        #region Hilfestrings

        /// <summary>
        /// Modellname des nicht konfigurierten Routers
        /// </summary>
        public string _strTR64RouterNotConfigured_Modelname;

        /// <summary>
        /// Modellname des fehlerhaft konfigurierten Routers
        /// </summary>
        public string _strTR64RouterWrongConfigured_Modelname;

        /// <summary>
        /// Modellname des Routers bei fehlgeschlagenem PPPoE-Test
        /// </summary>
        public string _strTR64RouterPPPoEFailed_Modelname;

        #endregion

        #region private Attribute für die Labeltexte

        /// <summary>
        /// Field initializers run before the constructor body. All texts are therefore read from
        /// SConnTestPage once per instance, and later changes to those resources do not show up in
        /// an existing page.
        /// </summary>
        private string _header1a = SConnTestPage.TXTHeader1a;
        private string _header1a2 = SConnTestPage.TXTHeader1a2;
        private string _header1b = SConnTestPage.TXTHeader1b;
        private string _header1c = SConnTestPage.TXTHeader1c;
        private string _header1d = SConnTestPage.TXTHeader1d;
        private string _header1e = SConnTestPage.TXTHeader1e;
        private string _header2a = SConnTestPage.TXTHeader2a;
        private string _header2Online = SConnTestPage.TXTHeader2Online;
        private string _header2c = SConnTestPage.TXTHeader2c;
        /// <summary>
        /// A line break is appended so the no-adapter heading ends with an empty line before
        /// whatever follows it in the bound text.
        /// </summary>
        private string _header2dErrNoAdapter = SConnTestPage.TXTHeader2adErrNoAdapter + Environment.NewLine;
        private string _hintdErrNoAdapter = SConnTestPage.TXTHintErrNoAdapter;
        private string _header2dErrNoLink = SConnTestPage.TXTHeader2dErrNoLink;
        private string _hintmoreReason = SConnTestPage.TXTHintmoreReason;
        private string _header2dErrPPPoENoRouter = SConnTestPage.TXTHeader2dErrPPoENoRouter;
        /// <summary>
        /// Two line breaks put one blank line between the main hint and the extra hint.
        /// </summary>
        private string _hintd2ErrPPPoENoRouter = SConnTestPage.TXTHintErrPPoENoRouter +
                                                 System.Environment.NewLine +
                                                 System.Environment.NewLine +
                                                 SConnTestPage.TXTHintErrPPoENoRouterExtra; 
        private string _hintErrPPPoEOKTR64RouterNotConfigured = SConnTestPage.TXTHint2ErrPPPoEOKTR64RouterNotConfigured;
        /// <summary>
        /// Both resource parts are joined directly, with no separator, so any space between them
        /// must be part of the resources themselves.
        /// </summary>
        private string _header2ErrPPPoEOKTR64RouterAAKFailed = SConnTestPage.TXTHeader2ErrPPPoEOKTR64RouteraAAKFailed + SConnTestPage.TXTHeader2ErrPPPoEOKTR64RouteraAAKFailed2;
        private string _hintErrPPPoEOKTR64RouterAAKFailed = SConnTestPage.TXTHint2ErrPPPoEOKTR64RouteraAAKFailed;
        private string _header2ErrPPPoEFailedANDRouterFailed = SConnTestPage.TXTHeader2ErrPPPoEFailedAndTR64RouterFailed;
        /// <summary>
        /// PARTA + RouterName setzen + PARTB posten
        /// </summary>
        private string _hint2ErrPPPoEFailedANDTR64RouterFailed_PartA = SConnTestPage.TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTA + SConnTestPage.TXTHintErrPPoENoRouterExtra;
        /// <summary>
        /// PartB starts with the no-router hint and ends with the extra hint, with blank lines
        /// between the three parts. PartA already ends with the same extra hint, so in the 9a text
        /// that extra hint appears once before and once after the model name.
        /// </summary>
        private string _hint2ErrPPPoEFailedANDTR64RouterFailed_PartB = SConnTestPage.TXTHintErrPPoENoRouter + 
                                                                       System.Environment.NewLine + 
                                                                       System.Environment.NewLine + 
                                                                       SConnTestPage.TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTB +
                                                                       System.Environment.NewLine +
                                                                       System.Environment.NewLine+
                                                                       SConnTestPage.TXTHintErrPPoENoRouterExtra; 
        private string _header2ErrPPPoEFailedANDUnknownRouter = SConnTestPage.TXTHeader2ErrPPPoEFailedAndTR64RouterFailed;
        /// <summary>
        /// Same pieces as PartA followed by PartB, but with no router name between them. In front
        /// of PartB the two line breaks replace the name text that 9a inserts.
        /// </summary>
        private string _hint2ErrPPPoEFailedANDUnknownRouter = SConnTestPage.TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTA +
            SConnTestPage.TXTHintErrPPoENoRouterExtra +
            System.Environment.NewLine + 
            System.Environment.NewLine + 
            SConnTestPage.TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTB +
            System.Environment.NewLine +
            System.Environment.NewLine +
            SConnTestPage.TXTHintErrPPoENoRouterExtra; 

        

        private string _TXTLANCaption = SConnTestPage.TXTLANCaption;
        private string _TXTLANNoConnection = SConnTestPage.TXTLANNoConnection;
        private string _TXTWLANCaption = SConnTestPage.TXTWLANCaption;
        /// <summary>
        /// Three WLAN texts are joined with a blank line between each pair, so they show as three
        /// paragraphs in one label.
        /// </summary>
        private string _TXTWLANNoConnection = SConnTestPage.TXTWLANNoConnection + Environment.NewLine + Environment.NewLine + SConnTestPage.TXTWLANNoConnection2 + Environment.NewLine + Environment.NewLine + SConnTestPage.TXTWLANNoConnection3;
        private string _TXTAdapterDisabled = SConnTestPage.TxtAdapterDisabled;
        private string _TXTAdapterDisabledBtn = SConnTestPage.TxtAdapterDisabledBtn;
        private string _TXTAdapterDHCPDisabled = SConnTestPage.TxtAdapterDHCPDisabled;
        private string _TXTAdapterDHCPDisabledBtn = SConnTestPage.TxtAdapterDHCPDisabledBtn;
        private string _TXTRouterAAKStartBtn = SConnTestPage.TxtRouterAAKStartBtn;
        private string _TXTUnknownRouterWebUIVisibility = SConnTestPage.TxtUnknownRouterWebUIVisibility;
        private string _TXTWrongConfiguredWebUIVisibility = SConnTestPage.TxtWrongConfiguredWebUIVisibility;
        private string _TXTConnectionsVisibility = SConnTestPage.StartconnectionsVisibility;
        private string _TXTConnectionsVisibilityBtn = SConnTestPage.StartconnectionsVisibilityBtn;
        private string _TXTCheckRouterWebUIStartBrowserBtn =SConnTestPage.TxtCheckRouterWebUIStartBrowserBtn;
        private string _TXTRouterWebUIStartBrowserBtn = SConnTestPage.TxtRouterWebUIStartBrowserBtn;
        private string _TXTWrongConfiguredWebUIVisibilityWebUI = SConnTestPage.TxtWrongConfiguredWebUIVisibilityWebUI;
        /// <summary>
        /// The wrongly-configured AAK text is the not-configured hint followed by a blank line and
        /// the AAK-failed hint. Editing either resource therefore changes both hints.
        /// </summary>
        private string _TXTWrongConfiguredAAKVisibility = SConnTestPage.TXTHint2ErrPPPoEOKTR64RouterNotConfigured + Environment.NewLine + Environment.NewLine + SConnTestPage.TXTHint2ErrPPPoEOKTR64RouteraAAKFailed;
        private string _TXTNotConfiguredAAKVisibility = SConnTestPage.TXTHint2ErrPPPoEOKTR64RouterNotConfigured;
        private string _TXTNotConfiguredWebUIVisibility = SConnTestPage.TxtNotConfiguredWebUIVisibility;
#endregion

        #region Properties für die Labeltexte

        /// <summary>
        /// Titelbeschreibung der Seite
        /// </summary>
        public MViewType<string> PageTitle { get; set; }

        /// <summary>
        /// Zweite Kopfzeile der Seite
        /// </summary>
        public MViewType<string> Header2 { get; set; }

        /// <summary>
        /// Sichtbarkeit der zweiten Kopfzeile
        /// </summary>
        public MViewType<Visibility> Header2Visibility { get; set; }

        /// <summary>
        /// Hinweistext der Seite
        /// </summary>
        public MViewType<string> Hint { get; set; }

        /// <summary>
        /// Warnhinweis
        /// </summary>
        public MViewType<string> Hint2 { get; set; }

        /// <summary>
        /// Sichtbarkeit des Warnhinweises
        /// </summary>
        public MViewType<Visibility> Hint2Visibility { get; set; }

        /// <summary>
        /// LAN Caption
        /// </summary>
        public MViewType<string> TXTLANCaption { get; set; }

        /// <summary>
        /// LAN Caption
        /// </summary>
        public MViewType<string> TXTLANCaptionNoConnection { get; set; }

        /// <summary>
        /// LAN Caption
        /// </summary>
        public MViewType<string> TXTLANCaptionAdapterDHCPDisabled { get; set; }

        /// <summary>
        /// LAN Caption
        /// </summary>
        public MViewType<string> TXTLANCaptionAdapterDHCPDisabledBtn { get; set; }

        /// <summary>
        /// WLAN Adapter ist Deaktiviert
        /// </summary>
        public MViewType<string> TXTWLANCaptionAdapterDHCPDisabled { get; set; }

        /// <summary>
        /// wLAN Adapter ist Deaktiviert
        /// </summary>
        public MViewType<string> TXTWLANCaptionAdapterDHCPDisabledBtn { get; set; }

        /// <summary>
        /// Labeltext des Routers der AAK 
        /// </summary>
        public MViewType<string> WrongConfiguredWebUIVisibilityTXT { get; set; }

        /// <summary>
        /// Labeltext WebUI für AAK
        /// </summary>
        public MViewType<string> TXTWrongConfiguredWebUIVisibilityWebUI { get; set; }

        /// <summary>
        /// WLAN Adapter ist Deaktiviert
        /// </summary>
        public MViewType<string> TXTWLANCaptionAdapterDisabled { get; set; }

        /// <summary>
        /// WLAN Adapter ist Deaktiviert
        /// </summary>
        public MViewType<string> TXTWLANCaptionAdapterDisabledBtn { get; set; }

        /// <summary>
        /// Text ob unbekannter Router
        /// </summary>
        public MViewType<string> TXTUnknownRouterWebUIVisibility { get; set; }

        /// <summary>
        /// Text der Router nicht erkannt wurde
        /// </summary>
        public MViewType<string> TXTCheckRouterWebUIStartBrowserBtn { get; set; }

        /// <summary>
        /// Sichtbarkeit des Buttons WebUIStartBrowser
        /// </summary>
        public MViewType<Visibility> BtnCheckRouterWebUIStartBrowserVisibility { get; set; }

        /// <summary>
        /// Text des Buttons zum Aufruf der WebUI des Routers
        /// </summary>
        public MViewType<string> TXTRouterWebUIStartBrowserBtn { get; set; }

        /// <summary>
        /// Text des Buttons zum Aufruf von AAK
        /// </summary>
        public MViewType<string> TXTRouterAAKStartBtn { get; set; }

        /// <summary>
        /// WLAN Caption
        /// </summary>
        public MViewType<string> TXTWLANCaption { get; set; }

        /// <summary>
        /// WLAN Caption
        /// </summary>
        public MViewType<string> TXTWLANCaptionNoConnection { get; set; }

        /// <summary>
        /// Hinweis ob WLANRouter wrong konfiguriert
        /// </summary>
        public MViewType<string> TXTWrongConfiguredAAKVisibility { get; set; }
#endregion

        #region Weitere Properties, die z.b. eine SichtbarkeitsProperty für die einzelnen Fehlercontroles besitzen

        /// <summary>
        /// Sichtbarkeit der Liste der Netzwerkkarten
        /// </summary>
        public MViewType<Visibility> NWCardsVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit der Verbindungsueberpruefung
        /// </summary>
        public MViewType<Visibility> ConnectionTestVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des PPPoE-Zugangstests
        /// </summary>
        public MViewType<Visibility> PPPoETestVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit der TR64-Infos
        /// </summary>
        public MViewType<Visibility> TR64RouterVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Feldes Nutzerinformationen/Hilfe zum Installationsprozess
        /// </summary>
        public MViewType<Visibility> UserInfoDetailTextVisibility { get; set; }

        /// <summary>
        /// Labeltext des Hinweises, ob der Router fehlerhaft konfiguriert ist
        /// </summary>
        public MViewType<string> TXTWrongConfiguredWebUIVisibility { get; set; }

        /// <summary>
        /// Tooltiptext der NWCardsBar
        /// </summary>
        public MViewType<string> ToolTipTextNWCards { get; set; }

        /// <summary>
        /// Tooltiptext der ConnectionTestBar
        /// </summary>
        public MViewType<string> ToolTipTextConnectionTest { get; set; }

        /// <summary>
        /// Tooltiptext der PPPoETestBar
        /// </summary>
        public MViewType<string> ToolTipTextPPPoETest { get; set; }

        /// <summary>
        /// Tooltiptext der TR64RouterInfosBar
        /// </summary>
        public MViewType<string> ToolTipTextTR64RouterInfos { get; set; }

        /// <summary>
        /// Zustand der Statusbar: true, false oder null
        /// </summary>
        public MViewType<Nullable<Boolean>> StateNWCards { get; set; }

        /// <summary>
        /// Zustand der Statusbar: true, false oder null
        /// </summary>
        public MViewType<Nullable<Boolean>> StateConnectionTest { get; set; }

        /// <summary>
        /// Zustand der Statusbar: true, false oder null
        /// </summary>
        public MViewType<Nullable<Boolean>> StatePPPoETest { get; set; }

        /// <summary>
        /// Zustand der Statusbar: true, false oder null
        /// </summary>
        public MViewType<Nullable<Boolean>> StateTR64MviewType { get; set; }

        /// <summary>
        /// Einträge des PPPoE-Zugangstests
        /// </summary>
        public ObservableCollection<SingleEntry> PPPoEZugangstest { get; set; }

        /// <summary>
        /// RfEntries for  NWCards
        /// </summary>
        public ObservableCollection<SingleEntry> NWCards { get; set; }

        /// <summary>
        /// RfEntries for  ConnectionTest
        /// </summary>
        public ObservableCollection<SingleEntry> ConnectionTest { get; set; }

        /// <summary>
        /// RfEntries for TR064-Router
        /// </summary>
        public ObservableCollection<SingleEntry> TR64RouterObservableCollection { get; set; }

        /// <summary>
        /// Sichtbarkeit des Buttons zur Beantragung von Netzzugang
        /// </summary>
        public MViewType<Visibility> BtnConnectionsVisibility { get; set; }

        /// <summary>
        /// Hinweistext zur Beantragung von Netzzugang
        /// </summary>
        public MViewType<string> TXTConnectionsVisibility { get; set; }

        /// <summary>
        /// Text des Buttons zur Beantragung von Netzzugang
        /// </summary>
        public MViewType<string> TXTConnectionsVisibilityBtn { get; set; }

        /// <summary>
        /// Sichtbarkeit des Aktualisierungsbuttons
        /// </summary>
        public MViewType<Visibility> BtnRefreshInformationVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Button Informationen speichern
        /// </summary>
        public MViewType<Visibility> BtnSaveVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Button Informationen drucken
        /// </summary>
        public MViewType<Visibility> BtnPrintVisibility { get; set; }

        /// <summary>
        /// Status-Property für den Text, welcher vom Benutzer angezeigt werden soll da keine Karten erkannt wurde.
        /// </summary>
        public MViewType<Visibility> TxtBlockLANVisibility { get; set; }

        /// <summary>
        /// Status-Property für den Text, welcher vom Benutzer angezeigt werden soll da keine Verbindung besteht.
        /// </summary>
        public MViewType<Visibility> TxtBlockLANNoCableVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeitsproperty des Errorblocks welcher etwas über ein deaktivierten Adapter aussagt
        /// </summary>
        public MViewType<Visibility> ErrorBlockLANDisabledVisibility { get; set; }

        /// <summary>
        /// Bezeichnung LanAdapterstatus der Zeile
        /// </summary>
        public MViewType<string> TXTLANCaptionAdapterDisabled { get; set; }

        /// <summary>
        /// Bezeichnung LanAdapterstatus der Zeile
        /// </summary>
        public MViewType<string> TXTLANCaptionAdapterDisabledBtn { get; set; }

        /// <summary>
        /// Labeltext des Hinweises, ob TR64 nicht konfiguriert ist
        /// </summary>
        public MViewType<string> TXTNotConfiguredAAKVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeitsproperty des Errorblocks für DHCP Deaktivierung 
        /// </summary>
        public MViewType<Visibility> ErrorBlockLANNoDHCPVisibility { get; set; }

        /// <summary>
        /// Status-Property für den Text, welcher vom Benutzer angezeigt werden soll da keine Karten erkannt wurde.
        /// </summary>
        public MViewType<Visibility> TxtBlockWLANVisibility { get; set; }

        /// <summary>
        /// Status-Property für den Text, welcher vom Benutzer angezeigt werden soll da keine WLAN-Verbindung besteht.
        /// </summary>
        public MViewType<Visibility> TxtBlockWLANNoConnectionVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeitsproperty des Errorblocks welcher etwas über ein deaktivierten Adapter aussagt
        /// </summary>
        public MViewType<Visibility> ErrorBlockWLANDisabledVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeitsproperty des Errorblocks für DHCP Deaktivierung 
        /// </summary>
        public MViewType<Visibility> ErrorBlockWLANNoDHCPVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Hinweises, ob TR64 nicht konfiguriert ist
        /// </summary>
        public MViewType<Visibility> NotConfiguredAAKVisibility { get; set; }

        /// <summary>
        /// Labeltext der auf NOT konfiguriert erkennt, ob die WebUI ggf aufgerufen werden soll
        /// </summary>
        public MViewType<string> TXTNotConfiguredWebUIVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Hinweises, ob die WebUI ggf aufgerufen werden soll
        /// </summary>
        public MViewType<Visibility> NotConfiguredWebUIVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Warnhinweises, ob TR64 fehlerhaft konfiguriert wurde
        /// </summary>
        public MViewType<Visibility> WrongConfiguredAAKVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Warnhinweises, ob TR64 fehlerhaft konfiguriert wurde
        /// </summary>
        public MViewType<Visibility> WrongConfiguredWebUIVisibility { get; set; }

        /// <summary>
        /// Sichtbarkeit des Hinweises, dass ein unbekannter Router auftritt
        /// </summary>
        public MViewType<Visibility> UnknownRouterWebUIVisibility { get; set; }

        #endregion

        /// <summary>
        /// Konstruktor Allgemein
        /// </summary>
        public VMPageConnTest()
        {
            #region Hilfestrings

            // These start empty and are read only when SetHeader2 builds its router texts. The
            // logic class must set them before calling SetHeader2 with a TR-064 or PPPoE-failure
            // case, or the name part of those texts will be empty.
            _strTR64RouterNotConfigured_Modelname = string.Empty; //auch für die Website in Verwendung
            _strTR64RouterWrongConfigured_Modelname = string.Empty; //auch für die Website in Verwendung
            _strTR64RouterPPPoEFailed_Modelname = string.Empty; //auch für die Website in Verwendung
            #endregion

            #region Header 1 und Header 2
            //Zurueckgesetzter Netzzugang
            PageTitle = new MViewType<string>(_header1a);

            //Statuszeile des Hinweises an der Seite
            Header2 = new MViewType<string>(_header2a);

            //Statuszeile des Hinweises an der Seite
            Header2Visibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Warnung Hint  
            Hint = new MViewType<string>(null);

            //Warnung Hint 2 
            Hint2 = new MViewType<string>(null);

            //Statuszeile des Hinweises an der Seite
            Hint2Visibility = new MViewType<Visibility>(Visibility.Collapsed);
            #endregion

            #region dynamische Labeltexte für die NetworkCards

            //Labeltext
            TXTLANCaption = new MViewType<string>(_TXTLANCaption);

            //Labeltext
            TXTLANCaptionNoConnection = new MViewType<string>(_TXTLANNoConnection);

            //Labeltext
            TXTLANCaptionAdapterDHCPDisabled = new MViewType<string>(_TXTAdapterDHCPDisabled);

            //Labeltext
            TXTLANCaptionAdapterDHCPDisabledBtn = new MViewType<string>(_TXTAdapterDHCPDisabledBtn);

            //Labeltext
            TXTWLANCaptionAdapterDHCPDisabled = new MViewType<string>(_TXTAdapterDHCPDisabled);

            //Labeltext
            TXTWLANCaptionAdapterDHCPDisabledBtn = new MViewType<string>(_TXTAdapterDHCPDisabledBtn);

            //Labeltext
            TXTUnknownRouterWebUIVisibility = new MViewType<string>(_TXTUnknownRouterWebUIVisibility);

            //Labeltext
            WrongConfiguredWebUIVisibilityTXT = new MViewType<string>(_TXTWrongConfiguredWebUIVisibility);

            //Labeltext
            TXTWrongConfiguredWebUIVisibility = new MViewType<string>(_TXTWrongConfiguredWebUIVisibility);

            //Labeltext
            TXTWrongConfiguredWebUIVisibilityWebUI = new MViewType<string>(_TXTWrongConfiguredWebUIVisibilityWebUI);

            //Router
            TXTRouterWebUIStartBrowserBtn = new MViewType<string>(_TXTRouterWebUIStartBrowserBtn);

            //Router
            TXTRouterAAKStartBtn = new MViewType<string>(_TXTRouterAAKStartBtn);

            //Fehlertext belegen
            TXTWLANCaption = new MViewType<string>(_TXTWLANCaption);

            //Fehlertext belegen
            TXTWLANCaptionNoConnection = new MViewType<string>(_TXTWLANNoConnection);

            //Fehlertext belegen
            TXTWLANCaptionAdapterDisabled = new MViewType<string>(_TXTAdapterDisabled);

            //Fehlertext belegen
            TXTWLANCaptionAdapterDisabledBtn = new MViewType<string>(_TXTAdapterDisabledBtn);

            //Hinweis ob WLAN-Router wrong konfiguriert ist, muss separat sein!
            TXTWrongConfiguredAAKVisibility = new MViewType<string>(_TXTWrongConfiguredAAKVisibility);

            //Labeltext, das unbekannter Router
            TXTCheckRouterWebUIStartBrowserBtn = new MViewType<string>(_TXTCheckRouterWebUIStartBrowserBtn);

            //Button, ob Browser gestartet wird oder nicht!
            BtnCheckRouterWebUIStartBrowserVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            // The lists are created once and never replaced. Bindings keep pointing at these
            // instances, so they should be filled and emptied in place rather than reassigned.
            PPPoEZugangstest = new ObservableCollection<SingleEntry>();

            NWCards = new ObservableCollection<SingleEntry>();

            ConnectionTest = new ObservableCollection<SingleEntry>();

            TR64RouterObservableCollection = new ObservableCollection<SingleEntry>(); 
            #endregion

            #region Foldbsammlung

            //Anzeige der Liste der Netzwerkkarten
            NWCardsVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Anzeige der Verbindungsueberpruefung
            ConnectionTestVisibility = new MViewType<Visibility>(Visibility.Visible);

            //Anzeige der PPPoE-Zugangstest
            PPPoETestVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Anzeige der TR64-Infos
            TR64RouterVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Anzeige der Nutzerinformationen
            UserInfoDetailTextVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Toolltipp der NWKartenbar
            ToolTipTextNWCards = new MViewType<string>(null);

            //Toolltipp der ConnectionTestbar
            ToolTipTextConnectionTest = new MViewType<string>(null);

            //Toolltipp der PPPoETestbar
            ToolTipTextPPPoETest = new MViewType<string>(null);

            //Toolltipp der TR64-Infobar
            ToolTipTextTR64RouterInfos = new MViewType<string>(null);

            //Überprüfung des NWK-Status
            StateNWCards = new MViewType<Nullable<bool>>();

            //Überprüfung des ConnTest-Status
            StateConnectionTest = new MViewType<Nullable<bool>>();

            //Überprüfung des PPPoEZugangs-Status
            StatePPPoETest = new MViewType<Nullable<bool>>();

            //Überprüfung des TR64-Status
            StateTR64MviewType = new MViewType<Nullable<bool>>();

            //Aussage zur Beantragung von Netzzugang
            BtnConnectionsVisibility = new MViewType<Visibility>(Visibility.Collapsed );

            //Aussage zur Beantragung von Netzzugang
            TXTConnectionsVisibility = new MViewType<string>(_TXTConnectionsVisibility);

            //Aussage zur Beantragung von Netzzugang
            TXTConnectionsVisibilityBtn = new MViewType<string>(_TXTConnectionsVisibilityBtn);

            //Button Aktuell aktualisieren
            BtnRefreshInformationVisibility = new MViewType<Visibility>(Visibility.Visible);

            //Button Informationen speichern
            BtnSaveVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Button Informationen drucken
            BtnPrintVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Block zur Erkennung von LAN-Verbindungsfehlern, Kein LAN bekannt, Hinweis auf USB-LAN-Adapter!
            TxtBlockLANVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Block zur Erkennung von LAN-Verbindungsfehlern, Kein LAN gefunden, aber USB-LAN-Adapter
            TxtBlockLANNoCableVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf deaktivierten LAN Adapter
            ErrorBlockLANDisabledVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf deaktivierten LAN Adapter
            TXTLANCaptionAdapterDisabled = new MViewType<string>(_TXTAdapterDisabled);

            //Hinweis auf deaktivierten LAN Adapter
            TXTLANCaptionAdapterDisabledBtn = new MViewType<string>(_TXTAdapterDisabledBtn);

            //Hinweis auf DHCP Fehler (Deaktivierung)
            ErrorBlockLANNoDHCPVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Block zur Erkennung von WLAN-Verbindungsfehlern, Kein WLAN bekannt, Hinweis auf USB-LAN-Adapter!
            TxtBlockWLANVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Block zur Erkennung von WLAN-Verbindungsfehlern, Kein WLAN gefunden, aber USB-WLAN-Adapter
            TxtBlockWLANNoConnectionVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf deaktivierten WLAN Adapter
            ErrorBlockWLANDisabledVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf DHCP Fehler (Deaktivierung)
            ErrorBlockWLANNoDHCPVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf Fehldkonfiguration
            NotConfiguredAAKVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Labeltext des Hinweises, ob TR64 nicht konfiguriert ist
            TXTNotConfiguredAAKVisibility = new MViewType<string>(_TXTNotConfiguredAAKVisibility);

            //Labeltext des Routers der WebUI unterstüzt
            TXTNotConfiguredWebUIVisibility = new MViewType<string>(_TXTNotConfiguredWebUIVisibility);

            //Hinweis auf den Aufruf der WebUI
            NotConfiguredWebUIVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf Fehldkonfiguration
            WrongConfiguredAAKVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis auf Fehldkonfiguration
            WrongConfiguredWebUIVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            //Hinweis ob unbekannter Router
            UnknownRouterWebUIVisibility = new MViewType<Visibility>(Visibility.Collapsed); 
            #endregion

            #region Commands definieren

            // Each binding only takes effect once the view adds it to a CommandBindings
            // collection. The routed command then finds this handler while it routes through the
            // element tree.
            BindingCMDRefreshInformation = new CommandBinding(CMDRefreshInformation);
            BindingCMDRefreshInformation.Executed += BindingCMDRefreshInformation_Executed;

            BindingCMDPrintInformation = new CommandBinding(CMDPrintInformation);
            BindingCMDPrintInformation.Executed += BindingCMDPrintInformation_Executed;

            BindingCMDExportInformation = new CommandBinding(CMDExportInformation);
            BindingCMDExportInformation.Executed += BindingCMDExportInformation_Executed;
            
            BindingCMDEnableAdapter = new CommandBinding(CMDEnableAdapter);
            BindingCMDEnableAdapter.Executed += BindingCMDEnableAdapter_Executed;

            BindingCMDEnableDHCP = new CommandBinding(CMDEnableDHCP);
            BindingCMDEnableDHCP.Executed += BindingCMDEnableDHCP_Executed;

            BindingCMDStartAAKRouter = new CommandBinding(CMDStartAAKRouter);
            BindingCMDStartAAKRouter.Executed += BindingCMDStartAAKRouter_Executed;

            BindingCMDStartRouterWebUI = new CommandBinding(CMDStartRouterWebUI);
            BindingCMDStartRouterWebUI.Executed += BindingCMDStartRouterWebUI_Executed; 
            #endregion
        }
        /// <summary>
        /// Zugehörige Logikklasse der Seite
        /// </summary>
        public VMLPageConnTest vml
        {
            // Looked up again on each access through the base class rather than stored. Every
            // command handler goes through it, so it must return an instance once commands can
            // fire.
            get { return GetVML<VMLPageConnTest>(); }
        }

        #region Commands Properties
        /// <summary>
        /// Command-Binding zum Aktualisieren der Informationen
        /// </summary>
        public CommandBinding BindingCMDRefreshInformation { get; private set; }

        /// <summary>Erneuert die Darstellung der Informationen </summary>
        private void BindingCMDRefreshInformation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The refresh button starts the connection test again rather than just reloading the
            // displayed data.
            vml.OnCMDConnectionTest();
        }

        /// <summary>
        /// Command-Binding zum Drucken der Informationen
        /// </summary>
        public CommandBinding BindingCMDPrintInformation { get; private set; }

        /// <summary>Druckt die Informationen </summary>
        private void BindingCMDPrintInformation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDPrintInformation();
        }

        /// <summary>
        /// Command-Binding zum Exportieren der Informationen
        /// </summary>
        public CommandBinding BindingCMDExportInformation { get; private set; }

        /// <summary>Exportiert die Informationen </summary>
        private void BindingCMDExportInformation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDExportInformation();
        }

        /// <summary>
        /// Command Property 
        /// </summary>
        public CommandBinding BindingCMDEnableAdapter { get; private set; }

        /// <summary>
        /// Execute der Command-Bindings
        /// </summary>
        void BindingCMDEnableAdapter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDEnableAdapter();
        }

        /// <summary>
        /// Command Property
        /// </summary>
        public CommandBinding BindingCMDEnableDHCP { get; private set; }

        /// <summary>
        /// Execute der Command-Bindings
        /// </summary>
        void BindingCMDEnableDHCP_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDEnableDHCP();
        }

        /// <summary>
        /// Command Property
        /// </summary>
        public CommandBinding BindingCMDStartAAKRouter { get; private set; }

        /// <summary>
        /// Execute der Command-Bindings
        /// </summary>
        void BindingCMDStartAAKRouter_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDStartAAKRouter();
        }

        /// <summary>
        /// Command Property
        /// </summary>
        public CommandBinding BindingCMDStartRouterWebUI { get; private set; }

        /// <summary>
        /// Execute der Command-Bindings
        /// </summary>
        void BindingCMDStartRouterWebUI_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OnCMDStartRouterWebUI();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Clears Header2, Hint and Hint2 before setting the title, so it must run before
        /// SetHeader2 and before the PPPoE description overload. Calling it afterwards wipes the
        /// texts they set. Visibility flags are not reset here, so blocks shown by an earlier
        /// SetHeader2 stay visible.
        /// </summary>
        public void SetHeader1(ConnectionTestHeader1 value)
        {
            //Löschen der letzten
            Header2.Value = "";
            Hint.Value = "";
            Hint2.Value = "";

            //ENDspezifische
            switch (value)
            {
                // Breaked1a has its own title text, unlike the reset state whose title is the
                // constructor default.
                case ConnectionTestHeader1.NotYetTested1a:          PageTitle.Value =  _header1a;  break;
                case ConnectionTestHeader1.Breaked1a:               PageTitle.Value =  _header1a2; break;
                case ConnectionTestHeader1.Testing1b:               PageTitle.Value =  _header1b;  break;
                case ConnectionTestHeader1.TestSuccessful1c:        PageTitle.Value =  _header1c;  break;
                case ConnectionTestHeader1.TestNOTSuccessful1d:     PageTitle.Value =  _header1d;  break;
                case ConnectionTestHeader1.AlreadyOnline1e:         PageTitle.Value =  _header1e;  break;

            }
        }

        /// <summary>
        /// Each case writes only the values it names and leaves everything else as it was. Calls
        /// therefore add up: a block made visible by one case stays visible after a later call with
        /// another case. An enum value without a case here, such as ErrorPPPoEOK_NoConfigRouter,
        /// changes nothing at all.
        /// </summary>
        public void SetHeader2(ConnectionTestHeader2 value)
        {
            //ENDspezifische
            switch (value)
            {
                // NoResults10 collapses the network access button that case 5 may have shown.
                case ConnectionTestHeader2.NoResults10:
                    Header2.Value =  _header2a;
                    BtnConnectionsVisibility.Value = Visibility.Collapsed;
                    break;

                // Only this case makes the network access button visible. Cases 10 and 2 collapse
                // it again, and all other cases leave it as it is.
                case ConnectionTestHeader2.PPPoEOKNoRouter5:
                    Header2.Value =  _header2c;
                    BtnConnectionsVisibility.Value = Visibility.Visible;
                    break;

                case ConnectionTestHeader2.NoErrorOnline1:
                    Header2.Value =  _header2Online;
                    // Hidden, unlike Collapsed, keeps the button's layout space, so the rest of
                    // the page does not shift. No code in this class sets the button back to
                    // Visible.
                    BtnRefreshInformationVisibility.Value = Visibility.Hidden;
                    break;

                // Case 2 replaces Hint with the no-adapter text and hides the network access
                // button.
                case ConnectionTestHeader2.ErrorNoAdapter2:
                    Header2.Value =  _header2dErrNoAdapter;
                    Hint.Value =     _hintdErrNoAdapter;
                    BtnConnectionsVisibility.Value = Visibility.Collapsed;
                    break;

                case ConnectionTestHeader2.ErrorNoLink3:
                    Header2.Value =  _header2dErrNoLink;
                    // Hides Hint2, but the Hint2 text itself is not cleared here. It is empty only
                    // if SetHeader1 ran first.
                    Hint2Visibility.Value = Visibility.Collapsed;
                    Hint.Value =     _hintmoreReason;
                    break;

                case ConnectionTestHeader2.ErrorPPPoENoRouter4:
                    Header2.Value =  _header2dErrPPPoENoRouter;
                    Hint.Value =     _hintmoreReason;
                    Hint2.Value =    _hintd2ErrPPPoENoRouter;
                    // Hint2 starts Collapsed, so cases that fill Hint2 must also make it visible.
                    Hint2Visibility.Value = Visibility.Visible;
                    break;

                // Shows both the WebUI block and the AAK block. Neither is collapsed anywhere in
                // this class except at construction.
                case ConnectionTestHeader2.ErrorTR64RouterNotConfigured7a:
                    Header2.Value =                     _hintErrPPPoEOKTR64RouterNotConfigured;
                    // The shown text is built as: base text, TXTRouterWebUITestName, model name,
                    // TXTRouterWebUITestName2. The model name defaults to an empty string, so it
                    // must be set before this call. For example, with model "X1" the text becomes
                    // base + name prefix + "X1" + name suffix. With an empty model name the two
                    // name parts end up directly next to each other.
                    TXTNotConfiguredWebUIVisibility.Value =    _TXTNotConfiguredWebUIVisibility + SConnTestPage.TXTRouterWebUITestName + _strTR64RouterNotConfigured_Modelname + SConnTestPage.TXTRouterWebUITestName2 ;
                    NotConfiguredWebUIVisibility.Value = Visibility.Visible;
                    NotConfiguredAAKVisibility.Value = Visibility.Visible;
                    break;

                case ConnectionTestHeader2.ErrorTR64RouterWrongConfigured6:
                    // Same pattern as the not-configured case, using the wrongly-configured model
                    // name, with "?" appended. The heading and the WebUI label get identical
                    // tails, so both need updating together if the wording changes.
                    Header2.Value =                     _TXTWrongConfiguredWebUIVisibility + SConnTestPage.TXTRouterWebUITestName + _strTR64RouterWrongConfigured_Modelname + SConnTestPage.TXTRouterWebUITestName2 + "?";
                    TXTWrongConfiguredWebUIVisibilityWebUI.Value =      _TXTWrongConfiguredWebUIVisibilityWebUI + SConnTestPage.TXTRouterWebUITestName + _strTR64RouterWrongConfigured_Modelname + SConnTestPage.TXTRouterWebUITestName2 + "?";
                    WrongConfiguredWebUIVisibility.Value = Visibility.Visible;

                    // Shows the AAK block for the wrongly-configured router in addition to the
                    // WebUI block.
                    WrongConfiguredAAKVisibility.Value =   Visibility.Visible;
                    break;

                case ConnectionTestHeader2.ErrorTR64RouterAAKFailed7b:
                    Header2.Value =               _header2ErrPPPoEOKTR64RouterAAKFailed;
                    Hint.Value =                  _hintErrPPPoEOKTR64RouterAAKFailed;
                    // The AAK-failed case reuses the wrongly-configured WebUI block and adds no
                    // model name to its heading.
                    WrongConfiguredWebUIVisibility.Value = Visibility.Visible;
                    break;

                case ConnectionTestHeader2.ErrorPPoEFailedAndTR64RouterFailed9a:
                    Header2.Value =             _header2ErrPPPoEFailedANDRouterFailed;
                    // Header2Visibility starts Collapsed, and in this method only this case shows
                    // it and only case 8 collapses it again. Other cases fill Header2 without
                    // changing whether it is shown.
                    Header2Visibility.Value = Visibility.Visible;
                    Hint.Value =                _hintmoreReason;
                    // Hint2 is built as PartA, then the name text, then the PPPoE-failed model
                    // name, then the name text again, then PartB. PartA and PartB already contain
                    // their own line breaks, so no separators are added here.
                    Hint2.Value =               _hint2ErrPPPoEFailedANDTR64RouterFailed_PartA + SConnTestPage.TXTRouterWebUITestName + _strTR64RouterPPPoEFailed_Modelname + SConnTestPage.TXTRouterWebUITestName + _hint2ErrPPPoEFailedANDTR64RouterFailed_PartB;
                    Hint2Visibility.Value =  Visibility.Visible;
                    // The browser button is shown only in the two PPPoE-failure cases. It starts
                    // Collapsed and is never collapsed again here.
                    BtnCheckRouterWebUIStartBrowserVisibility.Value = Visibility.Visible;
                    break;

                case ConnectionTestHeader2.ErrorPPPoEOKUnknownRouter8:
                    // This case sets no Header2 text. The second heading is collapsed and only the
                    // unknown-router block is shown, so whatever text Header2 held before stays in
                    // place unseen.
                    Header2Visibility.Value = Visibility.Collapsed;
                    UnknownRouterWebUIVisibility.Value = Visibility.Visible;
                    break;

                case ConnectionTestHeader2.ErrorPPoEFailedAndUnknownRouterFailed9b:
                    // The unknown-router variant uses the same heading text as the TR-064 failure
                    // case. Its hint is fixed at construction and contains no model name.
                    Header2.Value =                         _header2ErrPPPoEFailedANDUnknownRouter;
                    Hint.Value =                            _hintmoreReason;
                    Hint2.Value =                           _hint2ErrPPPoEFailedANDUnknownRouter; 
                    Hint2Visibility.Value =                 Visibility.Visible;
                    // Same button and Hint2 handling as case 9a, so both cases must stay in step
                    // when the layout changes.
                    BtnCheckRouterWebUIStartBrowserVisibility.Value = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Setzt die zweite Kopfzeile auf die Fehlerbeschreibung des PPPoE-Tests
        /// </summary>
        /// <param name="_PPPoETestErrorDescription">Fehlerbeschreibung</param>
        internal void SetHeader2(string _PPPoETestErrorDescription)
        {
            // Overwrites only Header2 with the PPPoE test's own error text. Hint, Hint2 and all
            // visibility flags are left as they are.
            Header2.Value = _PPPoETestErrorDescription;
        }

        /// <summary>
        ///     Netzwerkkartenkontrollen werden wieder geloescht
        /// </summary>
        public void Clear(bool isWLAN)
        {
            // Resets only one adapter kind per call. It should run before
            // SetNetworkAdapterErrorVisibility, because that method only ever turns blocks on and
            // never collapses the blocks left over from an earlier state.
            if(isWLAN)
            {
                TxtBlockWLANVisibility.      Value = Visibility.Collapsed;
                TxtBlockWLANNoConnectionVisibility. Value = Visibility.Collapsed;
                ErrorBlockWLANDisabledVisibility.   Value = Visibility.Collapsed;
                ErrorBlockWLANNoDHCPVisibility.     Value = Visibility.Collapsed;
                return;
            }

            TxtBlockLANVisibility.        Value = Visibility.Collapsed;
            TxtBlockLANNoCableVisibility. Value = Visibility.Collapsed;
            ErrorBlockLANDisabledVisibility.   Value = Visibility.Collapsed;
            ErrorBlockLANNoDHCPVisibility.     Value = Visibility.Collapsed;
        }

        /// <summary>
        /// Zeigt die Fehlermeldung zum LAN- bzw. WLAN-Adapter an
        /// </summary>
        public void SetNetworkAdapterErrorVisibility(bool IsWLAN, ConnTestAdapterErrorStates error)
        {
            // The outer LAN or WLAN block is shown before the state is checked, so it becomes
            // visible even for OK.
            if (IsWLAN)
            {
                TxtBlockWLANVisibility.Value = Visibility.Visible;
            }
            else
            {
                TxtBlockLANVisibility.Value = Visibility.Visible;
            }
            // The WLAN caption texts are reset to their defaults on every call, for LAN as well as
            // for WLAN.
            TXTWLANCaptionAdapterDisabled.Value = _TXTAdapterDisabled;
            TXTWLANCaptionAdapterDHCPDisabled.Value = _TXTAdapterDHCPDisabled;

            switch (error)
            {
                // OK, and any value with no case, returns here. Only the outer block is then made
                // visible, and no error block inside it.
                default:
                    return;

                case ConnTestAdapterErrorStates.NOTConnected:
                    if (IsWLAN)
                    {
                        TxtBlockWLANNoConnectionVisibility.Value = Visibility.Visible;
                    }
                    else
                    {
                        TxtBlockLANNoCableVisibility.Value = Visibility.Visible;
                    }
                    break;

                case ConnTestAdapterErrorStates.Disabled:
                    if (IsWLAN)
                    {
                        ErrorBlockWLANDisabledVisibility.Value = Visibility.Visible;
                    }
                    else
                    {
                        ErrorBlockLANDisabledVisibility.Value = Visibility.Visible;
                    }
                    break;

                case ConnTestAdapterErrorStates.DHCPDisabled:
                    if (IsWLAN)
                    {
                        ErrorBlockWLANNoDHCPVisibility.Value = Visibility.Visible;
                    }
                    else
                    {
                        ErrorBlockLANNoDHCPVisibility.Value = Visibility.Visible;
                    }
                    break;
            }
        } 
        #endregion
    }
}
