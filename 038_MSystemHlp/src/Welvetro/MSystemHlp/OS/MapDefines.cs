namespace Welvetro.MSystemHlp.OS
{
    /// <summary>Texts and programs of the status check and the automatic router configuration.</summary>
    public static class MapDefines
    {
        /// <summary>Browser started with the router's address when the automatic configuration has to be opened by hand.</summary>
        public const string msUrlCheck = "iexplore.exe";
        public const string msPreparationBeginningStatusCheck2 = "Die Verbindung wird hergestellt und der Router gesucht. Bitte warten ...";
        public const string msPageStatusCheckCCTCnfWlanChannelDiableInfo = "Der Funkkanal kann nur über eine WLAN-Verbindung zu Ihrem Router eingestellt werden.";
    }
}
