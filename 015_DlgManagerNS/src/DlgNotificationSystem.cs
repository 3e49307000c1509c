using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;

using Welvetro.MInfraIS2.Info;

using MVShared.Model;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Main;
using DlgManagerNS.MainNotificationSystem;
using Welvetro.MSystemHlp;

namespace DlgManagerNS
{
    /// <summary>
    /// Referencing this type forces the assembly to load; the stored object only keeps a reference.
    /// </summary>
    public class LoadAssemblyDummy //A little trick to load the assembly
    {
        static private object _dummyObject;

        static public void Dummy(ref object o)
        {
            _dummyObject = o;
        }
    }

    // ++=======================================================================================
    /// <summary>
    /// Handles the notification system dialog
    /// </summary>
    public class DlgNotificationSystem : DlgStarterBase
    {
        DlgNotificationSystemParameter _parameter;
        VDlgNotificationSystem _vMain = null;

        readonly INSManager4View _notificationManager;

        /// <summary>
        /// The mouse handlers report hover state to the manager. The DlgManager is created last
        /// because it is built from the parameter and the view.
        /// </summary>
        public DlgNotificationSystem(INSManager4View notificationManager)
        {
            _notificationManager = notificationManager;
            _parameter = new DlgNotificationSystemParameter(notificationManager);
            _vMain = new VDlgNotificationSystem();
            _vMain.MouseLeave += _vMain_MouseLeave;
            _vMain.MouseEnter += _vMain_MouseEnter;

            //Create the __dlgManager (context in which the pages are handled)
            _dlgManager = new DlgManager(_parameter, _vMain);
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

        // ++=======================================================================================
        /// <summary>
        /// Zeigt den Dialog an
        /// </summary>
        public void Show()
        {
            //Set the size manually
            _dlgManager.SetWndHeightWidthFromparameter();

            if (_vMain == null)
            {
                return;
            }

            _vMain.ShowAnimated();
        }

        // ++=======================================================================================
        /// <summary>
        /// <para>Muss aufgerufen werden sobald das Fenster nicht mehr benoetigt wird, weil gaegebenenfalls Resourcen freigegeben werden muessen</para>
        /// <para>Diese Methode Blockt bis alle Shutdownevents ausgewertet sind, danach ist das Dlgmanagerfenster geschlossen und der eigene Thread beendet</para>
        /// </summary>
        public void CloseAndCleanUp()
        {
            _dlgManager.CloseAndCleanUp();
        }

        // ++=======================================================================================
        public bool IsVisible()
        {
            return _dlgManager.IsVisible();
        }

        /// <summary>
        /// Returns false only when no view exists; hiding is animated and the manager is passed
        /// along.
        /// </summary>
        public bool Hide()
        {
        if (_vMain == null)
        return false;

            _vMain.HideAnimated(_notificationManager);

            return true;
        }

        private void _vMain_MouseLeave(object sender, MouseEventArgs e)
        {
            _notificationManager.MouseOver(false);
        }

        private void _vMain_MouseEnter(object sender, MouseEventArgs e)
        {
            _notificationManager.MouseOver(true);
        }



    }
}
