using System.Windows;

using DlgManagerNS.Main;
using DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.View.Helper;
using MVShared.MView.Helper;

namespace DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems
{
    /// <summary>
    /// Logic of Page
    /// </summary>
    public class VMLPageDlgSolveOwnSharesProblems : VMLPageBase
    {
        /// <summary>
        /// Returns the current Page Parameter
        /// </summary>
        public DlgSolveOwnSharesProblemsParameter
            param { get { return GetParam<DlgSolveOwnSharesProblemsParameter>(); } }

        /// <summary>
        /// Returns the current Page ViewModel
        /// </summary>
        public VMPageDlgSolveOwnSharesProblems vm { get { return base.GetVM<VMPageDlgSolveOwnSharesProblems>(); } }
        
        /// <summary>
        /// is called immediately after the page has been created
        /// </summary>
        public override void OnInitPage()
        {
            // Base initialisation runs before the page manager is notified.
            base.OnInitPage();
            base.PageCalledOnInitPage(this);            
        }

        /// <summary>
        /// will be called if this page came visible
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            // This page keeps no state of its own. Every override below only forwards to the page
            // manager, which decides the result.
            return base.PageCalledOnSetActive(this);
        }

        
        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// will be called if this page is going invisible
        /// and another page wants to be visible
        /// </summary>
        /// <returns></returns>
        public override bool OnKillActive()
        {
            // Returning false keeps this page active.
            return base.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// will be called if this page will not be visible anymore
        /// </summary>
        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// will be called if this page must finally be removed and destroyed
        /// </summary>
        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }


        /// <summary>
        ///  returns whether the page has been modified (do automatically)
        /// </summary>
        /// <returns></returns>
        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this); ;
        }

        /// <summary>
        /// returns whether the cancelation can be processed or wether it
        /// has been canceled
        /// </summary>
        /// <returns>false: page could not be canceled (e.g. page is empty)</returns>
        public override bool OnQueryCancel()
        {
            // The page manager's answer decides whether the cancel goes ahead.
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        /// <summary>
        /// is called when the user clicks the Apply button
        /// </summary>
        /// <returns></returns>
        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        /// <summary>
        /// must be called when user presses the OK button
        /// </summary>
        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }

        /// <summary>
        /// is called when the user presses the Next button
        /// </summary>
        /// <returns></returns>
        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }

        /// <summary>
        /// must be caalled when user presses the Back button
        /// </summary>
        /// <returns></returns>
        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        /// <summary>
        /// must be called when the user presses the Obligatory
        /// Finish button
        /// </summary>
        public override bool OnFinish()
        {
            // The result of the page manager is passed on unchanged to the caller of Finish.
            return base.PageCalledOnFinish(this);
        }
    }
}
