using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;

using Welvetro.MInfraIS2.Info;

using MCommon;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MView = MVShared.MView;
using MVShared.View.Helper;
using Welvetro.MSystemHlp;
using MVShared.View.ValueConverter;
using MVShared.Model;
using Visibility = System.Windows.Visibility;
using DlgManagerNS.Shared.View.Helper;
namespace DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems
{
    #region Manager-Klasse
    // ++=======================================================================================
    /// <summary>
    /// Verwaltet die Seiten des Dialogs
    /// </summary>
    class VMLPageSolveOwnSharesProblemsManag : VMLPageManagBase
    {
        DlgSolveOwnSharesProblemsParameter _para;

        // ++=======================================================================================
        /// <summary>
        ///  Basiskonstruktor
        /// </summary>
        public VMLPageSolveOwnSharesProblemsManag()
        {
        }

        // ++=======================================================================================
        /// <summary>
        /// Erzeugt die Page des Dialogs und aktiviert sie
        /// </summary>
        /// <returns>true wenn die Page aktiviert wurde</returns>
        public override bool Create()
        {
            // The page is added before the parameter is read, and then it is activated. The
            // buttons are set only when the parameter has the expected type.
            bool result = false;

            VMLPageDlgSolveOwnSharesProblems page;

            page = new VMLPageDlgSolveOwnSharesProblems();
            page._PM = this;
            AddPage(page, (int)PageIDDlgManager.PageDlgSolveOwnSharesProblems);

            DlgSolveOwnSharesProblemsParameter para = _ivmFactory.GetParameter() as DlgSolveOwnSharesProblemsParameter;
            _para = para;
            if (_para != null)
            {
                ConfigureButtons();
            }

            result = SetActivePage((int)PageIDDlgManager.PageDlgSolveOwnSharesProblems);

            return result;
        }

        /// <summary>
        /// Only OK is visible; Back, Next and Cancel share one collapsed parameter.
        /// </summary>
        private void ConfigureButtons()
        {
            NavigBottomParameter nbPara = new NavigBottomParameter(null, Visibility.Collapsed);

            OnRealizeBottomButton(NavigBottomBtnID.BtnOK, new NavigBottomParameter("OK", Visibility.Visible, true, true));

            OnRealizeBottomButton(NavigBottomBtnID.BtnBack, nbPara);
            OnRealizeBottomButton(NavigBottomBtnID.BtnNext, nbPara);
            OnRealizeBottomButton(NavigBottomBtnID.BtnCancel, nbPara);
        }
        #endregion

        /// <summary>
        /// The result is written into the parameter before the base closes the dialog, so the
        /// caller can read it afterwards.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            VMLPageDlgSolveOwnSharesProblems page = GetActivePage() as VMLPageDlgSolveOwnSharesProblems;
            if (_para != null)
            {
                _para.Result = SolveOwnSharesProblemsResult.OK;
            }
            return base.ImformCmdReqApplyOK();
        }

        /// <summary>
        /// Same as OK but records Cancel; skipped if the parameter is missing.
        /// </summary>
        public override bool ImformCmdReqCancel()
        {
            if (_para != null)
            {
                _para.Result = SolveOwnSharesProblemsResult.Cancel;
            }
            return base.ImformCmdReqCancel();
        }


        /// <summary>
        /// Direct navigation is handled as Next, which succeeds whenever a page is given.
        /// </summary>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return PageCalledOnNext(actPage);
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt nachdem die Page ausgeblendet wurde. 
        /// Es ist moeglich die Buttonleiste anzupassen bzw. Aktionen durchzufuehren bevor die neue Page angezeigt wird
        /// </summary>
        public override bool PageCalledOnNext(VMLPageBase actPage)
        {
            return actPage != null;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt nachdem die Page ausgeblendet wurde. 
        /// Es ist moeglich die Buttonleiste anzupassen bzw. Aktionen durchzufuehren bevor die neue Page angezeigt wird
        /// </summary>
        public override bool PageCalledOnBack(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }
            bool result = false;

            return result;
        }

        // ++=======================================================================================
        public override bool PageCalledOnFinish(VMLPageBase page)
        {
            return page != null;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet bevor die Page aktiviert wird.
        /// Es ist moeglich die Buttonleiste anzupassen bzw. Aktionen durchzufuehren bevor die neue Page angezeigt wird.
        /// </summary>
        public override void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn die Page aktiviert wird.
        /// </summary>
        public override bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn die Page angezeigt wird
        /// </summary>
        public override void PageCalledOnShowPage(VMLPageBase page)
        {
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt nachdem die Page ausgeblendet wurde. 
        /// Es ist moeglich die Buttonleiste anzupassen bzw. Aktionen durchzufuehren bevor die neue Page angezeigt wird
        /// </summary>
        public override bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt nachdem die Page ausgeblendet wurde. 
        /// Es ist moeglich die Buttonleiste anzupassen bzw. Aktionen durchzufuehren bevor die neue Page angezeigt wird
        /// </summary>
        public override void PageCalledOnHidePage(VMLPageBase page)
        {
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn die Page destruktiert wird
        /// </summary>
        public override void PageCalledOnCleanupPage(VMLPageBase page)
        {

        }

        // ++=======================================================================================
        /// <summary>
        /// Entscheidet ob die Seite modifiziert wurde
        /// </summary>
        public override bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            return page != null && page.IsModified;
        }

        // ++=======================================================================================
        /// <summary>
        /// Entscheidet ob die Seite cancellable ist
        /// </summary>
        public override bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            return true;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn der Cancellbutton gedrueckt wird
        /// </summary>
        public override void PageCalledOnCancel(VMLPageBase page)
        {
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn, Applybutton gedrueckt wird
        /// </summary>
        public override bool PageCalledOnApply(VMLPageBase page)
        {
            return true;
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn der Okbutton gedrueckt wird
        /// </summary>
        public override void PageCalledOnOK(VMLPageBase page)
        {
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn die Page angezeigt werden soll
        /// </summary>
        public override bool OnRealizePageView(VMLPageBase newPage)
        {
            return base.OnRealizePageView(newPage);
        }

        // ++=======================================================================================
        /// <summary>
        /// Dieser Call findet statt wenn der Page-Stack angezeigt werden soll
        /// </summary>
        public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            VPageBackStackInfoStack vinfo = new VPageBackStackInfoStack();

            return _vmlMainBase.OnSetStack(vinfo, actPage);
        }

        // ++=======================================================================================
        /// <summary>
        /// Leitet das Schliessen an das Hauptfenster weiter
        /// </summary>
        public override void OnRealizeClose(MVShared.MView.Helper.WizCloseState closedState)
        {
            _vmlMainBase.OnRealizeClose(closedState);
        }

        // ++=======================================================================================
        /// <summary>
        /// Setzt einen Button der Buttonleiste
        /// </summary>
        public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
    }
}
