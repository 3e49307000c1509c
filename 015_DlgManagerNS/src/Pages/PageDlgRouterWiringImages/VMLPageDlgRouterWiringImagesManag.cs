/*
 * Page manager for the router wiring images dialog, which has a single page. Create registers and
 * activates that page. When the dialog parameter has the expected type, it also hides the
 * navigation buttons. The page and view callbacks mostly return fixed answers or pass on to
 * _vmlMainBase, which receives stack, close and button requests.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgRouterWiringImages
{
  class VMLPageDlgRouterWiringImagesManag : VMLPageManagBase
  {
    DlgRouterWiringImagesParameter _para;



    public override bool Create()
    {
      Boolean result = false;

      // The page gets this manager as _PM before being registered under its page ID.
      VMLPageDlgRouterWiringImages vmlPage = new VMLPageDlgRouterWiringImages();
      vmlPage._PM = this;
      AddPage(vmlPage, (int)PageIDDlgManager.PageDlgRouterWiringImages);

      // The as cast yields null for any other parameter type, and then the buttons keep their
      // current setup.
      _para = _ivmFactory.GetParameter() as DlgRouterWiringImagesParameter;

      if(_para != null)
        ConfigureButtons();

      result = SetActivePage((int)PageIDDlgManager.PageDlgRouterWiringImages, false);

      return result;
    }

    private void ConfigureButtons()
    {
      // A single collapsed, non-enabled setting is applied to Next, Cancel, Back and Finish alike.
      var NavigBottomPara = new NavigBottomParameter(null, Visibility.Collapsed, false, false, false);

      OnRealizeBottomButton(NavigBottomBtnID.Next, NavigBottomPara);
      OnRealizeBottomButton(NavigBottomBtnID.Cancel, NavigBottomPara);
      OnRealizeBottomButton(NavigBottomBtnID.Back, NavigBottomPara);
      OnRealizeBottomButton(NavigBottomBtnID.Finish, NavigBottomPara);
    }

    /// <summary>
    /// Apply-OK, Cancel and Finish requests are all handled by the base cancel path.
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

    /// <summary>
    /// Direct navigation succeeds for any non-null page.
    /// </summary>
    public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
    {
      return PageCalledOnNext(actPage);
    }

    public override bool PageCalledOnNext(VMLPageBase actPage)
    {
      if(actPage == null)
        return false;

      return true;
    }

    /// <summary>
    /// Back navigation is refused in every case.
    /// </summary>
    public override bool PageCalledOnBack(VMLPageBase page)
    {
      if(page == null)
        return false;

      return false;
    }

    public override bool PageCalledOnFinish(VMLPageBase page)
    {
      if(page == null)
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
      if(page == null)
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

    /// <summary>
    /// The given stack is ignored; a newly created back stack object is passed on with the active
    /// page.
    /// </summary>
    public override bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
    {
      VPageBackStackInfoStack pS = new VPageBackStackInfoStack();

      return this._vmlMainBase.OnSetStack(pS, actPage);
    }

    public override void OnRealizeClose(WizCloseState closedState)
    {
      this._vmlMainBase.OnRealizeClose(closedState);
    }

    public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
    {
      return this._vmlMainBase.OnSetButtonNavigation(id, bpara);
    }
  }
}
