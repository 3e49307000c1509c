using Welvetro.MSystemHlp.Container;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Asks the service to flash a powerline adapter (its MAC, and the MAC of the PC's adapter it
    /// is reached through) with the firmware in the given folder; the progress comes back as
    /// LEASpeedportFWUpgradeEventArgs.
    /// </summary>
    public delegate void StartLEASpeedportFWUpgrade(MACAddress plcMac, MACAddress ethernetMac, string firmwareDirectory);
}
