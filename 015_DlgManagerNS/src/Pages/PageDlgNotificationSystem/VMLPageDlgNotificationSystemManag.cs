/*
 * Manages the notification system dialog as a one-page collection under id 17. Create adds the
 * page, stores the factory parameter as a DlgNotificationSystemParameter and activates the page
 * without touching the bottom buttons. Apply, cancel and finish requests all end in the base
 * class's cancel handling, and the navigation hooks answer with fixed results. Back-stack, close
 * and button requests are forwarded to _vmlMainBase.
 */
using System.Collections;
using System.Collections.Generic;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;
using System.Windows;

namespace DlgManagerNS.Pages.PageDlgNotificationSystem
{
    #region ManagerClass
    /// <summary>
    /// Bearbeitet die Seitennavigation der Page-Collection.
    /// </summary>
    class VMLPageDlgNotificationSystemManag : VMLPageManagBase
    {
        /// <summary>
        /// Set in Create; null when the factory parameter is another type.
        /// </summary>
        DlgNotificationSystemParameter _para;

        #region construct
        public VMLPageDlgNotificationSystemManag()
        {
        }
        #endregion // construct

        #region override virtual-methods
        /// <summary>
        /// Erstellt die zur Anzeige kommenden Seiten und fügt sie der PageCollection hinzu.
        /// </summary>
        public override bool Create()
        {
            bool result = false;

            //Folder-Seiten
            VMLPageDlgNotificationSystem _vmlPageDlgNotificationSystem = new VMLPageDlgNotificationSystem();
            // The back-reference is set before AddPage, and the id 17 must match the one given to
            // SetActivePage.
            _vmlPageDlgNotificationSystem._PM = this;
            this.AddPage(_vmlPageDlgNotificationSystem, 17);

            _para = _ivmFactory.GetParameter() as DlgNotificationSystemParameter;

            // Returns whether activating page 17 succeeded.
            result = base.SetActivePage(17, false);
            return result;
        }

        /// <summary>
        /// Apply and finish are answered by the same base cancel handler as cancel, so all three
        /// requests end in one path.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqCancel()
        {
            return base.ImformCmdReqCancel();
        }

        public override bool ImformCmdReqFinish()
        {
            return base.ImformCmdReqCancel();
        }

        #region navigation-aspect
        /// <summary>
        /// Direct navigation is handled as next and succeeds for any non-null page.
        /// </summary>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return this.PageCalledOnNext(actPage);
        }

        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            if (actPage == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Back is refused for every page.
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }

            return false;
        }

        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }

            return true;
        }
        #endregion // navigation-aspect

        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        /// <summary>
        /// These lifecycle hooks accept unconditionally and do no work; only init calls the base.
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
        /// A null page counts as unmodified; otherwise the page's own IsModified is returned.
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            if (page != null)
            {
                return page.IsModified;
            }

            return false;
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
            bool _result = base.OnRealizePageView(newPage);

            return _result;
        }

        /// <summary>
        /// Passes a freshly built, empty back-stack info object to the main layer.
        /// </summary>
        public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            MVShared.View.Helper.VPageBackStackInfoStack _vpgeBSInfoStack = new MVShared.View.Helper.VPageBackStackInfoStack();

            return _vmlMainBase.OnSetStack(_vpgeBSInfoStack, actPage);
        }

        public override void OnRealizeClose(WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        /// <summary>
        /// Routes every button change to the main layer's OnSetButtonNavigation.
        /// </summary>
        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, MVShared.MView.Helper.NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
        #endregion // override virtual-methods
    }
    #endregion // ManagerClass

}
