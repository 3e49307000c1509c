/*
 * Template dialog results with explicit values; Yes is 6 and No is 7, so the values 3 to 5 are
 * skipped.
 */
namespace DlgManagerNS
{
    public enum DlgTemplateResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
