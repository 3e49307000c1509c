/*
 * Same four names and values (0 to 3) as OverlayState, but a separate type with no aliases, so
 * converting between the two needs a cast.
 */
namespace MVShared.View.Controls
{
    public enum SolutionErrorDetailsOverlayState
    {
        Nothing,
        X,
        OK,
        Attention
    }
}
