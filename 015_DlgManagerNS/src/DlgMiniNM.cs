/*
 * Starts and ends the compact-mode window. The constructor creates the parameter and the view and
 * hands both to one dialog manager. Callers then use Init, Show and, later, one of the two close
 * methods. Both close methods set IsBeingClosedFromAppX on the view before passing the close on to
 * the manager.
 */
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Main;

using MVShared.MView.BaseClasses;

using MVShared.View.BaseClasses;


using System.Windows;




using DlgManagerNS.MainMiniNM;

namespace DlgManagerNS
{
    public class DlgMiniNM : DlgStarterBase
    {
        private DlgMiniNMParameter _parameter;
        private VDlgMiniNM _vMain;

        public DlgMiniNM()
        {
            _parameter = new DlgMiniNMParameter();
            _vMain = new VDlgMiniNM();

            _dlgManager = new DlgManagerNS.Main.DlgManager(_parameter, _vMain);            
        }

        public bool Init()
        {
            return _dlgManager.Init();
        }

        public void Show()
        {
            // With a manual startup location the window is placed at position 0,0 and is not
            // centred.
            _dlgManager.Show(WindowStartupLocation.Manual, 0, 0);
        }

        public void CloseAndCleanUp()
        {
            _vMain.IsBeingClosedFromAppX = true;

            _dlgManager.CloseAndCleanUp();
        }

        public void CloseSyncAndCleanup()
        {
            _vMain.IsBeingClosedFromAppX = true;

            _dlgManager.CloseSyncAndCleanup();
        }

        /// <summary>
        /// Returns the view created in the constructor, which is the same view that was passed to
        /// the manager.
        /// </summary>
        public Window GetWindow()
        {
            return _vMain;
        }
    }
}
