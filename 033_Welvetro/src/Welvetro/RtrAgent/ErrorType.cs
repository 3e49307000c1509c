namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Kind of error the receiver of a WLAN configuration reply noted in it
    /// (<see cref="TRtrAgentSetWLANConfigEventArgs.m_retErrorType"/>).
    /// </summary>
    public enum ErrorType
    {
        None = 0,
        WLanError,
    }
}
