namespace BELVOLIA.Pages.PageNetworkOverview
{
    /// <summary>Texts of the network overview's links and context menu.</summary>
    internal static class Tw
    {
        public const string resIDPNO_Linktext_ToTopo = "Symbolansicht";
        public const string resIDPNO_Linktext_ToList = "Listenansicht";
        public const string resIDPNO_ContextMenu_OpenNetworkDevice = "Gerät öffnen";
        public const string resIDPNO_ContextMenu_OpenNetworkDeviceHttp = "Benutzeroberfläche im Browser öffnen";
        public const string resIDPNO_ContextMenu_ChangeNetworkDeviceDescr = "Beschreibung ändern";
        public const string resIDPNO_ContextMenu_OpenNetworkDeviceMedia = "Medien öffnen";
        public const string resIDPNO_ContextMenu_UpdateFirmware = "Firmware aktualisieren";
    }

    /// <summary>Column titles of the network overview.</summary>
    internal static class Overview
    {
        public const string STR_Col_RouterModem = "Router / Modem";
        public const string STR_Col_NetDev = "Netzwerkgeräte";
        public const string STR_Col_MbDev = "Mobile Geräte";
        public const string STR_Col_HostWithInet = "Computer mit Internetzugang";
    }
}
