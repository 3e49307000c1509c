/*
 * Results of solving own-share problems: None is 0, OK is 1 and Cancel is 2.
 */
namespace DlgManagerNS
{
    public enum SolveOwnSharesProblemsResult
    {
        None = 0,
        OK,
        Cancel
    }
}
