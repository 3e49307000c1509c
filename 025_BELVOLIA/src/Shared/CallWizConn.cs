/*
 * Opens connection-setup wizards as modal dialogs over the main window and turns how they closed
 * into a WizConnectionResult, starting a connection when the wizard asks for one. Each entry point
 * builds a WizConnection for one start mode, seeds the matching page view-model from its
 * arguments, and runs it through CallWizConnection. Most then pass the wizard's Parameter and
 * ResultContainer to CheckWizConnRetCheckDoDial, which may start a RAS, DSL, WLAN or hotspot dial.
 * Methods with ref arguments copy edited values back only after a WizCompl_OK close. The
 * initial-welcome pair shares a static field: the first call stores the finished parameter, and
 * the delayed call later dials with it and clears it.
 */
#region usings

using System;
using System.Windows;
using Common;
using DlgManagerNS;
using MCommon;
using MCommon.Dialer;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.Helper.BaseClasses;
using MVShared.Model;
using BELVOLIA.Shared.Model;
using static BELVOLIA.Shared.MView.TAHMVMStatic;
using WizConnectionNS.Main;
using WizConnectionNS.Shared.MView;
using Visibility = System.Windows.Visibility;
#endregion


namespace BELVOLIA.Shared
  {
  public class CallWizConn
    {
    
    /// <summary>
    /// Set by CallCnfInitialWelcome only when its wizard closed with WizCompl_OK; read and reset to
    /// null by CallCnfInitialWelcomeDelayedDoDial, so it holds at most one pending dial request at
    /// a time.
    /// </summary>
    static WizConnectionParameter _iInitialWelcomeDelayedDoDialParameter;


    /// <summary>
    /// Holds no state; every other member is static and is called through the type.
    /// </summary>
    public CallWizConn ()
      {
      }


    /// <summary>
    /// Runs the welcome wizard in a mode that does not dial; a confirmed parameter is parked in the
    /// static field for CallCnfInitialWelcomeDelayedDoDial. The returned value stays UnDefined, so
    /// callers learn the outcome only through that later call.
    /// </summary>
    public static WizConnectionResult CallCnfInitialWelcome ()
      {
      var retWizRet = WizConnectionResult.UnDefined;

      var wizConnInitialWelcome = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.InitialWelcomeOHNEDial);
      CallWizConnection (wizConnInitialWelcome);

      // auf Aktion Fenstersulussartverarbeiten, Aufruf post return: es wurde auf Verbinden gedruckt
      if (wizConnInitialWelcome.ResultContainer                                != null &&
          wizConnInitialWelcome.ResultContainer.ClosedState                    == WizCloseState.WizCompl_OK)
        _iInitialWelcomeDelayedDoDialParameter = wizConnInitialWelcome.Parameter;

      return retWizRet;
      }


    /// <summary>
    /// Returns null when the running Application is not an ITAHMAppModelMain; otherwise asks the
    /// application object for its client info.
    /// </summary>
    static MCommon.MInfraISClientInfoMain GetClientMain ()
      {
      var retCltMain = (MCommon.MInfraISClientInfoMain)null;
      var app = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;
      if (app != null)
      {
        retCltMain = app.GetMInfraISClientInfoMain ();
      }
      return retCltMain;
      }

    /// <summary>
    /// Must follow CallCnfInitialWelcome to have any effect. The container is built already closed
    /// with WizCompl_OK so that CheckWizConnRetCheckDoDial acts on the stored parameter as if the
    /// wizard had just finished. If no parameter was stored, the null parameter makes the check
    /// return Handled without dialing.
    /// </summary>
    public static WizConnectionResult CallCnfInitialWelcomeDelayedDoDial ()
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizResCont = new WizResultContainer { ClosedState = WizCloseState.WizCompl_OK };

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, _iInitialWelcomeDelayedDoDialParameter, wizResCont, ForceDialMode.undef);
      // Clearing the field makes a second call find a null parameter and return Handled instead of
      // dialing again.
      _iInitialWelcomeDelayedDoDialParameter = null;

      return retWizRet;
      }


    /// <summary>
    /// Standard flow with no forced dial: a connection starts only if the wizard's own Result
    /// requests one.
    /// </summary>
    public static WizConnectionResult CallCnfNew ()
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfConnectionNew);

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDialMode.undef);

      wizConn.Cleanup ();

      return retWizRet;
      }


    /// <summary>
    /// Uses the connection-properties start mode by default.
    /// </summary>
    public static WizConnectionResult CallCnfSELROLIAServices ()
      {
      return CallCnfSELROLIAServices (WizConnectionStartMode.CnfConnectionProperties);
      }



    /// <summary>
    /// Shows the wizard but never checks its close state or dials, so the result is always
    /// UnDefined.
    /// </summary>
    public static WizConnectionResult CallCnfSELROLIAServices (WizConnectionStartMode mode)
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn   = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, mode);
      CallWizConnection (wizConn);

      wizConn.Cleanup ();
      return retWizRet;
      }


    public static WizConnectionResult CallCnfRouterWLAN (string rtrSerialnumber_Key)
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn   = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfRouterWLAN);
      // The serial number key is written into the page view-model before the dialog opens so the
      // page can read it while it is shown.
      var vmdCnfRouterWLAN    = wizConn.Parameter.VMDPageCnfRouterWLAN;
      vmdCnfRouterWLAN.rtrSerialnumber_Key = rtrSerialnumber_Key;

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDialMode.undef);
      wizConn.Cleanup ();
      return retWizRet;
      }


    /// <summary>
    /// When CreateNewProfile is true the wizard starts with EntryName as the suggested name;
    /// otherwise it is told to use an existing profile and the incoming name is not passed in. On a
    /// WizCompl_OK close EntryName receives the name from the page; on cancel or a null container
    /// it keeps its input value.
    /// </summary>
    public static WizConnectionResult CallCnfDialUp (bool CreateNewProfile, ref string EntryName)
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn   = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfWaehlverbindung);
      var vmdCnfDialUp    = wizConn.Parameter.VMDPageCnfDialUp;
      if (CreateNewProfile)
        vmdCnfDialUp.Name.Value = EntryName;
      vmdCnfDialUp.UseExistingProfil = !CreateNewProfile;

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDialMode.undef);

      // there is no WizCloseState.WizCompl_Handled 
      if (wizConn.ResultContainer != null)
        if (wizConn.ResultContainer.ClosedState == WizCloseState.WizCompl_OK)
          EntryName = vmdCnfDialUp.Name.Value;
      wizConn.Cleanup ();
      return retWizRet;
      }

    #region Airmobility WLAN

    /// <summary>
    /// Tells CheckWizConnRetCheckDoDial which kind of connection to dial when the wizard merely
    /// reports Success; undef means a dial happens only when the wizard returns one of the Request*
    /// results.
    /// </summary>
    enum ForceDialMode { undef, Ras, WLan, TalvoZo };

    /// <summary>
    /// Forces the WLan dial path, so an OK close that yields Success connects with the profile
    /// chosen in the wizard.
    /// </summary>
    public static WizConnectionResult CallCnfWLANHSList ()
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn   = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfWLANHSList);
      var vmdCnfHSList = wizConn.Parameter.VMDPageWLANHSList;

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDialMode.WLan);

      wizConn.Cleanup ();
      return retWizRet;
      }






    /// <summary>
    /// Same flow as CallCnfDialUp, but with the DSL page and start mode; EntryName is written back
    /// only on a WizCompl_OK close.
    /// </summary>
    public static WizConnectionResult CallCnfDSL (bool CreateNewProfile, ref string EntryName)
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizConn   = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfDSL);
      var vmdCnfDSL    = wizConn.Parameter.VMDPageCnfDSL;
      if (CreateNewProfile)
        vmdCnfDSL.Name.Value = EntryName;
      vmdCnfDSL.UseExistingProfil = !CreateNewProfile;

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDialMode.undef);

      // there is no WizCloseState.WizCompl_Handled 
      if (wizConn.ResultContainer != null)
        if (wizConn.ResultContainer.ClosedState == WizCloseState.WizCompl_OK)
          EntryName = vmdCnfDSL.Name.Value;
      wizConn.Cleanup ();
      return retWizRet;
      }



    /// <summary>
    /// Picks between two wizard pages depending on how much is already known about the network,
    /// then copies all four ref values back from the page on a WizCompl_OK close. ForceDailOnOK
    /// maps to the WLan dial mode; when it is false a dial starts only if the wizard asks for one.
    /// </summary>
    public static WizConnectionResult CallCnfWLANHS (bool CreateNewProfile,
                                                     ref string profName,
                                                     ref string ssid,
                                                     ref string deviceGuidString,
                                                     ref MCommon.Helper.WlanHelper.WLanBssidFlatEncType flatEncType, bool ForceDailOnOK)
      {
      var retWizRet = WizConnectionResult.UnDefined;

      // The SSID stands in for a missing profile name, e.g. profName "" with ssid "Net1" becomes
      // "Net1" before the branch below is chosen.
      if (String.IsNullOrEmpty (profName))
        profName = ssid;


      // Missing profile name or adapter guid sends the user to the manual page to enter them; with
      // both present the shorter hotspot page is used.
      if (String.IsNullOrEmpty (profName) || String.IsNullOrEmpty (deviceGuidString))
        {
          var wizConn = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfManualHS);
          var vmdCnfWLAN    = wizConn.Parameter.VMDPageCnfWLANProfileManual;
          vmdCnfWLAN.ProfileName.Value     = profName;
          vmdCnfWLAN.Ssid.Value            = ssid;
          // An empty SSID marks the network as non-broadcast, and the non-broadcast control is
          // then hidden so that choice cannot be changed on the page.
          vmdCnfWLAN.NonBroadcast.Value    = String.IsNullOrEmpty (ssid);
          if (vmdCnfWLAN.NonBroadcast.Value)
            vmdCnfWLAN.NonBroadcastVisibility.Value = Visibility.Collapsed;
          vmdCnfWLAN.DeviceGuidString      = deviceGuidString;
          vmdCnfWLAN.EncType               = flatEncType;
          vmdCnfWLAN.CreateNewProfile      = CreateNewProfile;

          CallWizConnection (wizConn);

          retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDailOnOK ? ForceDialMode.WLan : ForceDialMode.undef);

          // there is no WizCloseState.WizCompl_Handled 
          if (wizConn.ResultContainer != null)
            if (wizConn.ResultContainer.ClosedState == WizCloseState.WizCompl_OK)
            {
              profName = vmdCnfWLAN.ProfileName.Value;
              ssid     = vmdCnfWLAN.Ssid.Value;
              deviceGuidString = vmdCnfWLAN.DeviceGuidString;
              flatEncType      = vmdCnfWLAN.EncType;
            }

          wizConn.Cleanup ();
        }
        else
        {
          var wizConnHS = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfHS);
          var vmdCnfWLAN    = wizConnHS.Parameter.VMDPageCnfWLANProfileHS;
          vmdCnfWLAN.ProfileName.Value  = profName;
          vmdCnfWLAN.Ssid.Value         = ssid;
          // This branch is only reached with a non-empty profile name, which here may have come
          // from the SSID, so the network is treated as broadcast.
          vmdCnfWLAN.NonBroadcast.Value = false;
          vmdCnfWLAN.DeviceGuidString   = deviceGuidString;
          vmdCnfWLAN.EncType            = flatEncType;
          vmdCnfWLAN.CreateNewProfile   = CreateNewProfile;

          CallWizConnection (wizConnHS);

          retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConnHS.Parameter, wizConnHS.ResultContainer, ForceDailOnOK ? ForceDialMode.WLan : ForceDialMode.undef);

          // there is no WizCloseState.WizCompl_Handled 
          if (wizConnHS.ResultContainer != null)
            if (wizConnHS.ResultContainer.ClosedState == WizCloseState.WizCompl_OK)
            {
              profName = vmdCnfWLAN.ProfileName.Value;
              ssid     = vmdCnfWLAN.Ssid.Value;
              deviceGuidString = vmdCnfWLAN.DeviceGuidString;
              flatEncType      = vmdCnfWLAN.EncType;
            }

          wizConnHS.Cleanup ();
        }

      return retWizRet;
      }




    /// <summary>
    /// Same pattern as CallCnfWLANHS with the TalvoZo hotspot page: ForceDailOnOK selects the
    /// TalvoZo dial path, and the four ref values are refreshed only after a WizCompl_OK close.
    /// </summary>
    public static WizConnectionResult CallCnfTMobHS (bool CreateNewProfile, ref string ProfileName, ref string Ssid, ref string DeviceGuidString, ref WlanHotspotAuthentication HotspotAuth, bool ForceDailOnOK)
      {
      var retWizRet = WizConnectionResult.UnDefined;

      var wizConn = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.TalvoZoHS);
      var vmdCnfWLAN    = wizConn.Parameter.VMDPageCnfTalvoZoHS;
      vmdCnfWLAN.ProfileName.Value  = ProfileName;
      vmdCnfWLAN.Ssid.Value         = Ssid;
      vmdCnfWLAN.DeviceGuidString   = DeviceGuidString;
      vmdCnfWLAN.HotspotAuth        = HotspotAuth;
      vmdCnfWLAN.CreateNewProfile   = CreateNewProfile;

      CallWizConnection (wizConn);

      retWizRet = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizConn.Parameter, wizConn.ResultContainer, ForceDailOnOK ? ForceDialMode.TalvoZo : ForceDialMode.undef);
      if (wizConn.ResultContainer != null)
        if (wizConn.ResultContainer.ClosedState == WizCloseState.WizCompl_OK)
        {
          ProfileName       = vmdCnfWLAN.ProfileName.Value;
          Ssid              = vmdCnfWLAN.Ssid.Value;
          DeviceGuidString  = vmdCnfWLAN.DeviceGuidString;
          HotspotAuth       = vmdCnfWLAN.HotspotAuth;
        }

      wizConn.Cleanup ();
      return retWizRet;
      }


    /// <summary>
    /// DeviceGuid must carry a value: reading Value on an empty Guid? throws
    /// InvalidOperationException before the wizard opens. The WLan dial mode is always forced, so
    /// an OK close that yields Success goes through the WPS branch of the dial check.
    /// </summary>
    internal static WizConnectionResult CallCnfWLANWPS (string ssid, string DeviceID, Guid? DeviceGuid)
      {
      // check wizard result, WPS profile is saved in wizWps.Parameter.VMDPageCnfWLANWPS.wpsResultProfile
      var retWizRet = WizConnectionResult.UnDefined;
      var wizWps    = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfWLANWPS);
      var pageWPS   = wizWps.Parameter.VMDPageCnfWLANWPS;
      pageWPS.DeviceParameter = new WPSDeviceParameter (ssid, DeviceID, DeviceGuid.Value);

      CallWizConnection (wizWps);

      retWizRet     = CheckWizConnRetCheckDoDial (ViewModelFactory.MainWnd, retWizRet, wizWps.Parameter, wizWps.ResultContainer, ForceDialMode.WLan);
      wizWps.Cleanup ();
      return retWizRet;
      }




    /// <summary>
    /// Does not use CheckWizConnRetCheckDoDial; the page's own Result decides whether an error box
    /// is shown, and the method itself always returns UnDefined.
    /// </summary>
    internal static WizConnectionResult CallCnfWLANChannel (CMIOB_WLanBssid wlanConnectionToRouter, CMIOB_Connection routerConnection,
                                                  CMIOB_TR64Router routerToConfigure
                                                  )
      {
      var retWizRet = WizConnectionResult.UnDefined;
      var wizWps    = new WizConnectionNS.Main.WizConnection (ViewModelFactory.MainWnd, WizConnectionStartMode.CnfWLANChannel);
      var vmdPageCnfWLANChannel  = wizWps.Parameter.VMDPageCnfWLANChannel;
      vmdPageCnfWLANChannel.WLANConnection = routerConnection;
      vmdPageCnfWLANChannel.WLANBssidOfRouter = wlanConnectionToRouter;
      vmdPageCnfWLANChannel.RouterToConfigure = routerToConfigure;
      CallWizConnection (wizWps);
      CheckCnfWLANChannelResult (vmdPageCnfWLANChannel.Result);

      wizWps.Cleanup ();
      return retWizRet;
      }


    /// <summary>
    /// Only the two listed failure results show an error box over the main window; every other
    /// result, including success, passes silently.
    /// </summary>
    static void CheckCnfWLANChannelResult (VMDPageCnfWLANChannel.CnfWLANChannelResult result)
      {
      if (result == VMDPageCnfWLANChannel.CnfWLANChannelResult.ret_failed_RouterConfigFailed_more)
        DlgManagerNS.MessageBox.Show (ViewModelFactory.MainWnd, LORRAVEXRessourceManagerNS.ResourceManager.GetString ("$6189"),
                     LORRAVEXRessourceManagerNS.ResourceManager.GetString ("$18229"), MessageBoxButton.OK, MessageBoxImage.Error);
      else
      if (result == VMDPageCnfWLANChannel.CnfWLANChannelResult.ret_failed_SetChannelStatusFailed_more)
        DlgManagerNS.MessageBox.Show (ViewModelFactory.MainWnd, LORRAVEXRessourceManagerNS.ResourceManager.GetString ("$6189"),
                     LORRAVEXRessourceManagerNS.ResourceManager.GetString ("$18463"), MessageBoxButton.OK, MessageBoxImage.Error);
      }

    #endregion


    /// <summary>
    /// Returns ret unchanged when resultContainer is null, and when the close state is neither
    /// WizCompl_OK nor CancelledByUser, so callers get back what they passed in, UnDefined in the
    /// shown calls. On WizCompl_OK it takes the wizard's Result, or Success if none was set, and
    /// then runs at most one dial branch. Example: ForceDailMode WLan with Result UnDefined gives
    /// Success, enters the WLAN branch, dials per _resultMode and returns Success.
    /// </summary>
    static WizConnectionResult CheckWizConnRetCheckDoDial (Window owner, WizConnectionResult ret, WizConnectionParameter wizConnParam, WizResultContainer resultContainer, ForceDialMode ForceDailMode)
      {
      if (resultContainer != null)
        if (resultContainer.ClosedState == WizCloseState.WizCompl_OK)
        {
          // A completed wizard without a parameter has nothing to dial with, so this reports
          // Handled at once.
          if (wizConnParam == null)
            return WizConnectionResult.Handled;

          if (wizConnParam.Result != WizConnectionResult.UnDefined)
            ret = wizConnParam.Result;
          else
            ret = WizConnectionResult.Success;

          // This check stands apart from the chain below; ret keeps this value, matches none of
          // the later branches and is returned as is after the dialog.
          if (ret == WizConnectionResult.Success_RequestResolveWLANProblems)
            DlgManagerNS.DlgSolveWlanProblems.Show (owner);
          // Hands the profile name and selected adapter from the wizard to DialWLANCheckAAK, then
          // reports plain Success.
          if (ret == WizConnectionResult.Success_RequestCheckAkzeptWLANConnectionProfile)
            {
            var profil  = wizConnParam.pageCheckWLANConnectionProfilename;
            var wGuid   = new Guid? (wizConnParam.pageCheckWLANConnectionSelectedWLANDevInterfaceGuid);
            var desc    = wizConnParam.pageCheckWLANConnectionSelectedWLANDevInterfaceDescription;
            DialWLANCheckAAK DialWLAN =  new DialWLANCheckAAK ();
            DialWLAN.DialAndWLANCheckAAK (owner, profil, wGuid, desc);
            ret         = WizConnectionResult.Success;
            }
          else
          if (ret == WizConnectionResult.RequestActivateAAKBrowserRedirect)
          {
              // Starts the browser only when a TR-64 router was found; ret keeps the redirect
              // request value rather than becoming Success.
              if (wizConnParam.Tr64RouterFound != null)
                          AAKBrowserCall.AAKActiveCheckRedirectStartBrowser (wizConnParam.Tr64RouterFound.LocalIPAddr);
              }
          else
          if (ret == WizConnectionResult.RequestStartDSLDial ||
              (ret == WizConnectionResult.Success && ForceDailMode == ForceDialMode.Ras)
            )
            {
            // This branch dials with the DSL page's name, so RequestStartDSLDial and a forced
            // Ras dial both reach it.
            var ret2 = DialerWithDlg.Dial (owner, VMConnectionType.RAS, wizConnParam.VMDPageCnfDSL.Name.Value, true);
            // The dial's own result in ret2 is not inspected; ret becomes Success whatever the
            // dial returned.
            ret     = WizConnectionResult.Success;
            }
          else
          if (ret == WizConnectionResult.RequestStartRAS ||
              (ret == WizConnectionResult.Success && ForceDailMode == ForceDialMode.Ras)
            )
            {
            // Dials RAS with the name from the dial-up page instead of the DSL page, again
            // reporting Success regardless of the dial outcome.
            var ret2 = DialerWithDlg.Dial (owner, VMConnectionType.RAS, wizConnParam.VMDPageCnfDialUp.Name.Value, true);
            ret     = WizConnectionResult.Success;
            }
          else
          if (ret == WizConnectionResult.RequestStartTalvoZoHS ||
            (ret == WizConnectionResult.Success && ForceDailMode == ForceDialMode.TalvoZo)
           )
            {
            var cwp         = wizConnParam.VMDPageCnfTalvoZoHS;
            var scm         = Factory.Configuration;
            // Uses the adapter selected on the TalvoZo page and the mail credentials and VPN
            // setting from Factory.Configuration; Value is read on the nullable interface guid,
            // which throws if it is empty.
            var cwpGuid     = new System.Nullable<System.Guid> (cwp.WLanDevSel.Value.InterfaceGuid.Value);
            var ret3        = DialerWithDlg.ConnectTalvoZoHS (owner, VMConnectionType.WLANHS,
                                                              cwp.ProfileName.Value, cwpGuid, cwp.WLanDevSel.Value.InterfaceDescription.Value,
                                                              scm.EMailUser, scm.EMailKennwort, scm.StartGalraTiaVPN, true, cwp.HotspotAuth);
            ret     = WizConnectionResult.Success;
            }
          else
          if (ret == WizConnectionResult.RequestStartWLANHS ||
              (ret == WizConnectionResult.Success && ForceDailMode == ForceDialMode.WLan)
            )
          {
                // The page to dial from is chosen by the mode the wizard finished in, since each
                // of the three WLAN wizards keeps the profile and adapter on a different page.
                if (wizConnParam._resultMode                     == WizConnectionStartMode.CnfManualHS)
                {
                    System.Nullable<System.Guid> devGuid_ = new System.Nullable<System.Guid> (wizConnParam.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceGuid.Value);

                    var ret2 = DialerWithDlg.Dial (owner, VMConnectionType.WLANHS,
                                                   VMWLanBssidType.Hotspot,
                                                   wizConnParam.VMDPageCnfWLANProfileManual.ProfileName.Value,
                                                   devGuid_, 
                                                   wizConnParam.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceDescription.Value,
                                                   true);
                }
                else
                if (wizConnParam._resultMode                     == WizConnectionStartMode.CnfHS)
                {
                    System.Nullable<System.Guid> devGuid_ = new System.Nullable<System.Guid> (wizConnParam.VMDPageCnfWLANProfileHS.WLanDevSel.Value.InterfaceGuid.Value);

                    var ret2 = DialerWithDlg.Dial (owner, VMConnectionType.WLANHS,
                                                   VMWLanBssidType.Hotspot,
                                                   wizConnParam.VMDPageCnfWLANProfileHS.ProfileName.Value,
                                                   devGuid_,
                                                   wizConnParam.VMDPageCnfWLANProfileHS.WLanDevSel.Value.InterfaceDescription.Value,
                                                   true);
                }
                else
                if (wizConnParam._resultMode                     == WizConnectionStartMode.CnfWLANWPS)
                {
                   // WPS takes the profile name from the profile the wizard produced, and the
                   // adapter guid and device ID from the parameters CallCnfWLANWPS set before
                   // showing it.
                   var pWPS         = wizConnParam.VMDPageCnfWLANWPS;
                   var p            = new System.Nullable<System.Guid> (pWPS.DeviceParameter.AdapterGuid);
                   var ret2         = DialerWithDlg.Dial (owner, VMConnectionType.WLANHS,
                                                   VMWLanBssidType.Hotspot,
                                                   pWPS.wpsResultProfile.Name,
                                                   p,
                                                   pWPS.DeviceParameter.DeviceID,
                                                   true);
                }

            // Reached even when _resultMode matches none of the three modes, in which case nothing
            // is dialed but Success is still reported.
            ret     = WizConnectionResult.Success;
          }
        }                       
        else
        {
            // Maps only a user cancel to CancelledByUser; other non-OK close states leave ret as
            // passed in.
            if (resultContainer.ClosedState == WizCloseState.CancelledByUser)
                ret = WizConnectionResult.CancelledByUser;
        }
    return ret;
    }
    


    
   /// <summary>
   /// ShowDialog runs only when Init returns true; otherwise the wizard is never shown. Its return
   /// value is not used, and callers read the outcome from ResultContainer and Parameter
   /// afterwards.
   /// </summary>
   static void CallWizConnection (WizConnectionNS.Main.WizConnection WizConn)
      {
      if (WizConn.Init ())
      {
          bool? boolret = WizConn.ShowDialog();
      }
      }


    }
  }
