namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Result of <see cref="WlanApiHelper.WlanIsApiAvailable"/>. Spellings of one result are aliases:
    /// usable (Available), no WLAN API on this system (dll missing), WLAN service not running,
    /// WLAN manager refused the handle. The others name conditions of older Windows versions.
    /// </summary>
    public enum WlanApiAvailability
    {
        Available = 0,
        SUCCESS = Available,
        ServiceIsRunning = Available,
        Unknown = 1,
        NotAvailable = 2,
        WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded = 3,
        ERROR_NOT_SUPPORTED = WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded,
        OSNotSupported_XPNotInstalled = WLAN_IsApiAvailable_DoesNotExistDllCouldNotBeLoaded,
        XPInstallMicrosoftdot1x_doer_access_is_not_installed = 4,
        XPInstallMicrosoftdot1x_doer_access_installed = 5,
        XPInstallMicrosoftdot1x_doer_access_abandon_api = 6,
        XPInstallMicrosoftdot1x_doer_access_throw_exception = 7,
        XPNonWlanNicFound = 8,
        WLAN_IsApiAvailable_DoesNotExistWlanManagerRuning = 9,
        ServiceIsNotRunning = WLAN_IsApiAvailable_DoesNotExistWlanManagerRuning,
        ERROR_SERVICE_NOT_ACTIVE = WLAN_IsApiAvailable_DoesNotExistWlanManagerRuning,
        ServiceIsDisabled = 10,
        AccessDenied = 11,
        WLAN_IsApiAvailable_DoesNotExistWlanManagerCouldNotBeOpened = 12,
        OtherError = WLAN_IsApiAvailable_DoesNotExistWlanManagerCouldNotBeOpened,
        WIFIMGR_NO_191 = 13,
        NETWORK_ERROR = 14,
        WLAN_APPLICATION_SETTING_UNAVAILABLE = 15,
    }
}
