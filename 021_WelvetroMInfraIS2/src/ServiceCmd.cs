namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Command a client sends to the service; the other spellings used by the senders are aliases.
    /// </summary>
    public enum ServiceCmd
    {
        ForceRasRefresh = 0,
        ForceWLanRefresh = 1,
        ForceComputerExtendedShareListRefresh = 2,
        ComputerExtendedShareListRefesh = ForceComputerExtendedShareListRefresh,
        ForceComputerExtendedDrivesListRefresh = 3,
        ComputerExtendedDrivesListRefesh = ForceComputerExtendedDrivesListRefresh,
        ForceAdapterActionMode = 4,
        AdapterActionMode = ForceAdapterActionMode,
        ForceRouterAcquireExtData = 5,
        RouterExtOnTheFlyScan = ForceRouterAcquireExtData,
        ForceRouterAcquireDeviceInfoData = 6,
        RouterDeviceInfoOnTheFlyScan = ForceRouterAcquireDeviceInfoData,
        ForceUPnPRefresh = 7,
        ForceUPnPDevicesScan = ForceUPnPRefresh,
        ForceScanningMode = 8,
        ScanningMode = ForceScanningMode,
    }
}
