namespace MVShared.MView
{
    /// <summary>
    /// Result of detecting a network device; NotInit means no detection has run yet.
    /// </summary>
    public enum MVNetworkDeviceVisibility
    {
        NotInit,
        Error,
        Detected,
        NotDetected,
    }
}
