using System.Windows;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MCommon;
using MVShared.View;
using MVShared.MView;
using MVShared.View.Controls;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2;
using System.Windows.Controls.Primitives;
using WizConnectionNS.Pages;
using WizConnectionNS.Pages.PageCnfWLANWPS;
using WizConnectionNS.Shared;
using WizConnectionNS.Shared.MView;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows;
using WizConnectionNS.Pages.PageCnfEMail;



namespace WizConnectionNS
{
    /// <summary>
    /// Interaktionslogik für PageCnfEMail.xaml
    /// </summary>
    public partial class VPageCnfEMail : Page
    {
        /// <summary>
        /// The view model is resolved by type; anything other than VMPageCnfEMail leaves vm null
        /// and the command binding below fails.
        /// </summary>
        public VPageCnfEMail(VMPageBase vmBase)
        {
            VMPageCnfEMail vm = vmBase as VMPageCnfEMail;

            InitializeComponent();

            // The data context is set on the inner layout page, so bindings outside rootElement do
            // not see the view model.
            this.rootElement.DataContext = vm;

            // set local resources - must be inserted after InitializeComponent()
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            // X-CommandBindings moved to local page to be sure it will be removed meanwhile
            this.CommandBindings.Add( vm.BindingCMDConnectedNewEMailAddr);
        }
    }
}
