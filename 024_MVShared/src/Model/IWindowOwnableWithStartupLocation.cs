using System.Windows;

namespace MVShared.Model
{
    /// <summary>
    /// Interface is implemented by any window that can be owned by any
    /// kind of window (WPF or Win32) and that would like to have the
    /// owner window (if it is a WPF window) be the reference point for
    /// centering the child window.
    /// </summary>
    public interface IWindowOwnableWithStartupLocation
    {
        WindowStartupLocation GetStartupLocation();
    }
}
