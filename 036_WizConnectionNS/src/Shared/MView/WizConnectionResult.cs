namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// What the connection wizard asks its caller to do when it closes. The wizard's names and
    /// the caller's names for one request are aliases, so each request reaches the caller's branch.
    /// </summary>
    public enum WizConnectionResult
    {
        /// <summary>No result set; the caller takes an OK close as Success.</summary>
        UnDefined = 0,
        /// <summary>Saved without a follow-up.</summary>
        Success,
        /// <summary>Closed with OK but without a parameter.</summary>
        Handled,
        CancelledByUser,
        Error,
        AccessError_KeyNotFound,
        /// <summary>Dial the WLAN profile just set up and check for a router in AAK mode.</summary>
        DialWLANCheckAAK,
        /// <summary>Start the router's AAK browser redirect.</summary>
        StartAAK,
        /// <summary>Offer the help on WLAN problems.</summary>
        StartErrorAssistanceOnWLANError,
        WLAN_Dial,
        TalvoZoHS_Dial,
        /// <summary>Dial the DSL (PPPoE) entry just set up.</summary>
        LANDSL_RasDial,
        /// <summary>Dial the dial-up (modem/ISDN) entry just set up.</summary>
        ISDNModem_RasDial,

        Ok = Success,
        CorrectSaved = Success,
        CorrectSavedHotSpot = Success,
        CancelAutoConnect = CancelledByUser,
        Success_RequestCheckAkzeptWLANConnectionProfile = DialWLANCheckAAK,
        RequestActivateAAKBrowserRedirect = StartAAK,
        Success_RequestResolveWLANProblems = StartErrorAssistanceOnWLANError,
        RequestStartWLANHS = WLAN_Dial,
        RequestStartTalvoZoHS = TalvoZoHS_Dial,
        RequestStartDSLDial = LANDSL_RasDial,
        RequestStartRAS = ISDNModem_RasDial,
    }
}
