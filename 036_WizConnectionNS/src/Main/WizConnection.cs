/*
 * Builds the connection wizard's main window. It creates a parameter object holding the start
 * mode, then a view, a view model and a logic object, and wires all three to one shared factory
 * and to each other. Init delegates to the base class and runs Cleanup when that fails. Cleanup
 * clears both factories and detaches the window from its owner.
 */
using System.Windows;
using MVShared;
using MVShared.Model;
using MVShared.MView;
using WizConnectionNS.Shared.MView;
using MVShared.MView.Helper.BaseClasses;
using WizConnectionNS.Main;


namespace WizConnectionNS.Main
{
    /// <summary>
    /// Startet ein neues Main Fenster und übernimmt die gesamte View- und ViewModel-Management-Verwaltung.
    /// </summary>
    public class WizConnection : MainStarterBase
    {
        WizConnectionVMFactory _vmFactory;

        public WizConnectionParameter Parameter
        {
            // The as-cast yields null if the factory holds a parameter of another type.
            get { return _vmFactory.GetParameter() as WizConnectionParameter; }
        }


        /// <summary>
        /// Erstellt einen Wizard
        /// </summary>
        /// <param name="owner">Gibt das Elternfenster an</param>
        /// <param name="startMode">Start Modus</param>
        public WizConnection(Window owner, WizConnectionStartMode startMode)
        {
            // VMFactory
            _vmFactory = new WizConnectionVMFactory();
            WizConnectionParameter param = new WizConnectionParameter();
            param._startMode = startMode;
            // The result mode starts out equal to the start mode.
            param._resultMode = startMode;
            _vmFactory.SetParameter( param);


            // View
            VWizConnectionMain vMain = new VWizConnectionMain();
            _vmFactory.CurrentWnd = vMain;

            // Only the initial-configuration start shows the window in the taskbar with its own
            // title; other modes keep the view's defaults.
            if (startMode == WizConnectionStartMode.Welcome_InitalConfig)
            {
                vMain.ShowInTaskbar = true;
                vMain.Title = "Netzmanager";
            }


            // VM
            VMWizConnectionMain vmMain = new VMWizConnectionMain();

            // VML
            VMLWizConnectionMain vmlMain = new VMLWizConnectionMain();

            // The same factory instance goes to view, view model and logic object, so all three
            // read one parameter object.
            IVMFactory vmFactory = _vmFactory;

            vMain.SetVMFactory( vmFactory);
            vmMain.SetVMFactory( vmFactory);
            vmlMain.SetVMFactory( vmFactory);

            // The links run view to view model, view model to logic object, and logic object back
            // to view model.
            vMain.SetVMMainBase( vmMain);
            vmMain.SetVMLMainBase( vmlMain);

            vmlMain.SetVMMainBase( vmMain);

            _vMain = vMain;

            SetOwner( owner);
        }


        /// <summary>
        /// Initialisiert die MVVM-Umgebung
        /// </summary>
        /// <returns>true, wenn die Initialisierung erfolgreich war</returns>
        public override bool Init()
        {
            bool ok = false;

            ok = base.Init();
            // A failed base Init releases the factory state before false is returned.
            if (ok == false) Cleanup();

            return ok;
        }

        /// <summary>
        /// Cleanups
        /// </summary>
        public void Cleanup()
        {
            _vmFactory.Cleanup();
            WizConnectionVMStatic.ViewModelFactory.Cleanup();

            // _vMain may be null, so the owner link is cleared only when a view is set.
            if (_vMain != null) _vMain.Owner = null;
        }
    }
}
