namespace BELVOLIA.Properties
{
    /// <summary>The program's texts of the shares and home-LAN pages ({0}, {1}: values filled in by the caller).</summary>
    internal static class Resources
    {
        public static string ProductName { get { return "Netzmanager"; } }

        public static string WindowsXPMountFailure { get { return "Windows XP kann diese Freigabe nicht als Laufwerk verbinden."; } }
        public static string DeviceInUse { get { return "Das Laufwerk wird gerade verwendet."; } }
        public static string Check_if_the_source_host_is_online { get { return "Bitte prüfen Sie, ob der Rechner mit der Freigabe eingeschaltet und erreichbar ist."; } }
        public static string Please_check_your_UAC_settings { get { return "Bitte prüfen Sie die Einstellungen der Benutzerkontensteuerung."; } }
        public static string Please_check_the_following_error_code { get { return "Bitte prüfen Sie den folgenden Fehlercode."; } }
        public static string CanNotComplete { get { return "Der Vorgang konnte nicht abgeschlossen werden."; } }
        public static string OpenFiles { get { return "Auf dem Laufwerk sind noch Dateien geöffnet."; } }
        /// <summary>{0}: cause, {1}: error code.</summary>
        public static string MsgBoxTextMountFailure { get { return "Die Freigabe konnte nicht als Laufwerk verbunden werden.\n\n{0}\n\nFehlercode: {1}"; } }
        /// <summary>{0}: drive.</summary>
        public static string MsgBoxTextUnMountConfirm { get { return "Möchten Sie die Verbindung des Laufwerks {0} trennen?"; } }
        /// <summary>{0}: cause, {1}: error code.</summary>
        public static string MsgBoxTextUnMountFailure { get { return "Die Verbindung des Laufwerks konnte nicht getrennt werden.\n\n{0}\n\nFehlercode: {1}"; } }

        public static string StopOwnShare { get { return "Freigaben dieses Computers deaktivieren"; } }
        public static string StopOwnShareTooltip { get { return "Datei- und Druckerfreigabe dieses Computers ausschalten"; } }
        public static string StartOwnShare { get { return "Freigaben dieses Computers aktivieren"; } }
        public static string StartOwnShareTooltip { get { return "Datei- und Druckerfreigabe dieses Computers einschalten"; } }
        public static string GettingSharingState { get { return "Der Freigabestatus wird ermittelt. Bitte warten ..."; } }
        public static string Setting { get { return "Die Einstellung wird vorgenommen. Bitte warten ..."; } }
        /// <summary>{0}: share name.</summary>
        public static string ChangeShareAccessRightsToReadWrite { get { return "Sollen andere Benutzer in der Freigabe \"{0}\" lesen und schreiben dürfen?"; } }
        /// <summary>{0}: share name.</summary>
        public static string ChangeShareAccessRightsToRead { get { return "Sollen andere Benutzer in der Freigabe \"{0}\" nur lesen dürfen?"; } }
        public static string Changing_ACL { get { return "Die Zugriffsrechte der Freigabe werden geändert. Bitte warten ..."; } }
        /// <summary>{0}: share name.</summary>
        public static string DeleteShareConfirm { get { return "Möchten Sie die Freigabe \"{0}\" entfernen?"; } }
        public static string Deleting_share { get { return "Die Freigabe wird entfernt. Bitte warten ..."; } }
        /// <summary>{0}: description of the error.</summary>
        public static string GeneralErrorMsg { get { return "Es ist ein Fehler aufgetreten: {0}"; } }
        /// <summary>{0}: printer name.</summary>
        public static string DeletePrinterConfirm { get { return "Möchten Sie die Freigabe des Druckers \"{0}\" entfernen?"; } }
        public static string Deleting_printer { get { return "Die Druckerfreigabe wird entfernt. Bitte warten ..."; } }
        public static string StopFileSharingAndFirewallOpeningConfirm { get { return "Die Datei- und Druckerfreigabe wird ausgeschaltet und die Firewall für Freigaben geschlossen. Fortfahren?"; } }
        public static string StartFileSharingAndFirewallClosingConfirm { get { return "Die Datei- und Druckerfreigabe wird eingeschaltet und die Firewall für Freigaben im privaten Netzwerk geöffnet. Fortfahren?"; } }
        public static string FileSharingAndFirewallSettingDone { get { return "Die Einstellungen für Freigaben und Firewall wurden vorgenommen."; } }
        public static string Own_Share { get { return "Eigene Freigabe"; } }
        public static string URL { get { return "Pfad: "; } }
        public static string XpDefaultSharingEnableHappening { get { return "Für Freigaben muss die einfache Dateifreigabe von Windows XP eingeschaltet werden. Jetzt einschalten?"; } }
        public static string Status_Unavailable { get { return "nicht verfügbar"; } }
        public static string Status_Available { get { return "verfügbar"; } }
        public static string Status_Inaccessible { get { return "kein Zugriff"; } }

        public static string PageConnCNfLANSearch_Title { get { return "Verbindung \""; } }
        public static string PageConnCNfLANSearch_Title_After { get { return "\" einrichten"; } }
    }
}
