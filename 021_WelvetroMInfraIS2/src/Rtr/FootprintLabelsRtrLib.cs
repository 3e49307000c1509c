/*
 * Same member names and values as the network labels, but a separate type.
 */
namespace Welvetro.MInfraIS2.Rtr
{
    public enum FootprintLabelsRtrLib
    {
        ScanipList,
        ScanIpRange,
        GetResult
    }
}
