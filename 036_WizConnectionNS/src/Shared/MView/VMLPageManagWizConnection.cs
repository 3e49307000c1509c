/*
 * Runs a connection wizard's page flow. Create reads the start mode from the shared
 * WizConnectionParameter, registers only the page view models that mode can reach under fixed ids,
 * sets the wizard buttons and activates the first page. Pages store their choices and entered data
 * in that same parameter object. GetNextPage reads those values together with the current page id
 * to pick the next id, copying data into the target page's data object or closing the wizard along
 * the way. PageCalledOnNext and OnRealizePageCMDDirectNavig drive forward moves through
 * GetNextPage, Back replays the page back stack, and the Realize methods forward view updates to
 * _vmlMainBase.
 */
namespace WizConnectionNS.Shared.MView
{
  using System;
  using System.Diagnostics;
  using System.Collections;
  using System.Security;
  using System.Resources;
  using System.Windows;
  using System.Windows.Controls;
  using System.IO;

  using DlgManagerNS;

  using MVShared.MView;
  using MVShared.View.Helper;
  using MVShared.MView.Helper;
  using MVShared.MView.BaseClasses;
  using Welvetro.MSystemHlp;
  using Welvetro.MSystemHlp.WLAN;
  using WLanTOnlineEncryption = Welvetro.MSystemHlp.WLAN.WLanObleNorEncryption;
  using WizConnectionNS.Shared.View;
  using WizConnectionNS.Shared.View.Helper;
  using WizConnectionNS.Pages.PageConnNew;
  using WizConnectionNS.Pages.PageCnfDialUp;
  using WizConnectionNS.Pages.PageCnfDSL;
  using WizConnectionNS.Pages.PageCnfEMail;
  using WizConnectionNS.Pages.PageCheckWLANConnection;
  using WizConnectionNS.Pages.PageCnfRouterMode;
  using WizConnectionNS.Pages.PageCnfRouterWLAN;
  using WizConnectionNS.Pages.PageCnfRouterWLAN2;
  using WizConnectionNS.Pages.PageCnfRouterAAKBrowser;
  using WizConnectionNS.Pages.PageCnfTalvoZoHS;
  using WizConnectionNS.Pages.PageCnfWLANProfileHS;
  using WizConnectionNS.Pages.PageWLANHSList;
  using WizConnectionNS.Pages.PageWelcome;
  using WizConnectionNS.Pages.PageINetAvailability;


  /// <summary>
  /// manage pages
  /// </summary>
  internal class VMLPageManagWizConnection : VMLPageManagBase
  {

    

    

    /// <summary>
    /// Typed view of the wizard's shared parameter object; pages and GetNextPage exchange
    /// navigation commands and page data through it. Each access fetches it again from _ivmFactory
    /// rather than caching it.
    /// </summary>
    public WizConnectionParameter param
    {
      // The as cast yields null instead of throwing when the factory's parameter is not a
      // WizConnectionParameter; any member access through param would then throw
      // NullReferenceException.
      get { return this._ivmFactory.GetParameter() as WizConnectionParameter; }
    }

    /// <summary>
    /// init objects
    /// </summary>
    public VMLPageManagWizConnection()
      : base()
    {
      


    }




