/*
 * Page manager for a message-box style dialog with a single information page. Create adds the page
 * and reads a MessageBoxParameter from the factory. It hides all four bottom buttons, then shows
 * the ones that fit MsgBoxButton and activates the page. The OK, Cancel and Finish command
 * overrides write the matching MessageBoxResult into that parameter. The navigation callbacks
 * accept or refuse page changes, and button, close and back-stack requests are passed on to the
 * main VML.
 */
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System.Windows;

namespace DlgManagerNS.Pages.PageDlgErrorMessage
{
    internal class VMLPageDlgErrorMessageManag : VMLPageManagBase
    {


        private MessageBoxParameter _para;


        /// <summary>
        /// The value 4 is the key for both AddPage and SetActivePage, so the two calls must use the
        /// same id.
        /// </summary>
        private enum PageId : byte
        {
            Wizard97Info = 4
        }



        public VMLPageDlgErrorMessageManag()
        {
        }




        public override bool Create()
        {



            bool rv = false;


            VMLPageDlgErrorMessage info = new VMLPageDlgErrorMessage();
            // The page gets its back reference to this manager before it is added.
            info._PM = this;
            this.AddPage(info, (int)PageId.Wizard97Info);


            // If the parameter is not a MessageBoxParameter, the buttons are left untouched,
            // though the page is still activated.
            var para = this._ivmFactory.GetParameter() as MessageBoxParameter;
            this._para = para;
            if (this._para != null)
            {
                // Hiding everything first keeps buttons outside the chosen layout collapsed. For
                // example, YesNo shows OK labelled "Ja" and BACK labelled "Nein", while NEXT and
                // CANCEL stay hidden.
                this.DisableAllButtons();
                if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.OK)
                {
                    NavigBottomParameter button = new NavigBottomParameter("OK", Visibility.Visible, true, true, false);
                    this.OnRealizeBottomButton(NavigBottomBtnID.OK, button);
                }
                else if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.OKCancel)
                {
                    this.OnRealizeBottomButton(NavigBottomBtnID.OK, new NavigBottomParameter("OK", Visibility.Visible, true, true, false));
                    this.OnRealizeBottomButton(NavigBottomBtnID.CANCEL, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));
                }
                else if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.YesNo)
                {
                    this.OnRealizeBottomButton(NavigBottomBtnID.OK, new NavigBottomParameter("Ja", Visibility.Visible, true, true, false));
                    this.OnRealizeBottomButton(NavigBottomBtnID.BACK, new NavigBottomParameter("Nein", Visibility.Visible, true, false, true));
                }
                else if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.YesNoCancel)
                {
                    this.OnRealizeBottomButton(NavigBottomBtnID.OK, new NavigBottomParameter("Ja", Visibility.Visible, true, false, false));
                    this.OnRealizeBottomButton(NavigBottomBtnID.CANCEL, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));
                    this.OnRealizeBottomButton(NavigBottomBtnID.BACK, new NavigBottomParameter("Nein", Visibility.Visible, true, false, false));
                }
            }


            rv = this.SetActivePage((int)PageId.Wizard97Info, false);

            return rv;
        }


        private void DisableAllButtons()
        {
            // One collapsed, disabled parameter object with no text is reused for all four
            // buttons.
            NavigBottomParameter button = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);
            this.OnRealizeBottomButton(NavigBottomBtnID.NEXT, button);
            this.OnRealizeBottomButton(NavigBottomBtnID.OK, button);
            this.OnRealizeBottomButton(NavigBottomBtnID.CANCEL, button);
            this.OnRealizeBottomButton(NavigBottomBtnID.BACK, button);
        }


        /// <summary>
        /// For YesNo or YesNoCancel the OK button means Yes; for every other button set it means
        /// OK.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            if (this._para != null)
            {
                if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.YesNo || this._para.MsgBoxButton == System.Windows.MessageBoxButton.YesNoCancel)
                {
                    this._para.MsgBoxResult = System.Windows.MessageBoxResult.Yes;
                }
                else
                {
                    this._para.MsgBoxResult = System.Windows.MessageBoxResult.OK;
                }
            }
            return base.ImformCmdReqApplyOK();
        }

        /// <summary>
        /// For an OK-only box, a cancel still records OK; otherwise it records Cancel.
        /// </summary>
        public override bool ImformCmdReqCancel()
        {
            if (this._para != null)
            {
                if (this._para.MsgBoxButton == System.Windows.MessageBoxButton.OK)
                {
                    this._para.MsgBoxResult = System.Windows.MessageBoxResult.OK;
                }
                else
                {
                    this._para.MsgBoxResult = System.Windows.MessageBoxResult.Cancel;
                }
            }
            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqFinish()
        {
            if (this._para != null)
            {
                // Records No as the result.
                this._para.MsgBoxResult = System.Windows.MessageBoxResult.No;
            }
            return base.ImformCmdReqCancel();
        }


        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            // Direct navigation follows the same rule as Next.
            return PageCalledOnNext(actPage);
        }




        /// <summary>
        /// Accepts any non-null page.
        /// </summary>
        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            if (actPage == null)
                return false;

            return true;
        }

        /// <summary>
        /// Going back is refused for every page, null or not.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            if (page == null)
                return false;
            return false;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
                return false;
            return true;
        }

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        public override void PageCalledOnShowPage(VMLPageBase page)
        {

        }
        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }
        public override void PageCalledOnHidePage(VMLPageBase page)
        {

        }
        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {

        }
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {

            // A null page counts as unmodified.
            if (page == null)
                return false;

            return page.IsModified;
        }
        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {

            return true;
        }
        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }
        public override bool PageCalledOnApply(VMLPageBase page)
        {
            return true;
        }
        public override void PageCalledOnOK(VMLPageBase page)
        {
        }

        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }


        public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            // A newly created VPageBackStackInfoStack is passed to the main VML together with the
            // active page.
            MVShared.View.Helper.VPageBackStackInfoStack infoStack = new MVShared.View.Helper.VPageBackStackInfoStack();

            return this._vmlMainBase.OnSetStack(infoStack, actPage);
        }
        public override void OnRealizeClose(MVShared.MView.Helper.WizCloseState closedState)
        {
            // Closing, like button layout below, is carried out by the main VML.
            this._vmlMainBase.OnRealizeClose(closedState);
        }
        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, MVShared.MView.Helper.NavigBottomParameter bpara)
        {
            return this._vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
    }
}
