/*
 * View-model for the repeater download error page, with no state or logic of its own. Each
 * lifecycle override passes this to the matching PageCalled* method of VMLPageBase, and the
 * boolean hooks return the base result unchanged. Unlike the other page view-models here, the
 * class is public. Page-specific behaviour can be added around each forwarding call, but the
 * PageCalled* call should be kept in every override.
 */
using MVShared;
using MVShared.MView.BaseClasses;
using MVShared.MView;

using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.Shared.Model;

namespace WizFWUpdateNS.PageRepeaterDownloadError
{
    /// <summary>
    /// View-Model for Page RepeaterDownloadError
    /// </summary>
    public class VMPageRepeaterDownloadError : VMLPageBase
    {
        //######################################################################
        //
        #region OnInitPage

        public override void OnInitPage()

        {
            base.OnInitPage();
            // Base initialization is done before the page is reported.
            base.PageCalledOnInitPage(this);
        }

        #endregion OnInitPage
        //
        //######################################################################
        //
        #region OnSetActive

        public override bool OnSetActive()
        {
            // The caller receives the base result without change.
            return base.PageCalledOnSetActive(this);
        }

        #endregion OnSetActive
        //
        //######################################################################
        //
        #region OnShowPage

        public override void OnShowPage()
        {
            // Nothing is computed for the view before the base call.
            base.PageCalledOnShowPage(this);
        }

        #endregion OnShowPage
        //
        //######################################################################
        //
        #region OnKillActive

        public override bool OnKillActive()
        {
            // Passes the base answer straight through.
            return base.PageCalledOnKillActive(this);
        }

        #endregion OnKillActive
        //
        //######################################################################
        //
        #region OnHidePage

        public override void OnHidePage()

        {
            // Only forwards; no page state is saved.
            base.PageCalledOnHidePage(this);
        }

        #endregion OnHidePage
        //
        //######################################################################
        //
        #region OnCleanupPage

        public override void OnCleanupPage()
        {
            // The page holds no resources of its own to free.
            base.PageCalledOnCleanupPage(this);
        }

        #endregion OnCleanupPage
        //
        //######################################################################
        //
        #region OnQueryIsModified

        public override bool OnQueryIsModified()
        {
            // With no fields here, modification state comes only from the base.
            return base.PageCalledOnQueryIsModified(this);
        }

        #endregion OnQueryIsModified
        //
        //######################################################################
        //
        #region OnQueryCancel

        public override bool OnQueryCancel()
        {
            // Returns the base answer unchanged.
            return base.PageCalledOnQueryCancel(this);
        }

        #endregion OnQueryCancel
        //
        //######################################################################
        //
        #region OnCancel

        public override void OnCancel()
        {
            // Cancel is handled by the base alone.
            base.PageCalledOnCancel(this);
        }

        #endregion OnCancel
    }

}
