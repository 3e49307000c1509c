namespace BELVOLIA.Pages.PageConnTest
{
    /// <summary>Texts of the connection test page (headings, hints, button and caption texts).</summary>
    internal static class SConnTestPage
    {
        public const string TXTHeader1a = "Der Verbindungstest wurde noch nicht durchgeführt.";
        public const string TXTHeader1a2 = "Der Verbindungstest wurde abgebrochen.";
        public const string TXTHeader1b = "Der Verbindungstest läuft ...";
        public const string TXTHeader1c = "Der Verbindungstest war erfolgreich.";
        public const string TXTHeader1d = "Der Verbindungstest war nicht erfolgreich.";
        public const string TXTHeader1e = "Sie sind bereits mit dem Internet verbunden.";
        public const string TXTHeader2a = "Es liegen noch keine Ergebnisse vor.";
        public const string TXTHeader2Online = "Ihre Internetverbindung ist in Ordnung.";
        public const string TXTHeader2c = "Die Verbindung zum Internet konnte hergestellt werden.";
        public const string TXTHeader2adErrNoAdapter = "Es wurde kein aktiver Netzwerkadapter gefunden.";
        public const string TXTHintErrNoAdapter = "Bitte prüfen Sie, ob Ihr Netzwerkadapter eingeschaltet und richtig installiert ist.";
        public const string TXTHeader2dErrNoLink = "Der Netzwerkadapter hat keine Verbindung.";
        public const string TXTHintmoreReason = "Bitte prüfen Sie Kabel und Stecker zwischen Computer, Router und Anschlussdose.";
        public const string TXTHeader2dErrPPoENoRouter = "Es konnte keine DSL-Verbindung aufgebaut werden.";
        public const string TXTHintErrPPoENoRouter = "Der Testaufbau der DSL-Verbindung ist fehlgeschlagen und es wurde kein Router gefunden.";
        public const string TXTHintErrPPoENoRouterExtra = "Bitte prüfen Sie die Verkabelung Ihres DSL-Anschlusses.";
        public const string TXTHint2ErrPPPoEOKTR64RouterNotConfigured = "Ihr DSL-Anschluss funktioniert, aber Ihr Router ist noch nicht für den Internetzugang eingerichtet.";
        public const string TXTHeader2ErrPPPoEOKTR64RouteraAAKFailed = "Ihr DSL-Anschluss funktioniert, ";
        public const string TXTHeader2ErrPPPoEOKTR64RouteraAAKFailed2 = "aber die automatische Einrichtung des Routers ist fehlgeschlagen.";
        public const string TXTHint2ErrPPPoEOKTR64RouteraAAKFailed = "Bitte richten Sie den Router über seine Benutzeroberfläche ein.";
        public const string TXTHeader2ErrPPPoEFailedAndTR64RouterFailed = "Weder über den Computer noch über den Router ist eine Internetverbindung möglich.";
        public const string TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTA = "Der Testaufbau der DSL-Verbindung ist fehlgeschlagen. ";
        public const string TXTHint2ErrPPPoEFailedAndTR64RouterFailed_PARTB = "Bitte prüfen Sie die Zugangsdaten in Ihrem Router.";
        public const string TXTRouterWebUITestName = " \"";
        public const string TXTRouterWebUITestName2 = "\"";
        public const string TXTLANCaption = "LAN-Verbindung";
        public const string TXTLANNoConnection = "Es besteht keine LAN-Verbindung.";
        public const string TXTWLANCaption = "WLAN-Verbindung";
        public const string TXTWLANNoConnection = "Es besteht keine WLAN-Verbindung.";
        public const string TXTWLANNoConnection2 = "Bitte prüfen Sie, ob WLAN an Ihrem Computer eingeschaltet ist.";
        public const string TXTWLANNoConnection3 = "Verbinden Sie sich anschließend mit Ihrem Funknetzwerk.";
        public const string TxtAdapterDisabled = "Der Netzwerkadapter ist deaktiviert.";
        public const string TxtAdapterDisabledBtn = "Netzwerkadapter aktivieren";
        public const string TxtAdapterDHCPDisabled = "Der Netzwerkadapter bezieht seine IP-Adresse nicht automatisch (DHCP ist ausgeschaltet).";
        public const string TxtAdapterDHCPDisabledBtn = "DHCP einschalten";
        public const string TxtRouterAAKStartBtn = "Automatische Einrichtung starten";
        public const string TxtUnknownRouterWebUIVisibility = "Ihr Router ist dem Netzmanager nicht bekannt. Bitte prüfen Sie seine Einstellungen über seine Benutzeroberfläche.";
        public const string TxtWrongConfiguredWebUIVisibility = "Sind die Zugangsdaten Ihres Routers";
        public const string TxtWrongConfiguredWebUIVisibilityWebUI = "Bitte prüfen Sie die Zugangsdaten Ihres Routers";
        public const string TxtNotConfiguredWebUIVisibility = "Bitte richten Sie den Internetzugang Ihres Routers ein";
        public const string StartconnectionsVisibility = "Bitte bauen Sie eine Internetverbindung auf.";
        public const string StartconnectionsVisibilityBtn = "Verbindung herstellen";
        public const string TxtCheckRouterWebUIStartBrowserBtn = "Router-Einstellungen prüfen";
        public const string TxtRouterWebUIStartBrowserBtn = "Benutzeroberfläche des Routers öffnen";
    }

    /// <summary>Texts of the connection test's results, report, progress and file dialogs.</summary>
    internal static class UserInterface
    {
        public const string ErrorMsgBoxTitle = "Netzmanager - Fehler";
        public const string RouterType = "Routertyp";
        public const string Modell = "Modell";
        public const string Serialnumber = "Seriennummer";
        public const string ConnTest_TrafficLightAllOK = "Alle Prüfungen waren erfolgreich.";
        public const string ConnTest_TrafficLightNotAllOK = "Nicht alle Prüfungen waren erfolgreich.";
        public const string ConnTest_TrafficLightOK = "In Ordnung";
        public const string ConnTest_PhaseMachineCheckAdapterPPPEntry = "Testaufbau der DSL-Verbindung (PPPoE)";
        public const string ConnTest_PhaseMachineCheckAdapterPPPExceptionEntry = "Der Testaufbau der DSL-Verbindung ist abgebrochen: ";
        public const string ConnTest_TrafficLightLANNetworkEntry = "Netzwerkadapter";
        public const string ConnTest_NoNetworkAdapterConnection = "Der Netzwerkadapter hat keine Verbindung.";
        public const string ConnTest_ErrorNoLocalNetworkAdapter = "Es wurde kein Netzwerkadapter gefunden.";
        public const string ConnTest_TrafficLightRouterEntry = "Router";
        public const string ConnTest_TrafficLightRouterEntryConnectionStatus = "Verbindungsstatus";
        public const string ConnTest_TrafficLightRouterEntryLastConnectionError = "Letzter Verbindungsfehler";
        public const string ConnTest_TrafficLightRouterEntryVersion = "Firmware-Version";
        public const string ConnTest_TrafficLightRouterMviewAllOK = "Der Router ist mit dem Internet verbunden.";
        public const string ConnTest_TrafficLightRouterMviewNotAllOK = "Der Router ist nicht mit dem Internet verbunden.";
        public const string ConnTest_TrafficLightNoRouterDetected = "Es wurde kein Router gefunden.";
        public const string ConnTest_TrafficLightIPEntry = "IP-Verbindung";
        public const string ConnTest_ProgressText = "Der Verbindungstest läuft. Bitte warten ...";
        public const string ConnTest_PPPoETestDialFailed = "Der Testaufbau der DSL-Verbindung ist fehlgeschlagen.";
        public const string ConnTest_PPPoETestIntitializationFailedWith = "Die DSL-Testverbindung konnte nicht eingerichtet werden: ";
        public const string ConnTest_ProgressGetNetworkAdapter = "Netzwerkadapter werden ermittelt ...";
        public const string ConnTest_ProgressTR64PhoneConnectTest = "Der Router wird geprüft ...";
        public const string ConnTest_PrintJobName = "Netzmanager Verbindungstest";
        public const string ConnTest_PrintPageName = "Netzmanager Verbindungstest";
        public const string ConnTest_SaveFileTitle = "Ergebnis des Verbindungstests speichern";
        public const string ConnTest_SaveFileFilter = "Textdateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
        public const string ConnTest_StartBrowserEnterURLForWebui = "about:blank";
        public const string ConnTest_InformationFromLocalPC = "Informationen von diesem Computer";
        public const string ConnTest_ConnectionTestOrProviderTest = "Verbindungstest";
        public const string ConnTest_PPPoEAccessText = "DSL-Zugang (PPPoE)";
        /// <summary>{0}: state of the section.</summary>
        public const string ConnTest_MacroForSectionDescription = " - {0}\r\n";
        /// <summary>{0}: state of the entry.</summary>
        public const string ConnTest_MacroForQuestionMarkWithColon = "  [{0}] ";
        public const string ConnTest_SectionStateIsGoodText = "in Ordnung";
        public const string ConnTest_SectionStateIsBadText = "fehlerhaft";
        public const string ConnTest_Space = "    ";
        public const string ConnTest_DeviceTestDslRouterWithTR064 = "Gerätetest (DSL-Router)";
    }
}
