using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using DlgManagerVMStatic = DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgPassword
{
    /// <summary>
    /// Password prompt: the header from the caller and a password box bound to the page's
    /// PasswordBoxDB, which the page logic hands back on OK.
    /// </summary>
    public partial class VPageDlgPassword : Page
    {
        public VPageDlgPassword(VMPageBase vmBase)
        {
            VMPageDlgPassword vm = vmBase as VMPageDlgPassword;
            InitializeComponent();
            rootElement.DataContext = vm;
            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            Loaded += (sender, e) => pwdBox.Focus();
        }
    }
}
