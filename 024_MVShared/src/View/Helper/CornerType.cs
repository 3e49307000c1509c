/*
 * Four corner codes, LT = 0 to RB = 3.
 */
namespace MVShared.View.Helper
{
    public enum CornerType
    {
        LT,
        RT,
        LB,
        RB
    }
}
