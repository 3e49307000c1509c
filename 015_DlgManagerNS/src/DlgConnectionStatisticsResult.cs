/*
 * Result code for the connection statistics dialog, with None (0) as its only member.
 */
namespace DlgManagerNS
{
    public enum DlgConnectionStatisticsResult
    {
        None,
    }
}
