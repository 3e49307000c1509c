namespace MCommon.Dialer
{
    /// <summary>
    /// Kind of an internal message of the hotspot session (TalvoZoHSSession.MSG_WLANCB.WLANCONNINTERNAL).
    /// </summary>
    public enum CONNINTERNAL_LEVEL
    {
        /// <summary>A progress text of the portal login.</summary>
        PROGRESS = 0,
    }
}
