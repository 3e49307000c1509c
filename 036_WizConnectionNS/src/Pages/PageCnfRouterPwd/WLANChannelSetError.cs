namespace WizConnectionNS.Pages.PageCnfRouterPwd
{
    /// <summary>
    /// Outcome of a WLAN channel change (<see cref="RouterWLANChannelManager.SetWlanChannel"/>).
    /// </summary>
    public enum WLANChannelSetError
    {
        Success = 0,
        /// <summary>The router did not take the channel.</summary>
        TRtrAgentError,
        /// <summary>The user stopped after the channel was set, before the reconnect.</summary>
        AbortedBeforeReconnect,
        /// <summary>The channel was set, but the WLAN could not be reconnected.</summary>
        CouldNotReconnectToWlan,
    }
}
