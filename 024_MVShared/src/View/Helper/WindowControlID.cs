namespace MVShared.View.Helper
{
    /// <summary>
    /// Requests from the main view model to its window (VMMainBase.FireChangeWindowState).
    /// VMMainBase.Cleanup sends Close; the windows test it under the other close spellings.
    /// </summary>
    public enum WindowControlID
    {
        WindowControlID_INVALID = -1,
        Close = 0,
        CloseOnly,
        CloseOnlyWithApp,
        CloseOnlyBecausingOfNoInet,
        MinimizeWindow,
        MaximizeWindow,
        RestoreWindow,
        Restore2LastTab,
        OkButton,
        CancelButton,
        HelpButton,
        ExternHelpButton,
        GetConfigurationOwnRouter,
        GetConfigurationFiShTV,
        GetConfigurationPrivateTelephony,
        GetRemoteDesktopLocations,

        CLOSE = Close,
        CloseWindow = Close,
        CloseButton = Close,
        GetConfigurationOwnOverview = Close,
    }
}
