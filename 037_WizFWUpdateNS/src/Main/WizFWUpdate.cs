/*
 * Hosts the firmware-update wizard dialog. The constructor creates a view-model factory holding a
 * fresh parameter object. It then builds the main window plus its view-model and logic layers,
 * wires them to the factory and to each other, and hands the window to the base starter. Callers
 * construct, call Init, then ShowDialog, and read the outcome through Parameter or
 * GetResultParameter. A failed Init releases both factories and detaches the owner. A static flag
 * refuses a second ShowDialog while one is already open.
 */
using MVShared.MView.Helper.BaseClasses;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using System.Windows;
using WizFWUpdateNS.Shared.MView;

namespace WizFWUpdateNS.Main
{
    public class WizFWUpdate : MainStarterBase
    {
        /// <summary>
        /// Static, so it is shared by every instance in the process; it is set only around the base
        /// ShowDialog call.
        /// </summary>
        public static bool _DialogAlreadyActive = false;

        WizFWUpdateVMFactory _vmFactory;

        /// <summary>
        /// Uses an as-cast, so a parameter of another type yields null here instead of throwing.
        /// </summary>
        public WizFWUpdateParameter Parameter { get { return _vmFactory.GetParameter() as WizFWUpdateParameter; } }

        public WizFWUpdate(Window owner)
            : base()
        {
            _vmFactory = new WizFWUpdateVMFactory();

            // Initial state of this object
            WizFWUpdateParameter pIn = new WizFWUpdateParameter();

            // The parameter lives in the factory, so GetResultParameter later reads it back from
            // there.
            _vmFactory.SetParameter(pIn);

            VWizFWUpdateMain vMainLoc = new VWizFWUpdateMain();

            _vmFactory.CurrentWnd = vMainLoc;

            VMWizFWUpdateMain vmMainLoc = new VMWizFWUpdateMain();
            VMLWizFWUpdateMain vmlMainLoc = new VMLWizFWUpdateMain();
            IVMFactory vmFactoryLoc = _vmFactory as IVMFactory;

            // Every layer gets the same factory; the view links to the main view model, and the
            // view model and logic layer point at each other.
            vMainLoc.SetVMFactory(vmFactoryLoc);
            vmMainLoc.SetVMFactory(vmFactoryLoc);
            vmlMainLoc.SetVMFactory(vmFactoryLoc);
            vMainLoc.SetVMMainBase(vmMainLoc);
            vmMainLoc.SetVMLMainBase(vmlMainLoc);
            vmlMainLoc.SetVMMainBase(vmMainLoc);

            // Cleanup casts _vMain to Window, so only a Window may be stored here.
            this._vMain = vMainLoc;

            SetOwner(owner);
        }

        public override bool Init()
        {
            bool blnRet = false;

            blnRet = base.Init();

            // On failure Cleanup releases the factories and clears the window owner.
            if (blnRet == false)
                Cleanup();

            return blnRet;
        }

        public void Cleanup()
        {
            _vmFactory.Cleanup();
            WizFWUpdateVMStatic.ViewModelFactory.Cleanup();

            // throw away the owner
            if (this._vMain != null)
                ((Window)this._vMain).Owner = null;
        }

        public bool GetResultParameter(ref WizFWUpdateParameter result)
        {
            bool blnRet = false;

            // Direct cast: a parameter of another type throws InvalidCastException, unlike the
            // Parameter property.
            result = (WizFWUpdateParameter)_vmFactory.GetParameter();

            if (result != null)
            {
                blnRet = true;
            }

            return blnRet;
        }

        public override bool ShowDialog()
        {
            // A second call while a dialog is open returns false without showing anything.
            if (WizFWUpdate._DialogAlreadyActive == true)
            {
                return false;
            }

            bool result = false;
            WizFWUpdate._DialogAlreadyActive = true;
            result = base.ShowDialog();
            WizFWUpdate._DialogAlreadyActive = false;

            return result;
        }
    }
}
