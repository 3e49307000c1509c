/*
 * Window-level actions of the application. It handles a close click on the MiniNM window and tries
 * to switch to the main view or to Kompaktansicht, optionally reporting failure as a balloon. It
 * can also return the active main window and report whether that window owns other windows.
 */
using System.Windows;

namespace MVShared.Model
{
    public interface IAppXWindowHandling
    {
        void MiniNMCloseClicked();
        bool TryToSwitchToMainView(bool showErrorMessageAsBalloon);
        bool TryToSwitchToKompaktansicht(bool showErrorMessageAsBalloon);

        Window GetCurrentActiveMainWindow();

        bool HasCurrentWndOwnedWindows();

    }
}
