/*
 * Hotspot settings results, with Ok as an alias for OK's value 1.
 */
namespace DlgManagerNS
{
    public enum DlgHotSpotSettingsResult
    {
        None = 0,
        OK,
        Cancel,

        Ok = OK,
    }
}
