namespace MVShared.Model
{
    /// <summary>Answer to the PING remote command: the instance is alive.</summary>
    public enum NMRcPingErrorCode
    {
        OK = 10,
    }
}
