/*
 * Three labels numbered 0, 1, 2 by order, so reordering changes values.
 */
namespace Welvetro.MInfraIS2.Network
{
    public enum FootprintLabelsNetworkLib
    {
        ScanipList,
        ScanIpRange,
        GetResult
    }
}
