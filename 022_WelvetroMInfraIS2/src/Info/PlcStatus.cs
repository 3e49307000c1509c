namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Where a powerline device sits as seen from this computer.
    /// </summary>
    public enum PlcStatus
    {
        UnreachableDevice = 0,
        LocalDevice = 1,
        RemoteDevice = 2,
    }
}
