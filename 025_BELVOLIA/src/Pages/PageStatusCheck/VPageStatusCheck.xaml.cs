/*
 * Code-behind for the status check page; it builds the XAML tree and binds it to its view model.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using LORRAVEX.Model;
using MVShared.View.Helper;
using BELVOLIA.Shared;


namespace BELVOLIA.Pages.PageStatusCheck
{
    /// <summary>
    /// Interaction logic for the VPage_StatusCheck
    /// </summary>
    public partial class VPageStatusCheck : Page
    {
        #region Constructor
        public VPageStatusCheck(VMPageBase vmBase)
        {
            var vm = vmBase as VMPageStatusCheck;

            InitializeComponent();

            // If the passed view model is not a VMPageStatusCheck, this constructor gives
            // rootElement no DataContext.
            if (vm != null)
            {
                rootElement.DataContext = vm;                
            }            
        } //end Constructor
        #endregion
    } //end class
}
