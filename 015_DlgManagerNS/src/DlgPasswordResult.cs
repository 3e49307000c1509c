/*
 * Password dialog results: None is 0, OK is 1 and Cancel is 2.
 */
namespace DlgManagerNS
{
    public enum DlgPasswordResult
    {
        None = 0,
        OK,
        Cancel
    }
}
