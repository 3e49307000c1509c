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



namespace WizConnectionNS
{
    /// <summary>
    /// Interaktionslogik für VPageCnfWLANWPS.xaml
    /// </summary>
    public partial class VPageCnfWLANWPS : Page
    {
        /// <summary>
        /// The cast must yield a VMPageCnfWLANWPS, because the command binding below dereferences
        /// vm.
        /// </summary>
        public VPageCnfWLANWPS(VMPageBase vmBase)
        {
            VMPageCnfWLANWPS vm = vmBase as VMPageCnfWLANWPS;

            InitializeComponent();

            // The data context is set on the inner layout page, so bindings outside rootElement do
            // not see the view model.
            this.rootElement.DataContext = vm;

            // set local resources - must be inserted after InitializeComponent()
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            // X-CommandBindings moved to local page to be sure it will be removed meanwhile
            this.CommandBindings.Add(vm.BindingCMDActivateWPS);
        }

        /// <summary>
        /// Hyperlink clicks in the notification are received but have no effect on this page.
        /// </summary>
        private void NotificationMessageWithIcon_clickedHyperlinkInsideFlowDocument(string tag)
        {
        }
    }
}
