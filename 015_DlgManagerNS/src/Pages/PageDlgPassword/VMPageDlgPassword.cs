/*
 * Holds the bindable state of the password page: a header text and a plain-text password binding
 * that VMLPageDlgPassword reads on Apply.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;

namespace DlgManagerNS.Pages.PageDlgPassword
{
    public class VMPageDlgPassword : VMPageBase
    {
        #region Accessors
        public VMLPageDlgPassword vml { get { return base.GetVML<VMLPageDlgPassword>(); } }
        public DlgPasswordParameter param { get { return vml.GetParam<DlgPasswordParameter>(); } }
        #endregion

        #region Properties
        public MViewType<string> Header { get; set; }
        public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }
        #endregion

        #region Construction
        public VMPageDlgPassword()
            : base()
        {
            // Databinding
            Header = new MViewType<string>("Placeholder");
            PasswordBoxDB = new PasswordBoxPlainTextDatabinding();
        }
        #endregion
    }
}
