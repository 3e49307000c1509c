/*
 * Overlay states 0 to 3. The aliases Invisible, Negative, Positive and ProblemPositive rename them
 * with the same values.
 */
namespace MVShared.View.Controls
{
    public enum OverlayState
    {
        Nothing,
        X,
        OK,
        Attention,

        Invisible = Nothing,
        Negative = X,
        Positive = OK,
        ProblemPositive = Attention,
    }

}
