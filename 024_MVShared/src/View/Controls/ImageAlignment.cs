/*
 * Five ways to place an image; Nothing = 0 is the default.
 */
namespace MVShared.View.Controls
{
    public enum ImageAlignment
    {
        Nothing,
        TopLeftNoStretch,
        BottomLeftNoStretch,
        StretchAllDirections,
        CenterNoStretch
    }
}
