/*
 * Group keys for a network-device list view, each value fixed explicitly from None = 0 to
 * MobileDevices = 6.
 */
namespace MVShared.MView
{
    public enum MVNetworkDeviceListViewGroupHelper
    {
        None=0,
        Active=1,
        Validated=2,
        NotValidated=3,
        ConnectionName=4,
        NetworkDevices=5,
        MobileDevices=6
    }

}
