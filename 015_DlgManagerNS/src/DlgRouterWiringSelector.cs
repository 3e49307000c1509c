using System.Windows;
using System.Windows.Threading;


using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Main;

namespace DlgManagerNS
{
    // ++=======================================================================================
    /// <summary>
    /// Handles the router wiring selector dialog
    /// </summary>
    public class DlgRouterWiringSelector : DlgStarterBase
    {
        DlgRouterWiringSelectorParameter _parameter;

        /// <summary>
        /// The WLAN flag is put into the parameter before the DlgManager is built from it.
        /// </summary>
        public DlgRouterWiringSelector(Window owner, bool isConnectionToRouterWLAN)
        {
            _parameter = new DlgRouterWiringSelectorParameter();
            _parameter.IsWLANConnectionToRouter = isConnectionToRouterWLAN;
            _dlgManager = new DlgManager(owner, _parameter);
        }

        /// <summary>
        /// Initialisiert den Dialog
        /// Am Ende dieser Methode ist bereits die erste Page aktiv!
        /// DlgManager_Init wird mit der Maschchine hochgefahren, aber noch nicht angezeigt
        /// </summary>
        /// <returns>true wenn ok</returns>
        public bool Init()
        {
            return _dlgManager.Init();
        }

        /// <summary>
        /// Schaltet die Dialogmaschine an und zeigt den Dialog modal an
        /// </summary>
        public DlgRouterWiringSelectorResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            return _parameter.Result;
        }

        // +++++++++++++++++++++++++++++++++
        /// <summary>
        /// Static Call des Dialogs incl. Initialisierung etc.
        /// </summary>
        public static DlgRouterWiringSelectorResult Show(Window owner, bool isConnectionToRouterWLAN)
        {
            DlgRouterWiringSelectorResult result = DlgRouterWiringSelectorResult.None;
            DlgRouterWiringSelector dlg = new DlgRouterWiringSelector(owner, isConnectionToRouterWLAN);
            dlg.Init();
            result = dlg.ShowDialog();
            dlg.Cleanup();
            return result;
        }
    }
}
