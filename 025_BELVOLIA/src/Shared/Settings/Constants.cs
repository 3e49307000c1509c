namespace BELVOLIA.Shared.Settings
{
    /// <summary>File names of the settings kept beside the configuration.</summary>
    public static class Constants
    {
        /// <summary>State file the installer writes (InitialSignal).</summary>
        public const string strAppStateFilename = "AppState.ini";
    }

    /// <summary>Values of AppInitState.InitialSignal.</summary>
    public static class AppInitStateValues
    {
        /// <summary>Set by the installer: the next start is the first after an installation.</summary>
        public const string BORN_INITIAL = "BORN_INITIAL";
    }
}
