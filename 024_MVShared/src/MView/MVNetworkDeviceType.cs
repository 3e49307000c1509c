/*
 * Kinds of network device, numbered implicitly from Computer = 0 to Incognito = 27, followed by
 * three aliases that reuse existing values.
 */
namespace MVShared.MView
{
    public enum MVNetworkDeviceType
    {
        Computer,
        ComputerExtended,
        DNSName,
        Router,
        TR064Router,
        Unknown,
        GWNotKnown,
        HomePlug,
        WLanBridge,
        DynIPv4Address,
        Printer,
        Ethernet,
        FritzBox,
        Fritz_V1,
        Fritz_V2,
        AVM_HAN_FUN,
        Speedport,
        SpeedphoneAndOther,
        Repeater,
        BaseStation,
        Cable,
        Dial,
        Device,
        DeviceWithText,
        OwnDeviceWithText,
        Text,
        OwnText,
        Incognito,

        /// <summary>
        /// An alias shares its target's value, so a switch can label only one of the two names. A
        /// new unassigned member placed after the last alias would take TR064Router's 4 plus 1,
        /// which is 5, and would collide with Unknown.
        /// </summary>
        Homeplug = HomePlug,
        Self = ComputerExtended,
        TELEKOM_Router = TR064Router,
    }

}
