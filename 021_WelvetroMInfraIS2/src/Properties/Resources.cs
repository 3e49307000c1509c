namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Texts of the interface assembly (the strings CMIOB_WLanProfile formats itself with).
    /// </summary>
    internal static class Resources
    {
        internal static string CRUnknown { get { return "unbekannt"; } }
        internal static string CRDescriptionProfile { get { return "WLAN-Profil"; } }
        internal static string CRUnderLine { get { return "_"; } }
        internal static string CRHexValueTwoPlace { get { return "x2"; } }
        internal static string CRComma { get { return " ("; } }
        internal static string CRBracket { get { return ")"; } }
        internal static string CRAttributen5 { get { return "Name={0}, DeviceID={1}, SSID={2}, ConnectionType={3}, ConnectionMode={4}"; } }
    }
}
