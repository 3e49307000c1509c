namespace MVShared.Model
{
    /// <summary>Answer to a remote command that failed inside the handler or is not known to it.</summary>
    public enum NMRcErrorCode
    {
        INTERNAL_ERROR = -1,
    }
}
