namespace BELVOLIA.Shared.MView
{
    /// <summary>Texts of the connect, disconnect, edit and delete functions ({0}, {1}: values filled in by the caller).</summary>
    internal static class Resources
    {
        public const string PROMPT_TITLE = "Netzmanager";
        public const string PLEASE_NOTE = "Bitte beachten";
        /// <summary>Dial DLL a profile has when it uses none of its own.</summary>
        public const string NO_CUSTOM_DIAL_DLL = "(unbekannt)";
        /// <summary>{0}: profile, {1}: dial DLL.</summary>
        public const string TT_RAS_NO_DIAL_DLL = "Die Verbindung \"{0}\" verwendet das Einwahlprogramm \"{1}\", das nicht gefunden wurde.";
        /// <summary>{0}: profile, {1}: dial DLL.</summary>
        public const string TT_RAS_NO_CUSTOM_DIALER = "Die Verbindung \"{0}\" wird mit dem Einwahlprogramm \"{1}\" aufgebaut und kann hier nicht bearbeitet werden.";
        /// <summary>{0}: profile.</summary>
        public const string TT_RAS_EDIT_FAILED = "Die Verbindung \"{0}\" konnte nicht bearbeitet werden.";
        /// <summary>{0}: connection.</summary>
        public const string TT_DELETE_CONN = "Möchten Sie die Verbindung \"{0}\" löschen?";
        /// <summary>{0}: connection, {1}: error.</summary>
        public const string TT_DELETE_CONN_INF_FAILED = "Die Verbindung \"{0}\" konnte nicht gelöscht werden (Fehler {1}).";
        /// <summary>{0}: profile, {1}: error.</summary>
        public const string TT_DELETE_CONN_WLAN_FAILED = "Das WLAN-Profil \"{0}\" konnte nicht gelöscht werden (Fehler {1}).";
        public const string TT_DELETE_TMHS_CREDENTIALS = "Die gespeicherten HotSpot-Zugangsdaten werden gelöscht.";
        public const string DIAL_BSSID_FAILED = "Die Verbindung mit dem Funknetz konnte nicht hergestellt werden.";
        /// <summary>{0}: profile, {1}: reason.</summary>
        public const string TT_DIAL_MISMATCHPROFILE = "Das WLAN-Profil \"{0}\" passt nicht zum gewählten Funknetz ({1}). Soll trotzdem verbunden werden?";
        public const string WLAN_MATCHING_SSID_IS_INVALID = "der Netzwerkname des Profils ist ungültig";
        public const string WLAN_MATCHING_SSID_IS_BSSID = "das Profil gilt nur für einen bestimmten Zugangspunkt";
        public const string WLAN_MATCHING_SSID_IS_MANUALLY = "das Profil wird nur von Hand verbunden";
        public const string WLAN_MATCHING_SSID_IS_HIDDEN = "das Profil gilt für ein verstecktes Funknetz";
        /// <summary>{0}: connection.</summary>
        public const string PROFILE_TERMINATE_FAILED = "Die Verbindung \"{0}\" konnte nicht getrennt werden.";
        /// <summary>{0}: profile.</summary>
        public const string WLAN_PROFILE_DISCONNECT_FAILED = "Die WLAN-Verbindung \"{0}\" konnte nicht getrennt werden.";
    }
}
