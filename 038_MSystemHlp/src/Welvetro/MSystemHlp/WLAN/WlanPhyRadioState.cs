namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_PHY_RADIO_STATE: payload of the MSM notification "radio state changed".
    /// </summary>
    public class WlanPhyRadioState
    {
        public int dwPhyIndex;
        public int dot11SoftwareRadioState;
        public int dot11HardwareRadioState;
    }
}
