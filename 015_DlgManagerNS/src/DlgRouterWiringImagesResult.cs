/*
 * Result code for the wiring images dialog, with None (0) as its only member.
 */
namespace DlgManagerNS
{
    public enum DlgRouterWiringImagesResult
    {
        None = 0,
    }
}
