namespace MCommon.Dialer
{
    /// <summary>
    /// invalid is last and serves as the no-engine value.
    /// </summary>
    public enum DialerEngineType
    {
        TalvoZoHS,
        WLanHS,
        Ras,
        invalid
    }
}
