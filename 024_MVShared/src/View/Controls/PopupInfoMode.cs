/*
 * Content kinds for an info popup; none = 0 is the default.
 */
using System.Windows;

namespace MVShared.View.Controls
{
    public enum PopupInfoMode
    {
        none,
        connection,
        hotspot,
        hotspotNoLoginData
    }
}
