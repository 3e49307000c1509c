/*
 * Manages a message-box style dialog as a one-page collection under id 15. Create reads a
 * DlgMessageRouterCnfWLANParameter from the factory, hides all bottom buttons and then shows those
 * that fit its MsgBoxButton value. The commit button carries OK or Ja, the cancel button Abbrechen
 * and the apply button Nein. The three request handlers write a MessageBoxResult into that same
 * parameter object before passing control to the base class, so the answer is left in the
 * parameter. Button, back-stack and close requests go to _vmlMainBase.
 */
using System.Collections;
using System.Collections.Generic;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;
using System.Windows;

namespace DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN
{
    #region ManagerClass
    /// <summary>
    /// Bearbeitet die Seitennavigation der Page-Collection.
    /// </summary>
    class VMLPageDlgMessageRouterCnfWLANManag : VMLPageManagBase
    {
        /// <summary>
        /// Shared between Create, which reads the button set from it, and the request handlers,
        /// which store the result in it. It is null if the factory supplies another type.
        /// </summary>
        DlgMessageRouterCnfWLANParameter _para;

        #region construct
        public VMLPageDlgMessageRouterCnfWLANManag()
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
            VMLPageDlgMessageRouterCnfWLAN _vmlPageDlgMessageRouterCnfWLAN = new VMLPageDlgMessageRouterCnfWLAN();
            _vmlPageDlgMessageRouterCnfWLAN._PM = this;
            this.AddPage(_vmlPageDlgMessageRouterCnfWLAN, 15);

            // With no matching parameter, no button is configured here, and the page is still
            // activated below.
            _para = _ivmFactory.GetParameter() as DlgMessageRouterCnfWLANParameter;
            if (_para != null)
            {
                // Everything is collapsed first, so each case only has to show its own buttons;
                // any button a case does not mention stays hidden.
                this.DisableAllButtons();
                // Example: YesNo shows Ja on the commit button and Nein on the apply button, while
                // cancel stays collapsed. Any value not listed leaves all four buttons hidden.
                switch (_para.MsgBoxButton)
                {
                    case MessageBoxButton.OK:
                        {
                            NavigBottomParameter _nbpara = new NavigBottomParameter("OK", Visibility.Visible, true, true, false);
                            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _nbpara);
                        }
                        break;
                    case MessageBoxButton.OKCancel:
                        {
                            NavigBottomParameter _nbpara = new NavigBottomParameter("OK", Visibility.Visible, true, true, false);
                            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _nbpara);

                            _nbpara = new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true);
                            this.OnRealizeBottomButton(NavigBottomBtnID._3btnNaviCancel, _nbpara);
                        }
                        break;
                    case MessageBoxButton.YesNo:
                        {
                            NavigBottomParameter _nbpara = new NavigBottomParameter("Ja", Visibility.Visible, true, true, false);
                            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _nbpara);

                            _nbpara = new NavigBottomParameter("Nein", Visibility.Visible, true, false, true);
                            this.OnRealizeBottomButton(NavigBottomBtnID._1btnNaviApply, _nbpara);
                        }
                        break;
                    // Compared with YesNo, Ja here has its second flag false and Nein its third
                    // flag false, while Abbrechen takes the cancel slot with its third flag true.
                    case MessageBoxButton.YesNoCancel:
                        {
                            NavigBottomParameter _nbpara = new NavigBottomParameter("Ja", Visibility.Visible, true, false, false);
                            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _nbpara);

                            _nbpara = new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true);
                            this.OnRealizeBottomButton(NavigBottomBtnID._3btnNaviCancel, _nbpara);

                            _nbpara = new NavigBottomParameter("Nein", Visibility.Visible, true, false, false);
                            this.OnRealizeBottomButton(NavigBottomBtnID._1btnNaviApply, _nbpara);
                        }
                        break;
                    default:
                        break;
                }
            }

            result = base.SetActivePage(15, false);
            return result;
        }

        private void DisableAllButtons()
        {
            NavigBottomParameter _param = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);

            this.OnRealizeBottomButton(NavigBottomBtnID._4btnNaviNext, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._6btnNaviCommit, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._3btnNaviCancel, _param);
            this.OnRealizeBottomButton(NavigBottomBtnID._1btnNaviApply, _param);
        }

        /// <summary>
        /// Stores Yes when the button set is YesNo or YesNoCancel and OK otherwise, so OKCancel
        /// gives OK, before the base handles the request.
        /// </summary>
        public override bool ImformCmdReqApplyOK()
        {
            if (_para != null)
            {
                if ((_para.MsgBoxButton == MessageBoxButton.YesNo)
                    || (_para.MsgBoxButton == MessageBoxButton.YesNoCancel))
                {
                    _para.MsgBoxResult = MessageBoxResult.Yes;
                }
                else
                {
                    _para.MsgBoxResult = MessageBoxResult.OK;
                }
            }

            return base.ImformCmdReqApplyOK();
        }

        /// <summary>
        /// A dialog with only OK reports OK even on cancel; every other button set reports Cancel.
        /// </summary>
        public override bool ImformCmdReqCancel()
        {
            if (_para != null)
            {
                if ((_para.MsgBoxButton == MessageBoxButton.OK))
                {
                    _para.MsgBoxResult = MessageBoxResult.OK;
                }
                else
                {
                    _para.MsgBoxResult = MessageBoxResult.Cancel;
                }
            }


            return base.ImformCmdReqCancel();
        }

        /// <summary>
        /// Records No, then hands over to the base class's cancel handling rather than its finish
        /// handling.
        /// </summary>
        public override bool ImformCmdReqFinish()
        {
            if (_para != null)
            {
                _para.MsgBoxResult = MessageBoxResult.No;
            }

            return base.ImformCmdReqCancel();
        }

        #region navigation-aspect
        /// <summary>
        /// Direct navigation counts as a next request and succeeds for any non-null page.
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
        /// These lifecycle hooks accept unconditionally and do nothing themselves; only init passes
        /// the call to the base.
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
        /// A null page counts as unmodified; otherwise the page's IsModified flag is returned.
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
        /// Builds a fresh, empty back-stack info object for the main layer and returns its result.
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
        /// Every button change from Create and DisableAllButtons lands in the main layer's
        /// OnSetButtonNavigation.
        /// </summary>
        public override bool OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID id, MVShared.MView.Helper.NavigBottomParameter bpara)
        {
            return _vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
        #endregion // override virtual-methods
    }
    #endregion // ManagerClass

}
