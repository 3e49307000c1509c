using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// Filters of <see cref="RasHelper.RasEnumDevicesEx"/> on top of the device type mask.
    /// </summary>
    [Flags]
    public enum RasDeviceNameFilterOption
    {
        NoFiltering = 0,
        /// <summary>The device name loses the provider text after its last " - ".</summary>
        ShortenDeviceNames = 0x1,
        rdnfoTrimTelephonyProviderText = ShortenDeviceNames,
        /// <summary>Devices on a phone line (modem, isdn) are left out.</summary>
        NoPhones = 0x2,
        /// <summary>VPN devices are left out: only devices that connect by themselves remain.</summary>
        RASDNF_NON_VPN = 0x4,
        mbOnlyConnectOnly = RASDNF_NON_VPN,
        /// <summary>Only the network miniports of TAPI ("WAN Miniport ...") remain.</summary>
        RASDNF_TAPI_NETWORK_DEV = 0x8,
    }
}
