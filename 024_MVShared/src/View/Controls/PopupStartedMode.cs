/*
 * Whether a popup was started automatic (0, the default) or manual (1).
 */
namespace MVShared.View.Controls
{
    public enum PopupStartedMode
    {
        automatic,
        manual
    }
}
