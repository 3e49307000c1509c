/*
 * Results of solving WLAN problems: None is 0, OK is 1 and Cancel is 2.
 */
namespace DlgManagerNS
{
    public enum SolveWlanProblemsResult
    {
        None = 0,
        OK,
        Cancel
    }
}