    /// <summary>
    /// create all resources
    /// </summary>
    /// <returns>bool</returns>
    public override bool Create()
    {
      // Ends up true only if base.Create succeeds and the final SetActivePage of the chosen branch
      // succeeds; the AddPage calls themselves are not checked.
      bool bRet = false;

      
      // The base manager must be created before any page is added, so a failed base creation
      // returns false at once with no pages registered.
      bRet = base.Create();
      if (bRet == false) return bRet;



      




      // Exactly one branch runs, chosen by the start mode. Each special mode registers the pages
      // of its own short flow, and the final else registers the full set for the welcome or
      // new-connection flow. Navigation later looks pages up by these ids through GetPageObj, so a
      // target id must be registered in the branch that was taken.
      if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfWlanProfHS)
      {
        //===================================================================
        //===================================================================
        //===================================================================

        Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS pageCnfWLANProfileHS = 
          new Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS();
        // Each page is given its back reference to this manager before it is registered, so it is
        // wired up before it can become active.
        pageCnfWLANProfileHS._PM = this;
        // The enum value cast to int is the key that SetActivePage and GetPageObj later use to
        // find this page again.
        this.AddPage(pageCnfWLANProfileHS, (int)PageIDWizConnection.PageCnfWLANProfileHS);


        // The WPS page and its result page are registered in this mode as well, each under its own
        // id, next to the hotspot profile page that starts the flow.
        Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS pageCnfWLANWPS =
          new Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS();
        pageCnfWLANWPS._PM = this;
        this.AddPage(pageCnfWLANWPS, (int)PageIDWizConnection.PageCnfWLANWPS);


        Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult pageCnfWLANWPSResult =
          new WizConnectionNS.Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult();
        pageCnfWLANWPSResult._PM = this;
        this.AddPage(pageCnfWLANWPSResult, (int)PageIDWizConnection.PageCnfWLANWPSResult);




        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfWLANProfileHS);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfWlanProfManual)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual pageCnfWLANProfileManual = 
          new Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual();
        // In this mode, leaving the manual profile page assigns no next id in GetNextPage, because
        // only the Welcome_InitalConfig start mode sets a result and closes from there.
        pageCnfWLANProfileManual._PM = this;
        this.AddPage(pageCnfWLANProfileManual, (int)PageIDWizConnection.PageCnfWLANProfileManual);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfWLANProfileManual);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfTMobHS)
      {
        //===================================================================
        //===================================================================
        //===================================================================

        Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS pageCnfTalvoZoHS = 
          new Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS();
        // Single-page hotspot flow; when this page is left, GetNextPage closes the wizard with the
        // OK state.
        pageCnfTalvoZoHS._PM = this;
        this.AddPage(pageCnfTalvoZoHS, (int)PageIDWizConnection.PageCnfTalvoZoHS);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfTalvoZoHS);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfDSL)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfDSL.VMLPageCnfDSL pageCnfDSL =
          new Pages.PageCnfDSL.VMLPageCnfDSL();
        // DSL configuration on its own, started with only the cancel button enabled.
        pageCnfDSL._PM = this;
        this.AddPage(pageCnfDSL, (int)PageIDWizConnection.PageCnfDSL);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfDSL);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfDialUp)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfDialUp.VMLPageCnfDialUp pageCnfDialUp = 
          new Pages.PageCnfDialUp.VMLPageCnfDialUp();
        // Dial-up configuration on its own, with the same cancel-only button setup as the other
        // single-page modes.
        pageCnfDialUp._PM = this;
        this.AddPage(pageCnfDialUp, (int)PageIDWizConnection.PageCnfDialUp);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfDialUp);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfEMail)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfEMail.VMLPageCnfEMail pageCnfEMail = 
          new Pages.PageCnfEMail.VMLPageCnfEMail();
        // E-mail configuration on its own; in the general flow the same page is reached from
        // PageINetAvailable's NewEMailAddr command.
        pageCnfEMail._PM = this;
        this.AddPage(pageCnfEMail, (int)PageIDWizConnection.PageCnfEMail);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_CANCEL);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfEMail);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfRouterWLAN)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd pageCnfRouterPwd = 
          new Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd();
        // Router WLAN flow starts at the password page. Per GetNextPage, a SwitchOFF config mode
        // there closes the wizard, while any other mode continues to the WLAN switch page.
        pageCnfRouterPwd._PM = this;
        this.AddPage(pageCnfRouterPwd, (int)PageIDWizConnection.PageIDCnfRouterPwd);

        // Target of the password page whenever pageCnfTR64RouterConfigMode is not SwitchOFF.
        Pages.PageCnfRouterWLANSwitch.VMLPageCnfRouterWLANSwitch pageCnfRouterWLANSwitch = 
          new Pages.PageCnfRouterWLANSwitch.VMLPageCnfRouterWLANSwitch();
        pageCnfRouterWLANSwitch._PM = this;
        this.AddPage(pageCnfRouterWLANSwitch, (int)PageIDWizConnection.PageIDCnfRouterWLANSwitch);

        // GetNextPage sends this page on to the router hint page.
        Pages.PageCnfRouterWLAN2.VMLPageCnfRouterWLAN2 pageCnfRouterWLAN2 = 
          new Pages.PageCnfRouterWLAN2.VMLPageCnfRouterWLAN2();
        pageCnfRouterWLAN2._PM = this;
        this.AddPage(pageCnfRouterWLAN2, (int)PageIDWizConnection.PageCnfRouterWLAN2);

        // The hint page always leads to the result page in GetNextPage.
        Pages.PageCnfRouterHint.VMLPageCnfRouterHint pageCnfRouterHint = 
          new Pages.PageCnfRouterHint.VMLPageCnfRouterHint();
        pageCnfRouterHint._PM = this;
        this.AddPage(pageCnfRouterHint, (int)PageIDWizConnection.PageIDCnfRouterHint);

        // Last page of the router chain, reached only from the hint page.
        Pages.PageCnfRouterResult.VMLPageCnfRouterResult pageCnfRouterResult =
          new Pages.PageCnfRouterResult.VMLPageCnfRouterResult();
        pageCnfRouterResult._PM = this;
        this.AddPage(pageCnfRouterResult, (int)PageIDWizConnection.PageIDCnfRouterResult);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageIDCnfRouterPwd);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfSELROLIAServices)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfSELROLIAServicesOverview.VMLPageCnfSELROLIAServicesOverview pageCnfSELROLIAServicesOverview =
          new Pages.PageCnfSELROLIAServicesOverview.VMLPageCnfSELROLIAServicesOverview();
        // Services flow registers the overview plus both login pages, because GetNextPage moves
        // from the overview to either login page depending on pageSELROLIAServicesCMDType, and can
        // return from a login page to the overview.
        pageCnfSELROLIAServicesOverview._PM = this;
        this.AddPage(pageCnfSELROLIAServicesOverview, (int)PageIDWizConnection.PageCnfSELROLIAServicesOverview);

        Pages.PageCnfSELROLIAServiceMedienCenterLogin.VMLPageCnfSELROLIAServiceMedienCenterLogin
          pageCnfSELROLIAServiceMedienCenterLogin =
          new Pages.PageCnfSELROLIAServiceMedienCenterLogin.VMLPageCnfSELROLIAServiceMedienCenterLogin();
        pageCnfSELROLIAServiceMedienCenterLogin._PM = this;
        // The id on the continued line must match the one GetNextPage targets for the
        // NewMediencenterLogin command.
        this.AddPage(pageCnfSELROLIAServiceMedienCenterLogin, 
          (int)PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin);

        Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMLPageCnfSELROLIAServiceMeineDiensteLogin
          pageCnfSELROLIAServiceMeineDiensteLogin =
          new Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMLPageCnfSELROLIAServiceMeineDiensteLogin();
        pageCnfSELROLIAServiceMeineDiensteLogin._PM = this;
        // Target of the NewMeineDiensteLogin command from the overview.
        this.AddPage(pageCnfSELROLIAServiceMeineDiensteLogin, 
          (int)PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfSELROLIAServicesOverview);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfSELROLIAServicesMedienCenter)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfSELROLIAServiceMedienCenterLogin.VMLPageCnfSELROLIAServiceMedienCenterLogin
          pageCnfSELROLIAServiceMedienCenterLogin =
          new Pages.PageCnfSELROLIAServiceMedienCenterLogin.VMLPageCnfSELROLIAServiceMedienCenterLogin();
        // Direct login mode registers only this page. GetNextPage targets the overview only when
        // the login data's EntryPoint is ServicesOverviewDialogue.
        pageCnfSELROLIAServiceMedienCenterLogin._PM = this;
        this.AddPage(pageCnfSELROLIAServiceMedienCenterLogin,
          (int)PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfSELROLIAServicesMeineDienste)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMLPageCnfSELROLIAServiceMeineDiensteLogin
          pageCnfSELROLIAServiceMeineDiensteLogin =
          new Pages.PageCnfSELROLIAServiceMeineDiensteLogin.VMLPageCnfSELROLIAServiceMeineDiensteLogin();
        // Same single-page setup as the MedienCenter login mode, for the other login page.
        pageCnfSELROLIAServiceMeineDiensteLogin._PM = this;
        this.AddPage(pageCnfSELROLIAServiceMeineDiensteLogin,
          (int)PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfBandbreitenAnalyse)
      {
        // Bandwidth analysis login as a single-page flow, started with the Next button instead of
        // cancel-only.
        Pages.PageCnfBandbreitenAnalyseLogin.VMLPageCnfBandbreitenAnalyseLogin pageCnfBandbreitenAnalyseLogin =
          new WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin.VMLPageCnfBandbreitenAnalyseLogin();
        pageCnfBandbreitenAnalyseLogin._PM = this;
        this.AddPage(pageCnfBandbreitenAnalyseLogin, (int)PageIDWizConnection.PageCnfBandbreitenAnalyseLogin);

        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfBandbreitenAnalyseLogin);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfWlanHSList)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageWLANHSList.VMLPageWLANHSList pageWLANHSList = 
          new Pages.PageWLANHSList.VMLPageWLANHSList();
        // Hotspot list flow: the list page plus the three configuration pages that GetNextPage may
        // choose after the list, namely the hotspot profile, manual profile and TalvoZo hotspot
        // pages.
        pageWLANHSList._PM = this;
        this.AddPage(pageWLANHSList, (int)PageIDWizConnection.PageWLANHSList);

        Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS pageCnfWLANProfileHS = 
          new Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS();
        pageCnfWLANProfileHS._PM = this;
        this.AddPage(pageCnfWLANProfileHS, (int)PageIDWizConnection.PageCnfWLANProfileHS);

        Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual pageCnfWLANProfileManual = 
          new Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual();
        pageCnfWLANProfileManual._PM = this;
        this.AddPage(pageCnfWLANProfileManual, (int)PageIDWizConnection.PageCnfWLANProfileManual);

        Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS pageCnfTalvoZoHS =
          new Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS();
        pageCnfTalvoZoHS._PM = this;
        this.AddPage(pageCnfTalvoZoHS, (int)PageIDWizConnection.PageCnfTalvoZoHS);




        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageWLANHSList);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfWlanWPS)
      {
        // WPS mode registers the WPS page and its result page, which GetNextPage always picks
        // after the WPS page.
        Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS pageCnfWLANWPS =
          new Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS();
        pageCnfWLANWPS._PM = this;
        this.AddPage(pageCnfWLANWPS, (int)PageIDWizConnection.PageCnfWLANWPS);

        Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult pageCnfWLANWPSResult =
          new WizConnectionNS.Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult();
        pageCnfWLANWPSResult._PM = this;
        this.AddPage(pageCnfWLANWPSResult, (int)PageIDWizConnection.PageCnfWLANWPSResult);

        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfWLANWPS);
      }
      else if ((WizConnectionStartMode)this.param._startMode == WizConnectionStartMode.CnfWlanChannel)
      {
        //===================================================================
        //===================================================================
        //===================================================================
        Pages.PageCnfWLANChannel.VMLPageCnfWLANChannel pageCnfWLANChannel =
          new WizConnectionNS.Pages.PageCnfWLANChannel.VMLPageCnfWLANChannel();
        // Channel flow: GetNextPage maps PageCnfWLANChannel to the router password page, so that
        // page is registered here too.
        pageCnfWLANChannel._PM = this;
        this.AddPage(pageCnfWLANChannel, (int)PageIDWizConnection.PageCnfWLANChannel);

        Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd pageCnfRouterPwd =
          new Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd();
        pageCnfRouterPwd._PM = this;
        this.AddPage(pageCnfRouterPwd, (int)PageIDWizConnection.PageIDCnfRouterPwd);


        //===================================================================
        //===================================================================
        //===================================================================
        this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


        // --------------------
        bRet = this.SetActivePage((int)PageIDWizConnection.PageCnfWLANChannel);
      }
      else
      {
        // Welcome_InitalConfig is the only start mode that adds the two welcome pages. Any other
        // mode reaching this else starts directly at PageConnNew.
        if (this.param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
        {
          // GetNextPage sends PageWelcome2 to PageConnNew when pageWelcomeRouterInAAKModeAvailable
          // is true, otherwise to PageINetAvailability.
          Pages.PageWelcome2.VMLPageWelcome2 pageWelcome =
            new Pages.PageWelcome2.VMLPageWelcome2();
          pageWelcome._PM = this;
          this.AddPage(pageWelcome, (int)PageIDWizConnection.PageWelcome2);


          // When this page is left, GetNextPage resets the bottom abort button and then always
          // moves on to PageConnNew.
          Pages.PageINetAvailability.VMLPageINetAvailability pageINetAvail =
            new Pages.PageINetAvailability.VMLPageINetAvailability();
          pageINetAvail._PM = this;
          this.AddPage(pageINetAvail, (int)PageIDWizConnection.PageINetAvailability);
        }




        // From here the full general page set is registered, whatever start mode reached this
        // else; PageConnNew is the hub whose command decides the next page.
        Pages.PageConnNew.VMLPageConnNew pageConnNew = new Pages.PageConnNew.VMLPageConnNew();
        pageConnNew._PM = this;
        this.AddPage(pageConnNew, (int)PageIDWizConnection.PageConnNew);


        // Reached from PageConnNew's AskConnNewManual command and from PageINetAvailable's NewConn
        // command.
        Pages.PageConnNewManual.VMLPageConnNewManual pageConnNewManual = new Pages.PageConnNewManual.VMLPageConnNewManual();
        pageConnNewManual._PM = this;
        this.AddPage(pageConnNewManual, (int)PageIDWizConnection.PageConnNewManual);




        // Target of the WLAN commands, and of the WPS command when pageConnNewWLANWPSCount is not
        // exactly 1.
        Pages.PageWLANHSList.VMLPageWLANHSList pageWLANHSList = 
          new Pages.PageWLANHSList.VMLPageWLANHSList();
        pageWLANHSList._PM = this;
        this.AddPage(pageWLANHSList, (int)PageIDWizConnection.PageWLANHSList);

        // Chosen after the list for a visible, non-hotspot network without WPS.
        Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS pageCnfWLANProfileHS = 
          new Pages.PageCnfWLANProfileHS.VMLPageCnfWLANProfileHS();
        pageCnfWLANProfileHS._PM = this;
        this.AddPage(pageCnfWLANProfileHS, (int)PageIDWizConnection.PageCnfWLANProfileHS);

        // Chosen after the list for manual entry or a hidden network without WPS.
        Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual pageCnfWLANProfileManual = 
          new Pages.PageCnfWLANProfileManual.VMLPageCnfWLANProfileManual();
        pageCnfWLANProfileManual._PM = this;
        this.AddPage(pageCnfWLANProfileManual, (int)PageIDWizConnection.PageCnfWLANProfileManual);

        // GetNextPage keeps returning this page's own id until pageCheckWLANConnectionRouterFound
        // becomes true.
        Pages.PageCheckWLANConnection.VMLPageCheckWLANConnection pageCheckWLANConnection = 
          new Pages.PageCheckWLANConnection.VMLPageCheckWLANConnection();
        pageCheckWLANConnection._PM = this;
        this.AddPage(pageCheckWLANConnection, (int)PageIDWizConnection.PageCheckWLANConnection);


        // --------------------
        Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS pageCnfTalvoZoHS =
          new Pages.PageCnfTalvoZoHS.VMLPageCnfTalvoZoHS();
        // Reached from PageConnNew's TalvoZoHS command, from PageConnNewManual's TalvoZoHS command
        // and from hotspot entries in the list.
        pageCnfTalvoZoHS._PM = this;
        this.AddPage(pageCnfTalvoZoHS, (int)PageIDWizConnection.PageCnfTalvoZoHS);
        


        // Target of the ISDNModem command on both connection-type pages.
        Pages.PageCnfDialUp.VMLPageCnfDialUp pageCnfDialUp = new Pages.PageCnfDialUp.VMLPageCnfDialUp();
        pageCnfDialUp._PM = this;
        this.AddPage(pageCnfDialUp, (int)PageIDWizConnection.PageCnfDialUp);


        // Target of PageConnNew's LANDSL command and PageConnNewManual's LANDSLPPPoE command.
        Pages.PageCnfDSL.VMLPageCnfDSL pageCnfDSL = new Pages.PageCnfDSL.VMLPageCnfDSL();
        pageCnfDSL._PM = this;
        this.AddPage(pageCnfDSL, (int)PageIDWizConnection.PageCnfDSL);



        // Reached from PageCheckWLANConnection once a router was found; its command picks browser
        // setup or the router WLAN page.
        Pages.PageCnfRouterMode.VMLPageCnfRouterMode pageCnfRouterMode = new Pages.PageCnfRouterMode.VMLPageCnfRouterMode();
        pageCnfRouterMode._PM = this;
        this.AddPage(pageCnfRouterMode, (int)PageIDWizConnection.PageCnfRouterMode);
        
        // Router WLAN page for the TR64RouterWLAN command; GetNextPage continues to the hint page.
        Pages.PageCnfRouterWLAN.VMLPageCnfRouterWLAN pageCnfRouterWLAN = new Pages.PageCnfRouterWLAN.VMLPageCnfRouterWLAN();
        pageCnfRouterWLAN._PM = this;
        this.AddPage(pageCnfRouterWLAN, (int)PageIDWizConnection.PageCnfRouterWLAN);

        // Same successor as the other router WLAN page: the hint page.
        Pages.PageCnfRouterWLAN2.VMLPageCnfRouterWLAN2 pageCnfRouterWLAN2 = new Pages.PageCnfRouterWLAN2.VMLPageCnfRouterWLAN2();
        pageCnfRouterWLAN2._PM = this;
        this.AddPage(pageCnfRouterWLAN2, (int)PageIDWizConnection.PageCnfRouterWLAN2);

        Pages.PageCnfRouterAAKBrowser.VMLPageCnfRouterAAKBrowser pageCnfRouterAAKBrowser = 
          new Pages.PageCnfRouterAAKBrowser.VMLPageCnfRouterAAKBrowser();
        // Registered with its back reference like every other page in this set.
        pageCnfRouterAAKBrowser._PM = this;
        this.AddPage(pageCnfRouterAAKBrowser, (int)PageIDWizConnection.PageCnfRouterAAKBrowser);



        // --------------------
        Pages.PageCnfEMail.VMLPageCnfEMail pageCnfEMail = new Pages.PageCnfEMail.VMLPageCnfEMail();
        // E-mail page for the NewEMailAddr command.
        pageCnfEMail._PM = this;
        this.AddPage(pageCnfEMail, (int)PageIDWizConnection.PageCnfEMail);



        // Router pages below repeat the chain of the router WLAN start mode: password, switch,
        // hint, result.
        Pages.PageCnfRouterWLANSwitch.VMLPageCnfRouterWLANSwitch pageCnfRouterWLANSwitch = 
          new Pages.PageCnfRouterWLANSwitch.VMLPageCnfRouterWLANSwitch();
        pageCnfRouterWLANSwitch._PM = this;
        this.AddPage(pageCnfRouterWLANSwitch, (int)PageIDWizConnection.PageIDCnfRouterWLANSwitch);

        Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd pageCnfRouterPwd = new Pages.PageCnfRouterPwd.VMLPageCnfRouterPwd();
        pageCnfRouterPwd._PM = this;
        // Target of PageCnfWLANChannel in GetNextPage.
        this.AddPage(pageCnfRouterPwd, (int)PageIDWizConnection.PageIDCnfRouterPwd);

        Pages.PageCnfRouterHint.VMLPageCnfRouterHint pageCnfRouterHint = new Pages.PageCnfRouterHint.VMLPageCnfRouterHint();
        pageCnfRouterHint._PM = this;
        // Hint page leads on to the result page.
        this.AddPage(pageCnfRouterHint, (int)PageIDWizConnection.PageIDCnfRouterHint);


        Pages.PageCnfRouterResult.VMLPageCnfRouterResult pageCnfRouterResult
          = new Pages.PageCnfRouterResult.VMLPageCnfRouterResult();
        pageCnfRouterResult._PM = this;
        // Final page of the router chain.
        this.AddPage(pageCnfRouterResult, (int)PageIDWizConnection.PageIDCnfRouterResult);



        // --------------------
        Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS pageCnfWLANWPS =
          new Pages.PageCnfWLANWPS.VMLPageCnfWLANWPS();
        // WPS page, reached when a WPS device parameter has been put into VMDPageCnfWLANWPS.
        pageCnfWLANWPS._PM = this;
        this.AddPage(pageCnfWLANWPS, (int)PageIDWizConnection.PageCnfWLANWPS);

        Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult pageCnfWLANWPSResult =
          new WizConnectionNS.Pages.PageCnfWLANWPSResult.VMLPageCnfWLANWPSResult();
        pageCnfWLANWPSResult._PM = this;
        // Result page that always follows the WPS page.
        this.AddPage(pageCnfWLANWPSResult, (int)PageIDWizConnection.PageCnfWLANWPSResult);


        //===================================================================
        //===================================================================
        //===================================================================
        if (this.param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
        {
          // Both branches enable the Next button; only the first page differs.
          this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


          // --------------------
          bRet = this.SetActivePage((int)PageIDWizConnection.PageWelcome2, false);
        }
        else
        {
          // Non-welcome start opens on the connection-type page; false is passed as the second
          // argument, as in the welcome branch.
          this.SetWizardButtons(PageManagWizButtonsFlags.WIZARD_NEXT);


          // --------------------
          bRet = this.SetActivePage((int)PageIDWizConnection.PageConnNew, false);
        }
      }
      

      // The caller sees false when base creation failed or when the chosen start page could not be
      // activated.
      return bRet;
    }







    /// <summary>
    /// get the next page
    /// </summary>
    /// <param name="actPage"></param>
    /// <returns></returns>
    internal VMLPageBase GetNextPage(VMLPageBase actPage)
    {
      // Both ids start as nothing; any path that assigns no next id ends with a lookup of nothing
      // at the end of this method.
      PageIDWizConnection actPageWizID = PageIDWizConnection.nothing;
      PageIDWizConnection nextPageWizID = PageIDWizConnection.nothing;


      // A null page means no page is active yet, so the flow begins at PageWelcome2.
      if (actPage == null)
      {
        nextPageWizID = PageIDWizConnection.PageWelcome2;
      }
      else
      {
        // The page's int id is converted back to the wizard's enum so the switch can match it.
        actPageWizID = (PageIDWizConnection)(int)actPage.ID;
        switch (actPageWizID)
        {
          // Container and navigation ids are not wizard pages, so no next page is chosen for them.
          case PageIDWizConnection.nothing:
          case PageIDWizConnection.NavigTop:
          case PageIDWizConnection.NavigBottom:
          case PageIDWizConnection.WinMain:
            break;

          // ----------------------------------
          // ----------------------------------
          // ----------------------------------
          case PageIDWizConnection.PageCnfSELROLIAServicesOverview:
            // The overview's command selects which login page follows. Any other command value
            // leaves nothing.
            switch (param.pageSELROLIAServicesCMDType)
            {
              case PageSELROLIAServicesCMDType.NewMediencenterLogin:
                nextPageWizID = PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin;
                break;

              case PageSELROLIAServicesCMDType.NewMeineDiensteLogin:
                nextPageWizID = PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin;
                break;
            }
            break;

          case PageIDWizConnection.PageCnfSELROLIAServiceMedienCenterLogin:

            // The login data records where the login was entered from. Only an entry from the
            // services overview returns there; Nonspecified and Nowhere leave nothing.
            VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom entryPoint =
              param.VMDPageCnfSELROLIAServicesLogin.EntryPoint;
            switch (entryPoint)
            {
              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.Nonspecified:
              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.Nowhere:
                break;

              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.ServicesOverviewDialogue:
                nextPageWizID = PageIDWizConnection.PageCnfSELROLIAServicesOverview;
                break;
            }
            break;

          // Same return rule as the MedienCenter login, read from the same shared login data
          // object.
          case PageIDWizConnection.PageCnfSELROLIAServiceMeineDiensteLogin:
            switch (param.VMDPageCnfSELROLIAServicesLogin.EntryPoint)
            {
              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.Nonspecified:
              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.Nowhere:
                break;

              case VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.ServicesOverviewDialogue:
                nextPageWizID = PageIDWizConnection.PageCnfSELROLIAServicesOverview;
                break;
            }
            break;

          // ----------------------------------
          // ----------------------------------
          // ----------------------------------
          case PageIDWizConnection.PageWelcome:
            // With the internet available the flow goes to PageINetAvailable, otherwise straight
            // to the connection-type page.
            if (param.pageWelcomeINetAvailable == true)
              nextPageWizID = PageIDWizConnection.PageINetAvailable;
            else
              nextPageWizID = PageIDWizConnection.PageConnNew;
            break;

          case PageIDWizConnection.PageINetAvailable:
            // Command chosen on PageINetAvailable: undefined yields nothing, NewConn opens the
            // manual connection-type page, and NewEMailAddr opens the e-mail page.
            switch (param.pageConnectedCMDType)
            {
              case PageINetAvailableCMDType.undefined:
                nextPageWizID = PageIDWizConnection.nothing;
                break;

              case PageINetAvailableCMDType.NewConn:
                nextPageWizID = PageIDWizConnection.PageConnNewManual;
                break;

              case PageINetAvailableCMDType.NewEMailAddr:
                nextPageWizID = PageIDWizConnection.PageCnfEMail;
                break;
            }
            break;

          // ----------------------------------
          // ----------------------------------
          // ----------------------------------
          case PageIDWizConnection.PageWelcome2:
            // A router already in AAK mode skips the availability check and goes directly to
            // PageConnNew.
            if (param.pageWelcomeRouterInAAKModeAvailable == true)
            {
              nextPageWizID = PageIDWizConnection.PageConnNew;
            }
            else
            {
              nextPageWizID = PageIDWizConnection.PageINetAvailability;
            }
            break;

          case PageIDWizConnection.PageINetAvailability:
            // Before moving on, the bottom navigation is reset to show the abort text and make it
            // visible. The remaining flags are passed through OnRealizeBottomButton to
            // _vmlMainBase.
            this.OnRealizeBottomButton(NavigBottomBtnID.NONE,
            new NavigBottomParameter(this.AbortButtonText, Visibility.Visible, true, false, true));
            nextPageWizID = PageIDWizConnection.PageConnNew;
            break;

          // ----------------------------------
          // ----------------------------------
          // ----------------------------------
          case PageIDWizConnection.PageConnNew:
            // Connection type chosen on PageConnNew. Several commands end the wizard here instead
            // of naming a next page.
            switch (param.pageConnNewCMDType)
            {
              case PageConnNewCMDType.undefined:
                nextPageWizID = PageIDWizConnection.nothing;
                break;

              case PageConnNewCMDType.AskConnNewManual:
                nextPageWizID = PageIDWizConnection.PageConnNewManual;
                break;

              case PageConnNewCMDType.WLAN:
                nextPageWizID = PageIDWizConnection.PageWLANHSList;
                break;

              case PageConnNewCMDType.TalvoZoHS:
                // CreateNewProfile is set before PrepPageCnfTalvoZoHS, which clears only SSID,
                // device GUID and encryption type, so this flag survives.
                this.param.VMDPageCnfTalvoZoHS.CreateNewProfile = true;
                nextPageWizID = this.PrepPageCnfTalvoZoHS(nextPageWizID);
                break;

              case PageConnNewCMDType.ISDNModem:
                nextPageWizID = PageIDWizConnection.PageCnfDialUp;
                break;

              case PageConnNewCMDType.LANDSL:
                nextPageWizID = PageIDWizConnection.PageCnfDSL;
                break;


              // Router command: opens the router's web interface when a TR-64 router was found,
              // then closes the wizard in every case.
              case PageConnNewCMDType.Router:
                // An empty URI means no browser is launched.
                string routerUri = string.Empty;
                if (this.param.Tr64RouterFound != null)
                {
                  // The serial number is stored as the router key for the WLAN data object.
                  // Without a detected router it is cleared so no earlier value remains.
                  this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                    this.param.Tr64RouterFound.Serialnumber;
                  routerUri = string.Format("http://{0}",
                    this.param.Tr64RouterFound.LocalIPAddr);
                }
                else
                {
                  this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                    string.Empty;
                }
                if (string.IsNullOrEmpty(routerUri) == false)
                {
                  // Starts an external browser process with the router URI; the wizard does not
                  // wait for it.
                  Process.Start("IExplore.exe", routerUri);
                }

                // The wizard closes with the OK state, and nextPageWizID stays nothing.
                this.CloseWizWithCleanup(WizCloseState.OKButton);
                break;


              case PageConnNewCMDType.AAKReadyRouter:
                // Result is set before closing, so the value is already in param when the close is
                // realized.
                this.param.Result = WizConnectionResult.StartAAK;
                this.CloseWizWithCleanup(WizCloseState.OKButton);
                break;


              case PageConnNewCMDType.UnknownDefaultGW:
                string urlDefGW = string.Format("http://{0}",
                  this.param.pageConnNewUnknownDefaultGW);
                Process.Start("IExplore.exe", urlDefGW);

                this.CloseWizWithCleanup(WizCloseState.OKButton);
                break;

              case PageConnNewCMDType.WWLANWithWPS:
                // With exactly one WPS-capable device, its parameter goes straight to the WPS
                // page. A count of 0 or 2 opens the list so the user can choose.
                if (param.pageConnNewWLANWPSCount == 1)
                {
                  param.VMDPageCnfWLANWPS.DeviceParameter =
                    param.pageConnNewWLANWPSDeviceParameter;
                  nextPageWizID = PageIDWizConnection.PageCnfWLANWPS;
                }
                else
                {
                  nextPageWizID = PageIDWizConnection.PageWLANHSList;
                }
                break;

              default:
                // Unknown command values lead nowhere.
                nextPageWizID = PageIDWizConnection.nothing;
                break;
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageConnNewManual:
            // Command from the manual connection-type page. Unlike PageConnNew, TalvoZoHS here
            // opens the hotspot page without PrepPageCnfTalvoZoHS, so its earlier SSID and device
            // values remain.
            switch (param.pageConnNewManualCMDType)
            {
              case PageConnNewManualCMDType.undefined:
                nextPageWizID = PageIDWizConnection.nothing;
                break;

              case PageConnNewManualCMDType.WLAN:
                nextPageWizID = PageIDWizConnection.PageWLANHSList;
                break;

              case PageConnNewManualCMDType.TalvoZoHS:
                nextPageWizID = PageIDWizConnection.PageCnfTalvoZoHS;
                break;

              case PageConnNewManualCMDType.ISDNModem:
                nextPageWizID = PageIDWizConnection.PageCnfDialUp;
                break;

              case PageConnNewManualCMDType.LANDSLPPPoE:
                nextPageWizID = PageIDWizConnection.PageCnfDSL;
                break;

              case PageConnNewManualCMDType.LANDSLRouter:
                // LANDSLRouter works like PageConnNew's Router command, but falls back to the
                // stored default gateway when no TR-64 router was found.
                string routerUri = string.Empty;
                if (this.param.Tr64RouterFound != null)
                {
                  this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                    this.param.Tr64RouterFound.Serialnumber;
                  routerUri = string.Format("http://{0}",
                    this.param.Tr64RouterFound.LocalIPAddr);
                }
                else
                {
                  this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                    string.Empty;
                  // The gateway URI is built only when an address is stored; otherwise nothing is
                  // launched and the wizard still closes.
                  if(string.IsNullOrEmpty(this.param.pageConnNewUnknownDefaultGW) == false)
                    routerUri = string.Format("http://{0}",
                    this.param.pageConnNewUnknownDefaultGW);
                }
                if (string.IsNullOrEmpty(routerUri) == false)
                {
                  Process.Start("IExplore.exe", routerUri);
                }
                this.CloseWizWithCleanup(WizCloseState.OKButton);
                break;

              default:
                nextPageWizID = PageIDWizConnection.nothing;
                break;
            }
            break;

          // ----------------------------------
          // ----------------------------------
          // ----------------------------------
          case PageIDWizConnection.PageWLANHSList:
            // After the list, four cases are checked in order: manual entry, a hidden network, a
            // hotspot, then a regular visible network.
            if (this.param.pageWLANHSListConnWLANManual == true)
            {
              // Manual entry with an imported router profile pre-fills SSID, hidden flag,
              // encryption and key from that profile.
              if (this.param.ImportedWlanRouterXMLProfile != null)
              {
                // Device GUID and key are cleared before the encryption switch, so an encryption
                // value not matched below keeps an empty key and the previous EncType.
                this.param.VMDPageCnfWLANProfileManual.GotXMLImportWLanData = true;
                this.param.VMDPageCnfWLANProfileManual.Ssid.Value =
                  this.param.ImportedWlanRouterXMLProfile.SSID;
                this.param.VMDPageCnfWLANProfileManual.NonBroadcast.Value =
                  this.param.ImportedWlanRouterXMLProfile.SSIDHide;
                this.param.VMDPageCnfWLANProfileManual.DeviceGuidString =
                  string.Empty;
                this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel =
                  string.Empty;

                // Maps the imported encryption mode to the flat encryption type and takes the key
                // material that belongs to it.
                switch (this.param.ImportedWlanRouterXMLProfile.Encryption)
                {
                  case WLanTOnlineEncryption.None:
                    // No encryption: type is_nothing, and the key stays empty from above.
                    this.param.VMDPageCnfWLANProfileManual.EncType = 
                      MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_nothing;
                    break;

                  // WEP uses the active WEP key in its ASCII form.
                  case WLanTOnlineEncryption.Wep:
                    this.param.VMDPageCnfWLANProfileManual.EncType =
                      MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_WEP;
                    this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel =
                      this.param.ImportedWlanRouterXMLProfile.ActiveWepKeyAscii;
                    break;

                  case WLanTOnlineEncryption.Wpa2:
                    // WPA2 maps to is_WPA2PSK with the WPA2 pre-shared key material.
                    this.param.VMDPageCnfWLANProfileManual.EncType =
                      MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_WPA2PSK;
                    this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel =
                      this.param.ImportedWlanRouterXMLProfile.Wpa2PskKeyMaterial;
                    break;

                  // Each case reads its own mode's key material; both set the WPA-PSK type.
                  case WLanTOnlineEncryption.Wpa:
                    this.param.VMDPageCnfWLANProfileManual.EncType =
                      MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_WPAPSK;
                    this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel =
                      this.param.ImportedWlanRouterXMLProfile.WpaPskKeyMaterial;
                    break;

                  case WLanTOnlineEncryption.WpaMix:
                    this.param.VMDPageCnfWLANProfileManual.EncType =
                      MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_WPAPSK;
                    this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel =
                      this.param.ImportedWlanRouterXMLProfile.WpaMixPskKeyMaterial;
                    break;
                }
                // Marks the manual page to create a new profile from the imported values.
                this.param.VMDPageCnfWLANProfileManual.CreateNewProfile = true;
                // The imported profile is used once: cleared here, so a later visit to manual
                // entry falls back to blank defaults.
                this.param.ImportedWlanRouterXMLProfile = null;
              }
              else
              {
                // No import: blank SSID and profile name, hidden network assumed, no encryption
                // and no key, new profile.
                this.param.VMDPageCnfWLANProfileManual.Ssid.Value = string.Empty;
                this.param.VMDPageCnfWLANProfileManual.ProfileName.Value = string.Empty;
                this.param.VMDPageCnfWLANProfileManual.NonBroadcast.Value = true;
                this.param.VMDPageCnfWLANProfileManual.DeviceGuidString = string.Empty;
                this.param.VMDPageCnfWLANProfileManual.EncType =
                  MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_nothing;
                this.param.VMDPageCnfWLANProfileManual.CreateNewProfile = true;
                this.param.VMDPageCnfWLANProfileManual.GotXMLImportWLanData = false;
                this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel = string.Empty;
              }

              nextPageWizID = PageIDWizConnection.PageCnfWLANProfileManual;
            }
            else if (this.param.VMDPageWLANHSList.NonBroadcast == true)
            {
              // ==============================================================
              this.param.VMDPageCnfWLANProfileManual.Ssid.Value = string.Empty;
              // A hidden network chosen in the list keeps SSID and profile name blank for the user
              // to type, but takes the device and encryption type from the list entry.
              this.param.VMDPageCnfWLANProfileManual.ProfileName.Value = string.Empty;
              this.param.VMDPageCnfWLANProfileManual.NonBroadcast.Value = true;
              this.param.VMDPageCnfWLANProfileManual.DeviceGuidString =
                this.param.VMDPageWLANHSList.DeviceGuidString;
              this.param.VMDPageCnfWLANProfileManual.EncType =
                this.param.VMDPageWLANHSList.EncType;
              this.param.VMDPageCnfWLANProfileManual.CreateNewProfile = true;
              this.param.VMDPageCnfWLANProfileManual.GotXMLImportWLanData = false;
              this.param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel = string.Empty;
              // The hidden-network checkbox is collapsed because hidden is already known from the
              // list.
              this.param.VMDPageCnfWLANProfileManual.NonBroadcastVisibility.Value = System.Windows.Visibility.Collapsed;

              // With WPS, the list's device parameter goes to the WPS page instead of manual
              // entry.
              if (this.param.VMDPageWLANHSList.UseWPS == true)
              {
                this.param.VMDPageCnfWLANWPS.DeviceParameter =
                  this.param.VMDPageWLANHSList.WPSDeviceParam;
                nextPageWizID = PageIDWizConnection.PageCnfWLANWPS;
              }
              else
              {
                nextPageWizID = PageIDWizConnection.PageCnfWLANProfileManual;
              }
              // ==============================================================
            }
            else if (this.param.VMDPageWLANHSList.IsHotSpot == true)
            {
              // PrepPageCnfTalvoZoHS must run before these assignments, because it clears SSID,
              // GUID and encryption that are filled from the list just after.
              nextPageWizID = this.PrepPageCnfTalvoZoHS(nextPageWizID);

              this.param.VMDPageCnfTalvoZoHS.Ssid.Value =
                this.param.VMDPageWLANHSList.Ssid;
              this.param.VMDPageCnfTalvoZoHS.ProfileName.Value =
                this.param.VMDPageWLANHSList.ProfileName;
              this.param.VMDPageCnfTalvoZoHS.DeviceGuidString =
                this.param.VMDPageWLANHSList.DeviceGuidString;
              this.param.VMDPageCnfTalvoZoHS.EncType =
                this.param.VMDPageWLANHSList.EncType;
              // A new profile is created only when the list reports that none exists yet for this
              // network.
              this.param.VMDPageCnfTalvoZoHS.CreateNewProfile =
                !this.param.VMDPageWLANHSList.ProfileExists;
              this.param.VMDPageCnfTalvoZoHS.HotspotAuth =
                this.param.VMDPageWLANHSList.HotspotAuth;
            }
            else
            {
              // Regular visible network: the list entry's values go to the hotspot profile page.
              this.param.VMDPageCnfWLANProfileHS.Ssid.Value =
                this.param.VMDPageWLANHSList.Ssid;
              this.param.VMDPageCnfWLANProfileHS.ProfileName.Value =
                this.param.VMDPageWLANHSList.ProfileName;
              this.param.VMDPageCnfWLANProfileHS.DeviceGuidString =
                this.param.VMDPageWLANHSList.DeviceGuidString;
              this.param.VMDPageCnfWLANProfileHS.EncType =
                this.param.VMDPageWLANHSList.EncType;
              this.param.VMDPageCnfWLANProfileHS.CreateNewProfile =
                !this.param.VMDPageWLANHSList.ProfileExists;
              
              // WPS replaces the profile page when the list entry uses WPS.
              if (this.param.VMDPageWLANHSList.UseWPS == true)
              {
                this.param.VMDPageCnfWLANWPS.DeviceParameter =
                  param.VMDPageWLANHSList.WPSDeviceParam;
                nextPageWizID = PageIDWizConnection.PageCnfWLANWPS;
              }
              else
              {
                nextPageWizID = PageIDWizConnection.PageCnfWLANProfileHS;
              }
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageCnfWLANProfileHS:
            // Interface description, profile name and interface GUID of the selected device are
            // copied into the check-connection fields of param.
            this.param.pageCheckWLANConnectionSelectedWLANDevInterfaceDescription =
              this.param.VMDPageCnfWLANProfileHS.WLanDevSel.Value.InterfaceDescription.Value;
            this.param.pageCheckWLANConnectionProfilename =
              this.param.VMDPageCnfWLANProfileHS.ProfileName.Value;
            this.param.pageCheckWLANConnectionSelectedWLANDevInterfaceGuid = 
              this.param.VMDPageCnfWLANProfileHS.WLanDevSel.Value.InterfaceGuid.Value;


            // In the initial-config flow the wizard ends here with DialWLANCheckAAK; in other
            // modes no next id is set.
            if (param._startMode ==
              WizConnectionStartMode.Welcome_InitalConfig)
            {
              // ==============================================================
              param.Result = WizConnectionResult.DialWLANCheckAAK;
              this.CloseWizWithCleanup(WizCloseState.OKButton);
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageCnfWLANProfileManual:
            // Same copying as for the hotspot profile page, read from the manual profile data
            // object.
            this.param.pageCheckWLANConnectionSelectedWLANDevInterfaceDescription =
              this.param.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceDescription.Value;
            this.param.pageCheckWLANConnectionProfilename =
              this.param.VMDPageCnfWLANProfileManual.ProfileName.Value;
            this.param.pageCheckWLANConnectionSelectedWLANDevInterfaceGuid =
              this.param.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceGuid.Value;

            // Same initial-config close as for the hotspot profile page.
            if (param._startMode ==
              WizConnectionStartMode.Welcome_InitalConfig)
            {
              // ==============================================================
              param.Result = WizConnectionResult.DialWLANCheckAAK;
              this.CloseWizWithCleanup(WizCloseState.OKButton);
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageCheckWLANConnection:
            // A found router leads to the router mode page; its serial key is taken from the TR-64
            // router, or cleared when none is stored.
            if (this.param.pageCheckWLANConnectionRouterFound == true)
            {
              this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                this.param.Tr64RouterFound != null ? this.param.Tr64RouterFound.Serialnumber :
                string.Empty;
              nextPageWizID = PageIDWizConnection.PageCnfRouterMode;
            }
            else
            {
              // Without a router this page's own id is returned, so Next keeps the user on the
              // connection check.
              nextPageWizID = PageIDWizConnection.PageCheckWLANConnection;
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageCnfRouterMode:
            // The router mode page needs a detected TR-64 router; without one an error box is
            // shown and the wizard closes.
            if (this.param.Tr64RouterFound == null)
            {
              // ==============================================================
              string messageBoxText = string.Format(
              "Es ist ein Fehler in der internen Verarbeitung aufgetreten. Es wurde kein Router erkannt.");
              // actPage is non-null in this branch, so its SafeOwner can own the message box.
              DlgManagerNS.MessageBox.Show(actPage.SafeOwner(), "Verbindungsassistent", messageBoxText,
                MessageBoxButton.OK, MessageBoxImage.Error);
              this.CloseWizWithCleanup(WizCloseState.OKButton);
            }
            else
            {
              // With a router present, the mode command decides between browser setup, the router
              // WLAN page, and closing.
              switch (this.param.pageCnfRouterModeCMDType)
              {
                case PageCnfRouterModeCMDType.ManualBrowser:
                  string routerUri =
                    string.Format("http://{0}", this.param.Tr64RouterFound.LocalIPAddr);
                  Process.Start("IExplore.exe", routerUri);

                  this.CloseWizWithCleanup(WizCloseState.OKButton);
                  break;

                case PageCnfRouterModeCMDType.TR64RouterWLAN:
                  // Router serial is stored as the key the router WLAN page works with.
                  this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key =
                    this.param.Tr64RouterFound.Serialnumber;
                  nextPageWizID = PageIDWizConnection.PageCnfRouterWLAN;
                  break;

                // Any other mode command closes the wizard with the OK state.
                default:
                  this.CloseWizWithCleanup(WizCloseState.OKButton);
                  break;
              }
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageIDCnfRouterPwd:
            // SwitchOFF ends the wizard after the password page; any other config mode goes on to
            // the WLAN switch page.
            if (this.param.pageCnfTR64RouterConfigMode == 
              PageCnfTR64RouterConfigMode.SwitchOFF)
            {
              this.CloseWizWithCleanup(WizCloseState.OKButton);
            }
            else
            {
              nextPageWizID = PageIDWizConnection.PageIDCnfRouterWLANSwitch;
            }
            break;

          // ----------------------------------
          case PageIDWizConnection.PageIDCnfRouterHint:
            // Hint always precedes the result page.
            nextPageWizID = PageIDWizConnection.PageIDCnfRouterResult;
            break;

          // Both router WLAN pages continue to the same hint page.
          case PageIDWizConnection.PageCnfRouterWLAN:
            nextPageWizID = PageIDWizConnection.PageIDCnfRouterHint;
            break;

          case PageIDWizConnection.PageCnfRouterWLAN2:
            nextPageWizID = PageIDWizConnection.PageIDCnfRouterHint;
            break;

          // WPS is always followed by its result page.
          case PageIDWizConnection.PageCnfWLANWPS:
            nextPageWizID = PageIDWizConnection.PageCnfWLANWPSResult;
            break;

          case PageIDWizConnection.PageCnfTalvoZoHS:
            // its Next saved the hotspot profile (Result set): the run ends here
            this.CloseWizWithCleanup(WizCloseState.OKButton);
            break;

          // The channel page always continues to the router password page.
          case PageIDWizConnection.PageCnfWLANChannel:
            nextPageWizID = PageIDWizConnection.PageIDCnfRouterPwd;
            break;

        }
      }


      VMLPageBase nextPage = null;
      // The chosen id is resolved to a registered page object. When the id stayed nothing, the
      // lookup is done with nothing.
      nextPage = this.GetPageObj((int)nextPageWizID);
      return nextPage;
    }


    /// <summary>
    /// Clears the hotspot page's SSID, device GUID and encryption type so values from an earlier
    /// visit do not carry over, then always returns PageCnfTalvoZoHS; the incoming argument is
    /// ignored.
    /// </summary>
    private PageIDWizConnection PrepPageCnfTalvoZoHS(PageIDWizConnection nextPageID)
    {
      // SSID is set to null here, while GUID becomes an empty string and encryption becomes
      // is_nothing.
      this.param.VMDPageCnfTalvoZoHS.Ssid.Value = null;
      this.param.VMDPageCnfTalvoZoHS.DeviceGuidString = string.Empty;
      this.param.VMDPageCnfTalvoZoHS.EncType =
        MCommon.Helper.WlanHelper.WLanBssidFlatEncType.is_nothing;

      // The argument is overwritten, so callers may pass any value.
      nextPageID = PageIDWizConnection.PageCnfTalvoZoHS;
      return nextPageID;
    }

    /// <summary>
    /// Looks a page up by its id and computes its successor. An unregistered id gives null without
    /// reaching GetNextPage, so this overload never takes the null-page start at PageWelcome2.
    /// </summary>
    internal VMLPageBase GetNextPage(PageIDWizConnection actPageID)
    {
      VMLPageBase pageAct = null;
      VMLPageBase pageNext = null;

      pageAct = this.GetPageObj((int)actPageID);
      if (pageAct != null)
      {
        pageNext = this.GetNextPage(pageAct);
      }
      return pageNext;
    }



    
    // ****************************************************
    #region navigating - cmd

    /// <summary>
    /// this event will be raised if a page navigate between pages using the
    /// BottomNavigation control
    /// i.e. a BottomNavigation-Control Back or Next button was pressed and the according page is 
    /// no general page 
    /// </summary>
    /// <param name="actPage"></param>
    /// <returns></returns>
    public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
    {
      // Direct navigation from the bottom navigation is handled exactly like a Next press.
      return PageCalledOnNext(actPage);
    }
    

    /// <summary>
    /// go to next or next page of the actual
    /// </summary>
    /// <param name="actPage"></param>
    /// <returns></returns>
    public override bool PageCalledOnNext(VMLPageBase actPage)
    {
      // No active page means no move and false.
      if (actPage == null) return false;


      // A null next page, which covers the cases where GetNextPage closed the wizard or chose
      // nothing, leaves the current page active and returns false.
      VMLPageBase nextPage = this.GetNextPage(actPage);
      if (nextPage == null) return false;


      // ==============================================================
      this.SetActivePage(nextPage);
      // True only after SetActivePage was called with a real next page.
      return true;
    }

    /// <summary>
    /// go to next or next page of the actual
    /// </summary>
    /// <param name="actPage"></param>
    /// <param name="addPrevPage2Stack">set or clear the flag to add the actPage to the stack before goto the next page</param>
    /// <param name="clearPageStack">set or clear the flag to clear the page back stack before goto the next page</param>
    /// <returns></returns>
    public override bool PageCalledOnNext(VMLPageBase actPage, bool addPrevPage2Stack,
      bool clearPageStack)
    {
      // Same as the single-argument overload, but it forwards the stack flags to SetActivePage.
      if (actPage == null) return false;

      // Same null rule: no next page means no move and false.
      VMLPageBase nextPage = this.GetNextPage(actPage);
      if (nextPage == null) return false;


      // ==============================================================
      this.SetActivePage(nextPage, addPrevPage2Stack, clearPageStack);
      // Reports true once the move with the given stack flags was started.
      return true;
    }

    /// <summary>
    /// go back to the page before
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnBack(VMLPageBase page)
    {
      // A null page returns false without touching the back stack.
      if (page == null) return false;

      // Back is a replay of the back stack, not a reverse of GetNextPage; with an empty stack
      // nothing changes.
      if (!this.IsPageBackStackEmpty())
      {
        // ==============================================================
        this.SetActivePageFromBackStack();
      }

      // Returns false both when a page was restored and when the stack was empty.
      return false;
    }

    /// <summary>
    /// finished 
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnFinish(VMLPageBase page)
    {
      // Finish is accepted for any non-null page without further checks.
      if (page == null) return false;

      // No data is checked or saved here on finish.
      return true;
    }

    /// <summary>
    /// called after a page should changed, now to initiate the new page
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnInitPage(VMLPageBase page)
    {
      // Page initialisation is left entirely to the base manager.
      base.PageCalledOnInitPage(page);
    }
    #endregion







    // ****************************************************
    #region Events - Action - Queries

    /// <summary>
    /// C_ON_SETACTIVE received from the view, a page will show
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnSetActive(VMLPageBase page)
    {
      // Accepts every page activation unconditionally.
      return true;
    }

    /// <summary>
    /// C_ON_SHOWPAGE received from the view, a page is now visible
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnShowPage(VMLPageBase page)
    {
      // No extra action when a page becomes visible.
      return;
    }

    /// <summary>
    /// C_ON_KILLACTIVE received from the view, page will be hidden
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnKillActive(VMLPageBase page)
    {
      // Leaving a page is never blocked here.
      return true;
    }

    /// <summary>
    /// C_ON_HIDEPAGE received from the view, page is now hidden
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnHidePage(VMLPageBase page)
    {
      // No extra action when a page is hidden.
      return;
    }

    /// <summary>
    /// C_ON_CLEANUPPAGE received from the view, release all allocated data (called on page exit)
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnCleanupPage(VMLPageBase page)
    {
      // No page data is released here.
      return;
    }



    // ****************************************************
    /// <summary>
    ///  C_ON_QUERYISMODIFIED received from the view, a page checks datas for changes
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnQueryIsModified(VMLPageBase page)
    {
      // Null counts as not modified.
      if (page == null) return false;

      // Returns the page's own IsModified flag unchanged.
      if (page.IsModified == true) return true; else return false;
    }




    // ****************************************************
    /// <summary>
    /// C_ON_QUERYCANCEL received from the view
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnQueryCancel(VMLPageBase page)
    {
      // Cancel is always allowed.
      return true;
    }
    
    /// <summary>
    ///  C_ON_CANCEL received from the view
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnCancel(VMLPageBase page)
    {
      // No extra action on cancel.
      return;
    }

    /// <summary>
    /// C_ON_APPLY received from the view
    /// </summary>
    /// <param name="page"></param>
    /// <returns></returns>
    public override bool PageCalledOnApply(VMLPageBase page)
    {
      // Apply is always accepted.
      return true;
    }

    /// <summary>
    /// C_ON_OK_PRESSED received from the view
    /// </summary>
    /// <param name="page"></param>
    public override void PageCalledOnOK(VMLPageBase page)
    {
      // No extra action on OK.
      return;
    }

    #endregion






    // ****************************************************
    // ****************************************************
    // ****************************************************
    #region Realize

    /// <summary>
    /// realize the new pages view
    /// </summary>
    /// <param name="newPage"></param>
    /// <returns></returns>
    public override bool OnRealizePageView(VMLPageBase newPage)
    {
      // Page view realisation is left to the base manager.
      return base.OnRealizePageView(newPage);
    }



    /// <summary>
    /// realize the back stack view
    /// </summary>
    /// <param name="pageBackStack">back stack to realize</param>
    /// <param name="actPage">act page to show (optional)</param>
    public override bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
    {
      // Stays null when no active page is given, and is then not used.
      int? actPageId = null;
      // Built fresh on every call from the page objects' ids and stack titles.
      VPageBackStackInfoStack backStack = new VPageBackStackInfoStack();
      // Enumerating a Stack yields items from the most recently pushed to the oldest, so they are
      // pushed into backStack in that order.
      foreach (VMLPageBase page in pageBackStack)
      {
        backStack.Push(page.ID, page.PageStackTitle);
      }

      if (actPage != null)
      {
        actPageId = actPage.ID;
        // A missing stack title is filled once from the resource entry StackTitle of the page's id
        // and kept on the page for later calls.
        if (string.IsNullOrEmpty(actPage.PageStackTitle))
        {
          actPage.PageStackTitle = this.GetResourceString(actPageId, "StackTitle");
        }
      }

      // Stack and active page go to the main view model, and its result becomes this method's
      // result.
      bool ret = this._vmlMainBase.OnSetStack(backStack, actPage);

      // The top back button is updated only when the active page sets a value; otherwise its
      // current state is kept.
      if (actPage != null && actPage.PageTopNavigBackButtonEnabled != null)
      {
        this._vmlMainBase.OnSetBackButtonEnable(actPage.PageTopNavigBackButtonEnabled.Value);
      }

      return ret;
    }




    // ****************************************************
    /// <summary>
    /// Realize the close of the wizard
    /// </summary>
    /// <param name="closedState">closing state</param>
    public override void OnRealizeClose(WizCloseState closedState)
    {
      // Closing is realised entirely by the main view model.
      this._vmlMainBase.OnRealizeClose(closedState);
    }


    /// <summary>
    /// realize the bottom button navigation
    /// </summary>
    /// <param name="id"></param>
    /// <param name="bpara">contains the button label and visibility for each button</param>
    /// <returns>
    /// if button accepted and "default action" (returns "true")
    /// else the button act wasn't recognized or already processed (returns "false")
    /// </returns>
    public override bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
    {
      // The main view model decides whether the button is accepted; its result is returned
      // unchanged.
      return this._vmlMainBase.OnSetButtonNavigation(id, bpara);
    }

    #endregion







    // ****************************************************
    // ****************************************************
    // ****************************************************
    #region resources

    /// <summary>
    /// this function encapsulate the retrieving strings from the language resource manager
    /// </summary>
    /// <param name="pageid"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public override string GetResourceString(int? pageid, string key)
    {
      // The as cast returns null when the entry is missing a string value, so callers such as
      // OnRealizePageBackStackView may receive null.
      string str = WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageid, key) as string;
      return str;

    }
    #endregion


  }
}
