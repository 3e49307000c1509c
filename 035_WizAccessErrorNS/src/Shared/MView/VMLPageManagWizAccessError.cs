/*
 * Manages the wizard's content pages. Create registers the fault, hotline-call, result and
 * solution pages, subscribes to the model's internet-availability event, and picks the start page
 * from the active gateway and the hybrid router. After that it turns the back stack into at most
 * one placeholder entry for the main object and forwards close and bottom-button requests to it.
 * Texts come from the static factory's language resources. The lifecycle callbacks accept every
 * request, and a page counts as modified only by its own flag.
 */
using System.Windows;
using MCommon;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System.Collections;
using System.Collections.Generic;
using WizAccessErrorNS.PageFault;
using WizAccessErrorNS.PageHotlineCall;
using WizAccessErrorNS.PageResult;
using WizAccessErrorNS.PageSolution;
using WizAccessErrorNS.Shared.View.Helper;
using System.Windows.Controls;

namespace WizAccessErrorNS.Shared.MView
{
  internal class VMLPageManagWizAccessError : VMLPageManagBase
  {
    #region Privates

    /// <summary>
    /// Set in Create from Application.Current. Create uses it at once, so the application must
    /// implement ITAHMAppModelMain.
    /// </summary>
    private ITAHMAppModelMain _lorravexAppModelMain;

    /// <summary>
    /// Both fields are filled in Create: the model whose availability event this manager subscribes
    /// to, and the info object queried for the gateway and router.
    /// </summary>
    private ModelMain _modelmain = null;
    private MInfraISClientInfoMain _misMain = null;    
    #endregion

    #region c'trs/d'trs

    public VMLPageManagWizAccessError()
	  {
      
	  }

    #endregion


    public override bool OnRealizePageView(VMLPageBase newPage)
    {
      return base.OnRealizePageView(newPage);
    }

    public override bool Create()
    {
      bool bhr = false;

      bhr = base.Create();
      if (!bhr)
        return bhr;

      //pages (content)
      VMLPageFault vMLPageFault = new VMLPageFault();
      // Each page gets this manager as _PM before AddPage. The fault page uses it to set buttons
      // and to pass on every lifecycle event.
      vMLPageFault._PM = this;
      AddPage(vMLPageFault, (int)PageIDWizAccessError.PageFault);

      //pages (content)
      VMLPageHotlineCall vMLPageHotlineCall = new VMLPageHotlineCall();
      vMLPageHotlineCall._PM = this;
      AddPage(vMLPageHotlineCall, (int)PageIDWizAccessError.PageHotlineCall);

      //pages (content)
      VMLPageResult vMLPageResult = new VMLPageResult();
      vMLPageResult._PM = this;
      AddPage(vMLPageResult, (int)PageIDWizAccessError.PageResult);

      //pages (content)
      VMLPageSolution vMLPageSolution = new VMLPageSolution();
      vMLPageSolution._PM = this;
      AddPage(vMLPageSolution, (int)PageIDWizAccessError.PageSolution);

      _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
      _modelmain = _lorravexAppModelMain.GetModelMain();
      _modelmain.INetAvailableStateChanged += new System.EventHandler<MISCBCustomEventArgs<bool?>>(INetAvailable_StateChanged);
      _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
      string Gateway;
      CMIOB_Adapter adapter;
      CMIOB_Connection defaultGateway;
      CMIOB_IPMac ipmac;
      bool gwnowipv6;

      // Only the adapter output is used here; the gateway string, connection, IP/MAC and IPv6 flag
      // are not read.
      _misMain.GetActiveDefaultGatewayInfo(out Gateway, out adapter, out defaultGateway, out ipmac, out gwnowipv6);
      CMIOB_TR64Router speedportrouter = _misMain.GetActiveTR64Router4RouterTyp(InfoRouterType.InfoRouterType_HybridRouter);
      // A readable hybrid router seen on the active gateway's adapter starts on the solution page.
      // Every other case (no router, not readable, no gateway adapter or another one) starts on
      // the result page.
      if (speedportrouter != null)
      {
        if (speedportrouter._Visibility == Welvetro.MInfraIS2.Info.Visibility.readable)
        {
          if (adapter != null && adapter.DeviceID == speedportrouter.DeviceIDAdapterLastSeen_Ref)
          {
            bhr = SetActivePage((int)PageIDWizAccessError.PageSolution, false);
          }
          else
          {
            bhr = SetActivePage((int)PageIDWizAccessError.PageResult, false);
          }
        }
        else
        {
          bhr = SetActivePage((int)PageIDWizAccessError.PageResult, false);
        }
      }
      else
      {
        bhr = SetActivePage((int)PageIDWizAccessError.PageResult, false);
      }

      // The return value comes from SetActivePage for the chosen start page. The four pages stay
      // registered even if activation fails.
      return bhr;

    }

    /// <summary>
    /// Whatever the depth of the back stack, the main object sees at most one entry. An empty stack
    /// gives an empty info stack, and a stack of, say, three pages gives one entry with ID -1 and
    /// the text dummy.
    /// </summary>
    public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
    {
      VPageBackStackInfoStack pageInfoStack = new VPageBackStackInfoStack();
      if (pageBackStack.Count > 0)
      {
        pageInfoStack.Push(-1, "dummy");  // with -1: always old pages are stored by wizard main view !!!
      }
      return _vmlMainBase.OnSetStack(pageInfoStack, actPage);
    }

    public override string GetResourceString(int? pageid, string key)
    {
      // The as cast turns any entry that is not a string into null. GetResourceObject returns the
      // same entry without the cast.
      return WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key) as string;
    }

    public override object GetResourceObject(int? pageid, string key)
    {
      return WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key);
    }

    public override void OnRealizeClose(WizCloseState closedState)
    {
      _vmlMainBase.OnRealizeClose(closedState);
    }

    /// <summary>
    /// Pages set their buttons through this method, which forwards to the main object rather than
    /// straight to the bottom-bar manager.
    /// </summary>
    public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
    {
      return _vmlMainBase.OnSetButtonNavigation(id, bpara);
    }

    #region PlugIn -not needed yet but perhaps later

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

    /// <summary>
    /// A null page counts as unmodified; otherwise the page's IsModified flag decides.
    /// </summary>
    public override bool PageCalledOnQueryIsModified(VMLPageBase page)
    {
      return page == null ? false : page.IsModified;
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

    #endregion

    private void INetAvailable_StateChanged(object sender, MISCBCustomEventArgs<bool?> e)
    {
      if (e != null)
      {
          if (e.Data == true)
          {
          
          }
      }
    }

       

  }
}
