/*
 * Edit-device results are numbered from 1, so Cancel is 2 and OK is 3, and no member has the value
 * 0.
 */
namespace DlgManagerNS
{
    public enum DlgEditNetworkDeviceResult
    {
        None = 1,
        Cancel,
        OK
    }
}
