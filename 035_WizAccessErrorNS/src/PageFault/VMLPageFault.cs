/*
 * Drives the fault page of the access-error wizard. When activated, it hides the cancel button,
 * picks one of two not-solved texts from the error code, and hands each lifecycle event to its
 * page manager. Leaving the page by cancel or finish first queues a report with the error code and
 * sets the shared parameter's result to ErrorInpix. OnInitPage must run before the router check or
 * the report, since both use the application object it caches.
 */
using MCommon;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System;
using System.Windows;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;


namespace WizAccessErrorNS.PageFault
{
  public class VMLPageFault : VMLPageBaseEx<VMPageFault, WizAccessErrorParameter>
  {
    /// <summary>
    /// Set in OnInitPage from Application.Current; it stays null if the application does not
    /// implement ITAHMAppModelMain.
    /// </summary>
    private ITAHMAppModelMain _lorravexAppModelMain;
    #region c'trs/d'trs  

    public override void OnInitPage()
    {
      base.OnInitPage();
       
      _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
      bool isErrorLAN = GetParam<WizAccessErrorParameter>().Check4LANProblem;
      PageCalledOnInitPage(this);
    }

    #endregion
    #region overrides

    public override bool OnSetActive()
    {
      // Only the button that ends the wizard (OnFinish) is enabled here, and the cancel button is collapsed with the call below.
      _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.ENABLE_NEXT);
      _PM.OnRealizeBottomButton(NavigBottomBtnID.cancel, new NavigBottomParameter(null, System.Windows.Visibility.Collapsed, false, false, false));  // user specific unless required now


      WizAccessErrorParameter wizAccessErrorParameter = GetParam<WizAccessErrorParameter>();
      // The choice rests on the code's string form. A code whose text starts with H selects the
      // first message, which names both DSL and LTE; any other code selects the general message.
      if (wizAccessErrorParameter._InpixErrorCode.ToString().StartsWith("H"))
      {
        vm.ErrorNotSolvedText.Value = "Ihr Fehler konnte nicht behoben werden. Es kann weiterhin keine vollständige Internetverbindung über DSL und LTE hergestellt werden.";
      }
      else
      {
        vm.ErrorNotSolvedText.Value = "Ihr Fehler konnte nicht behoben werden. Es kann weiterhin keine Internetverbindung hergestellt werden.";
      }
      // The manager's answer decides whether activation succeeds.
      return PageCalledOnSetActive(this);
    }

    public override void OnShowPage()
    {
      PageCalledOnShowPage(this);
    }


    public override bool OnKillActive()
    {
      return PageCalledOnKillActive(this);
    }

    public override void OnHidePage()
    {
      PageCalledOnHidePage(this);
    }

    public override void OnCleanupPage()
    {
      PageCalledOnCleanupPage(this);
    }

    public override bool OnQueryIsModified()
    {
      return PageCalledOnQueryIsModified(this);
    }

    public override bool OnQueryCancel()
    {
      return PageCalledOnQueryCancel(this);
    }

    /// <summary>
    /// The report is queued and the result set before the manager learns of the cancel.
    /// </summary>
    public override void OnCancel()
    {
      createCloseInpixData();
      PageCalledOnCancel(this);
    }

    public override bool OnApply()
    {
      return PageCalledOnApply(this);
    }

    public override void OnOK()
    {
      PageCalledOnOK(this);
    }

    public override bool OnNext()
    {
       return PageCalledOnNext(this);
    }

    public override bool OnBack()
    {
      return PageCalledOnBack(this);
    }

    /// <summary>
    /// As with cancel, the report and result are set before the manager decides on finish, so the
    /// result is ErrorInpix even if finish is refused.
    /// </summary>
    public override bool OnFinish()
    {
      createCloseInpixData();
      return PageCalledOnFinish(this);
    }

  

    #endregion

    #region PageFault

    /// <summary>
    /// Returns true only when a hybrid router is found, its visibility is readable, it is signaled,
    /// and the active default gateway's adapter has the device ID the router was last seen on.
    /// Every other case returns false.
    /// </summary>
    public bool isHybridRouterinBestRoute()
    {
        bool hybridroutervisible = false;
        MInfraISClientInfoMain misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
        string Gateway;
        CMIOB_Adapter adapter;
        CMIOB_Connection defaultGateway;
        CMIOB_IPMac ipmac;
        bool gwnowipv6;

        misMain.GetActiveDefaultGatewayInfo(out Gateway, out adapter, out defaultGateway, out ipmac, out gwnowipv6);
        CMIOB_TR64Router speedportrouter = misMain.GetActiveTR64Router4RouterTyp(InfoRouterType.InfoRouterType_HybridRouter);

        if (speedportrouter != null)
        {
            if (speedportrouter._Visibility == Welvetro.MInfraIS2.Info.Visibility.readable && speedportrouter.isSignaled == true)
            {
                if (adapter.DeviceID == speedportrouter.DeviceIDAdapterLastSeen_Ref)
                {
                    hybridroutervisible = true;
                }
            
            }
            else
            {
                hybridroutervisible = false;
            }
        }
        else
        {
            hybridroutervisible = false;
        }
        return hybridroutervisible;
    }
    public void sendInpix()
    {
      // The error code goes into the query with the suffix _Error and is sent with the tag FA. For
      // a code whose text is X, the parameter reads X_Error.
      _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects("http://redirect.example/fehlerassistent/index.php?var="+ GetParam<WizAccessErrorParameter>()._InpixErrorCode+ "_Error", "FA");
    }

    public void createCloseInpixData()
    {
      sendInpix();
      // The result is set after the report is queued, so anything reading the parameter after
      // close sees ErrorInpix.
      GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.ErrorInpix;
    }

    #endregion
  }
}
