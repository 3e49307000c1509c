/*
 * Code-behind for the connection statistics page: it takes its view model from the caller, binds
 * the root element to it and switches the page's merged resource dictionaries to the current
 * language.
 */
#region Using
using System.Windows;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using DlgManagerNS.Shared.MView;
#endregion //Using

namespace DlgManagerNS.Pages.PageDlgConnectionStatistics
{
    /// <summary>
    /// Interaktionslogik für VPageDlgConnectionStatistics.xaml
    /// </summary>
    public partial class VPageDlgConnectionStatistics : System.Windows.Controls.Page
    {
        VMPageDlgConnectionStatistics _vm;

        #region construct
        public VPageDlgConnectionStatistics(VMPageBase vmBase)
        {
            // The as cast yields null for any other view model type, which leaves the page with a
            // null DataContext.
            _vm = vmBase as VMPageDlgConnectionStatistics;

            InitializeComponent();
            this.rootElement.DataContext = _vm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
        #endregion // construct
    }
}
