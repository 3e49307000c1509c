namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// IP connection status of a TR-064 (I2) router.
    /// </summary>
    public enum TR64_I2_IP_CONNECTION_STATUS
    {
        UNKNOWN = 0,
    }
}
