namespace BELVOLIA
{
    /// <summary>Texts of the hotspot search menu and the powerline states.</summary>
    internal static class Resource
    {
        public const string Page_HSC_CtxLinkMap = "Auf der Karte zeigen";
        public const string Page_HSC_CtxHSDistanceSearch = "HotSpots in der Nähe suchen";
        public const string Global_NWDevPlcUnpaired = "nicht gekoppelt";
        public const string Global_NWDevPlcUnknown = "unbekannt";
        public const string Global_NWDevPlcError = "Fehler";
    }

    /// <summary>Language of the program's help pages and usage reports.</summary>
    internal static class Langu
    {
        /// <summary>Folder name of the language in the help files (netz_html/de/...).</summary>
        public static string GetLangCode()
        {
            return "de";
        }

        /// <summary>Language code of the usage reports.</summary>
        public static string GetLangLogCode()
        {
            return "ger";
        }
    }
}

namespace BELVOLIA.Localization
{
    /// <summary>Texts of the single-sign-on browser start.</summary>
    internal static class Strings
    {
        public const string S_Dialing_Req_not_served = "Die Internetverbindung konnte nicht hergestellt werden. Die Seite wird nicht geöffnet.";
        public const string S_Dialing_Req_not_served_Caption = "Netzmanager";
        public const string S_STS_Exception = "STS-Anmeldung fehlgeschlagen: {0}";
        public const string S_MVML_userinpcheck09 = "STS-Anmeldung abgelehnt (Zugangsdaten ungültig)";
        public const string STS_exception_abort = "STS-Anmeldung abgebrochen";
        public const string O_Exception = "Fehler: {0}";
        public const string S_STS_Login_Running = "Anmeldung an den Online-Diensten läuft ...";
    }
}

namespace BELVOLIA.Shared
{
    /// <summary>Texts of the firmware update call.</summary>
    internal static class StringResourceTable
    {
        internal static class Myres
        {
            public const string gui_s_wlanmanager_No_update_found_3_ = "Für dieses Gerät wurde keine neue Firmware gefunden.";
            public const string gui_s_wlanmanager_No_update_found_HP_3_ = "Für diesen Powerline-Adapter wurde keine neue Firmware gefunden.";
            public const string gui_s_internal_error_8_ = "Es ist ein interner Fehler aufgetreten.";
        }
    }
}
