/*
 * Result codes for creating an own share; Aborted is an alias with None's value 0.
 */
namespace DlgManagerNS
{
    public enum CreateOwnShareResult
    {
        None,
        OK,

        Aborted = None,
    }
}
