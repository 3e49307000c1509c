/*
 * Bottom navigation manager of the connection wizard. Create registers one bottom navigation page
 * under the NavigBottom ID and makes it active. The lifecycle callbacks accept every step without
 * further work, and navigation button requests are handed on to the active page.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MInfraIS2.Info;
using MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// manages Bottom Theme
    /// </summary>
    class VMLNavigBottomManagWizConnection : VMLPageManagBase, IVMLWizNavigButton
    {
        /// <summary>
        /// ctor
        /// </summary>
        public VMLNavigBottomManagWizConnection()
        {
        }

        #region IManagPage
        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        /// <summary>
        /// If the base setup fails it returns false before any page is added. Otherwise it returns
        /// the result of activating the navigation page.
        /// </summary>
        public override bool Create()
        {
            bool ret = false;
            ret = base.Create();
            if (ret == false)
                return ret;
            // Add Children
            WizConnectionNS.NavigBottom.VMLNavigBottom myPage = new WizConnectionNS.NavigBottom.VMLNavigBottom();
            // The manager link is set before AddPage so the page can reach this manager.
            myPage._PM = this;
            base.AddPage(myPage, (int)WizConnectionNS.Shared.View.Helper.PageIDWizConnection.NavigBottom);

            // Set active page
            ret = base.SetActivePage((int)WizConnectionNS.Shared.View.Helper.PageIDWizConnection.NavigBottom, false);

            return ret;
        }
        #endregion IManagPage

        #region Callback from page (of manager)
        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        /// <summary>
        /// Activation, kill, cancel query, apply, next, back and finish all answer true, so this
        /// manager never blocks a step.
        /// </summary>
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

        /// <summary>
        /// The page decides its own modified state; a null page counts as unmodified.
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            return (page != null) ? page.IsModified : false;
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

        public override bool PageCalledOnNext(VMLPageBase page)
        {
            return true;
        }

        public override bool PageCalledOnBack(VMLPageBase page)
        {
            return true;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            return true;
        }
        #endregion Callback from page (of manager)


        #region IVMLWizNavigButton
        /// <summary>
        /// Forwards the button request to the active page when that page implements
        /// IVMLWizNavigButton. It returns false when there is no active page or it does not
        /// implement the interface.
        /// </summary>
        public bool SetButtonNavigation(MVShared.View.Helper.NavigBottomBtnID id, NavigBottomParameter para)
        {
            bool ret = false;

            // get active page
            VMLPageBase activePage = GetActivePage();
            if (activePage != null)
            {
                IVMLWizNavigButton wizButton = activePage as IVMLWizNavigButton;
                if (wizButton != null)
                {
                    ret = wizButton.SetButtonNavigation(id, para);
                }
            }

            return ret;
        }
        #endregion IVMLWizNavigButton
    }
}
