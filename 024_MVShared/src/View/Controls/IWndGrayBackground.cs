/*
 * Two contracts with the same single method: show as a dialog over an owner window and return the
 * WPF dialog result, which is true, false or null.
 */
using System.Windows;

namespace MVShared.View.Controls
{
    public interface IWndGrayBackground
    {
        bool? ShowDialog(Window owner);
    }

    public interface IWndGrayBackgroundChild
    {
        bool? ShowDialog(Window owner);
    }
}
