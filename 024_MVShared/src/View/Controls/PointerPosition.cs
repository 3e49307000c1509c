/*
 * Corner at which a pointer sits, from TopLeft = 0 to BottomRight = 3.
 */
namespace MVShared.View.Controls
{
    public enum PointerPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
