/*
 * Builds the view for the notification page. It casts the base view model to its specialized type
 * and loads the XAML. It then binds the root element to the view model, applies language
 * resources, and registers the view model's six command bindings on the page.
 */
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS.Pages.PageDlgNotificationSystem
{
    public partial class VPageDlgNotificationSystem : Page
    {
        public VPageDlgNotificationSystem(VMPageBase vmBase)
        {
            VMPageDlgNotificationSystem vmSpecialized = vmBase as VMPageDlgNotificationSystem;
            // Must run before rootElement is used, because named XAML elements exist only after
            // the markup is loaded.
            InitializeComponent();
            this.rootElement.DataContext = vmSpecialized;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            // CMDs anmelden
            this.CommandBindings.Add(vmSpecialized.BindingCMDClickMessage);
            this.CommandBindings.Add(vmSpecialized.BindingCMDClickNotification);
            this.CommandBindings.Add(vmSpecialized.BindingCMDCloseMessages);
            this.CommandBindings.Add(vmSpecialized.BindingCMDCloseNotification);
            this.CommandBindings.Add(vmSpecialized.BindingCMDOpenMessagesConfig);
            this.CommandBindings.Add(vmSpecialized.BindingCMDDoNotShowNotificationAgain);
        }
    }
}
