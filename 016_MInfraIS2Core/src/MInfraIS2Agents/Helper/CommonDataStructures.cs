/*
 * Holds two enums: device states, and the firmware-upgrade outcome codes that native calls write
 * back by member position.
 */
namespace MInfraIS2Agents.Helper
{
    public enum LEAPlcStatus
    {
        UnreachableDevice,
        LocalDevice,
        RemoteDevice,
        Bootloader,
    }

    public enum UpgradeResult
    {
        Success,
        Canceled,
        NetworkError,
        NetworkTimeout,
        NmkMismatch,
        MacMismatch,
        DakMismatch,
        VersionMismatch,
        UnknownError,
    };
}
