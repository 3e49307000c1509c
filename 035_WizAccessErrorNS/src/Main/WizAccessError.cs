using System.Windows;

using MVShared.MView.Helper.BaseClasses;
using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.Main
{
    /// <summary>
    /// Represents the wizard for AccessError
    /// </summary>
    public class WizAccessError : MainStarterBase
    {
        /// <summary>
        /// vmFactory for our WelcomePage
        /// </summary>
        private WizAccessErrorVMFactory _vmFactory;
        /// <summary>
        /// Only one instance is allowed at one time
        /// </summary>
        public static bool _DialogAlreadyActive = false;

        /// <summary>
        /// The WizAccessError Parameter
        /// </summary>
        public WizAccessErrorNS.Shared.MView.WizAccessErrorParameter Parameter
        {
            get
            {
                // The cast uses "as", so this is null if the factory holds no parameter or one of
                // another type.
                return _vmFactory.GetParameter() as WizAccessErrorNS.Shared.MView.WizAccessErrorParameter;
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="owner"></param>
        public WizAccessError(Window owner)
        {
            // init vmFactory
            _vmFactory = new WizAccessErrorVMFactory();
            WizAccessErrorParameter para = new WizAccessErrorParameter();
            // The factory gets a fresh, empty parameter before any view model is wired, so
            // GetParameter never returns null while the dialog is built.
            _vmFactory.SetParameter(para);

            VWizAccessErrorMain view = new VWizAccessErrorMain();

            // The factory must know the window before the view models are created and wired below.
            _vmFactory.CurrentWnd = view;

            VMWizAccessErrorMain vm = new VMWizAccessErrorMain();
            VMLWizAccessErrorMain vml = new VMLWizAccessErrorMain();

            // View, view model and logic all share this one factory.
            MVShared.MView.IVMFactory vmf = _vmFactory;


            // insert the viewmodels into the view
            view.SetVMFactory(vmf);
            vm.SetVMFactory(vmf);
            vml.SetVMFactory(vmf);

            // insert the logic into viewmodel
            view.SetVMMainBase(vm);
            // View model and logic point at each other; both calls are needed so either side can
            // reach the other.
            vm.SetVMLMainBase(vml);
            vml.SetVMMainBase(vm);

            // the view is set
            _vMain = view;

            // set the owner
            this.SetOwner(owner);
        }

        /// <summary>
        /// Init the ui
        /// </summary>
        /// <returns></returns>
        public override bool Init()
        {
            bool result = false;
            result = base.Init();
            if (!result)
            {
                // A failed Init releases the factory and the static factory at once, so a failed
                // start leaves no shared state behind.
                Cleanup();
            }
            return result;
        }

        /// <summary>
        /// Cleanup the ui
        /// </summary>
        public void Cleanup()
        {
            // clean the master
            // immer direkt
            _vmFactory.Cleanup();
            // The static factory is shared by every page, so it is cleaned here as well as the
            // instance factory.
            WizAccessErrorVMStatic.ViewModelFactory.Cleanup();

            // Clearing the owner detaches the window from its parent after cleanup.
            if (_vMain != null)
            {
                ((Window)_vMain).Owner = null;
            }
        }

        /// <summary>
        /// Get back the WizAccessError Parameters The parameter result is not NULL and contains
        /// valid data
        /// </summary>
        /// <param name="result"></param>
        /// <returns>Would be false if the user canceled the dialog The parameter result is then
        /// NULL</returns>
        public bool GetResultParameter(out WizAccessErrorNS.Shared.MView.WizAccessErrorParameter result)
        {
            bool ret = false;
            // The direct cast throws if the factory holds another type; null passes through and
            // yields false.
            result = (WizAccessErrorNS.Shared.MView.WizAccessErrorParameter)_vmFactory.GetParameter();
            if (result != null)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Show the dialog
        /// </summary>
        /// <returns></returns>
        public override bool ShowDialog()
        {
            // Static flag: a second ShowDialog while one is open returns false without showing
            // anything.
            if (_DialogAlreadyActive == true)
            {
                return false;
            }
            bool result = false;
            _DialogAlreadyActive = true;
            try
            {
                result = base.ShowDialog();
            }
            finally
            {
                _DialogAlreadyActive = false;
            }
            return result;
        }
    }

}
