/*
 * Code-behind for the network-device edit page. It binds the root element to its view model and
 * applies the language resources. When the view model has the expected type, it adds the
 * reset-image command binding, and once the page has loaded it moves keyboard focus to the
 * description box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.Model;

using DlgManagerVMStatic = DlgManagerNS.Shared.MView.DlgManagerVMStatic;


namespace DlgManagerNS.Pages.PageDlgEditNetworkDevice
{
    // DlgEditNetworkDevice
    public partial class VPageDlgEditNetworkDevice : Page
    {
        #region Constructor / Destructor

        public VPageDlgEditNetworkDevice(VMPageBase vmBase)
        {
            VMPageDlgEditNetworkDevice tvmm = vmBase as VMPageDlgEditNetworkDevice;

            InitializeComponent();


            rootElement.DataContext = tvmm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            if (null != tvmm)
            {
                this.CommandBindings.Add(tvmm.BindingCMDResetImageToDefault);
            }

            this.Loaded += new RoutedEventHandler(Page_Loaded);
        }

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set in Loaded because the text box has to be in the visual tree before it
            // can take keyboard focus.
            Keyboard.Focus(tbDescription);
        }

        #endregion Constructor / Destructor
    }
}
