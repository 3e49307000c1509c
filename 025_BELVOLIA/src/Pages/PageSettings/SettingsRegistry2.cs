namespace BELVOLIA.Pages.PageSettings
{
    /// <summary>Names the settings share with the system's start-up entries.</summary>
    public static class SettingsRegistry2
    {
        /// <summary>Command-line switch of a start by the user's autostart link.</summary>
        public const string TOKEN_COMLINE_SWITCH_NM_AUTOSTART = "/NMAutostart";
    }
}
