/*
 * Drives the hotspot profile page of the connection wizard. On activation it fills the page data
 * from the strongest nearby hotspot or from defaults, looks up an existing WLAN profile by adapter
 * and by profile name or SSID, loads the e-mail login from the application configuration, and
 * lists the WLAN interfaces. On Next or Finish, ApplyChanges validates the login, writes it to the
 * configuration, checks the selected adapter, saves the WLAN profile and sets param.Result. The
 * _wlanAvailability flag, set on each activation, gates the profile lookup, the device list and
 * the profile save. OnKillActive closes the WLAN API that activation initialised.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Welvetro.MInfraIS2.Info;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.OS;
using Welvetro.MInfraIS2;

using MVShared.Model;
using MCommon;

using MVShared.MView;

using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using Visibility = System.Windows.Visibility;



namespace WizConnectionNS.Pages.PageCnfTalvoZoHS
{

    
    /// <summary>
    /// Page logic paired with VMPageCnfTalvoZoHS and WizConnectionParameter; each lifecycle
    /// override in the virtual API region ends by forwarding to the matching PageCalledOn... helper
    /// of the base class.
    /// </summary>
    public class VMLPageCnfTalvoZoHS : VMLPageBaseEx<VMPageCnfTalvoZoHS ,WizConnectionParameter>
    {
        
		/// <summary>
		/// Created in OnInitPage, so OnSetActive and ApplyChanges rely on OnInitPage having run
		/// first.
		/// </summary>
		private VMLWlanHelper       _vmlWlanHelper;
		/// <summary>
		/// True only when a WLAN interface exists and the WLAN API initialised; recomputed on every
		/// activation and read again by ApplyChanges.
		/// </summary>
		private Boolean             _wlanAvailability;
		       /// <summary>
		       /// Starts false and changes only through set_matched_terminally; ApplyChanges
		       /// refuses to continue while it is false.
		       /// </summary>
		       Boolean              _is_matched_terminally = false;
	    /// <summary>
	    /// True when the configured EMailKennwort was empty at activation, so a non-empty password
	    /// box value is written even if ExistingPasswdWasChanged stays false.
	    /// </summary>
	    private Boolean             EMailKennwortWasEmptyForceWrite { get; set; } = false;
        
        #region virtual API

        public override void OnInitPage()
        {
            base.OnInitPage();
            // The helper must exist before the page is activated, because OnSetActive uses it
            // without a null check.
            _vmlWlanHelper = new VMLWlanHelper();
            base.PageCalledOnInitPage(this);
        }

        public override Boolean OnSetActive()
        {
			// When the application does not implement ITAHMAppModelMain, both mInfraIS and
			// configuration stay null and every branch that needs them is skipped.
			ITAHMAppModelMain       appModelMain    = System.Windows.Application.Current as ITAHMAppModelMain;
			IConfiguration          configuration   = null;
            MInfraISClientInfoMain  mInfraIS        = null;
			if (null != appModelMain)
			{
                mInfraIS        = appModelMain.GetMInfraISClientInfoMain();
				configuration   = appModelMain.GetIConfiguration();
			}


			// The password box binding is taken from the shared data object, so ApplyChanges reads
			// what the user typed through vm.PasswordBoxDB.
			vm.PasswordBoxDB  = param.VMDPageCnfTalvoZoHS.InOutSecret;
            // From here vm and param refer to the same VMDPageCnfTalvoZoHS instance, so the writes
            // below through either path change the same object.
            vm.VMDPageCnfTalvoZoHS = param.VMDPageCnfTalvoZoHS;
            // In CnfTMobHS mode this page offers Finish, otherwise Next; OnFinish and OnNext both
            // run ApplyChanges first.
            if (param._startMode == WizConnectionStartMode.CnfTMobHS)
            {
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Button_finish);
            }
            else
            {
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Button_next);
            }

            // Copies the stored encryption type into the selection that ApplyChanges passes to
            // SaveProfileWithErrorMsg.
            vm.EncTypeSel.Value.EncType = param.VMDPageCnfTalvoZoHS.EncType;

			_vmlWlanHelper.ParentWindow = SafeOwner();

			CMIOB_WLanBssid tmoSsidHotSpot = null;
			CMIOB_WLanProfile tmoSsidProfile = null;
			// Runs only when no SSID is set yet, so an SSID passed in by the caller is kept;
			// ProfileName is cleared in both branches so the lookup below goes by SSID.
			if (String.IsNullOrEmpty(vm.VMDPageCnfTalvoZoHS.Ssid.Value))
			{
				// mInfraIS is null when the application does not implement ITAHMAppModelMain, and
				// the default hotspot name is then used.
				tmoSsidHotSpot = mInfraIS?.GetStrongestHotSpot();
				if (null != tmoSsidHotSpot)
				{
					vm.VMDPageCnfTalvoZoHS.Ssid.Value                           = tmoSsidHotSpot.Ssid;
					vm.VMDPageCnfTalvoZoHS.DeviceGuidString                     = tmoSsidHotSpot.AdapterGuid.ToString();
					vm.VMDPageCnfTalvoZoHS.ProfileName.Value                    = null;
					vm.VMDPageCnfTalvoZoHS.HotspotAuth                          = tmoSsidHotSpot.HotspotAuth;
				}
				else
				{
					// No adapter GUID is set here, which later makes the profile lookup use the
					// overloads that take no adapter.
					vm.VMDPageCnfTalvoZoHS.Ssid.Value                           = WlanApiHelper.DefaultHotSpotName;
					vm.VMDPageCnfTalvoZoHS.DeviceGuidString                     = null;
					vm.VMDPageCnfTalvoZoHS.ProfileName.Value                    = null;
					vm.VMDPageCnfTalvoZoHS.HotspotAuth                          = WlanHotspotAuthentication.T_Mobile_HotSpot;
				}
			}

			// A page still marked CreateNewProfile shows the create title; after a successful save
			// ApplyChanges clears that flag, so a later activation shows the edit title.
			PageStackTitle          = GetResourceString(!vm.VMDPageCnfTalvoZoHS.CreateNewProfile ? "StackTitleEdit" : "StackTitleCreate");
            vm.Title.Value          = GetResourceString("Title");

			{
				WlanApiAvailability     wlanAvailability;
				SystemErrorCodes        errorCodes;
				Boolean                 isWlanServiceStopped;
				// The out values are not used here; the helper is expected to report the error
				// itself, and any failure simply leaves _wlanAvailability false.
				if (!_vmlWlanHelper.IsWLANInterfaceAvailable())
				{
					_wlanAvailability       = false;
				}
				else if (!_vmlWlanHelper.InitWlanApiWithErrorMsg(out wlanAvailability, out errorCodes, out isWlanServiceStopped))
				{
					_wlanAvailability       = false;
				}
				else
				{
					_wlanAvailability       = true;
				}
			}

			if (_wlanAvailability && null != mInfraIS)
			{
				Guid        adapterGuid;
				adapterGuid = Guid.Empty;
				// The Guid constructor throws on a malformed string; the exception is swallowed so
				// adapterGuid stays Guid.Empty and the adapter-less lookup is used.
				try
				{
					if (!String.IsNullOrEmpty(vm.VMDPageCnfTalvoZoHS.DeviceGuidString))
					{
						adapterGuid = new Guid(vm.VMDPageCnfTalvoZoHS.DeviceGuidString);
					}
				}
				catch (Exception)
				{
				}

				// Example: DeviceGuidString null and ProfileName "" leads to
				// GetWLanProfile4Ssid(Ssid, true), the search by SSID without an adapter.
				if (adapterGuid.CompareTo(Guid.Empty) != 0)
				{
					if (!String.IsNullOrEmpty(vm.VMDPageCnfTalvoZoHS.ProfileName.Value))
					{
						tmoSsidProfile = mInfraIS.GetWLanProfile4ProfName(adapterGuid, vm.VMDPageCnfTalvoZoHS.ProfileName.Value, true);
					}
					else
					{
						tmoSsidProfile = mInfraIS.GetWLanProfile4Ssid(adapterGuid, vm.VMDPageCnfTalvoZoHS.Ssid.Value, true);
					}
				}
				else
				{
					if (!String.IsNullOrEmpty(vm.VMDPageCnfTalvoZoHS.ProfileName.Value))
					{
						tmoSsidProfile  = mInfraIS.GetWLanProfile4ProfName(vm.VMDPageCnfTalvoZoHS.ProfileName.Value, true);
					}
					else
					{
						tmoSsidProfile  = mInfraIS.GetWLanProfile4Ssid(vm.VMDPageCnfTalvoZoHS.Ssid.Value, true);
					}
				}

				// A found profile overrides SSID, device, profile name, NonBroadcast and
				// authentication, and resets changedEMailKennwort.
				if (null != tmoSsidProfile)
				{
						vm.VMDPageCnfTalvoZoHS.Ssid.Value                           = tmoSsidProfile.SSID;
						vm.VMDPageCnfTalvoZoHS.DeviceGuidString                     = tmoSsidProfile.DeviceGUID.ToString();
						vm.VMDPageCnfTalvoZoHS.ProfileName.Value                    = tmoSsidProfile.Name;
						vm.VMDPageCnfTalvoZoHS.NonBroadcast.Value                   = tmoSsidProfile.NonBroadcast;
						vm.VMDPageCnfTalvoZoHS.HotspotAuth                          = tmoSsidProfile.HotspotAuth;
                        vm.VMDPageCnfTalvoZoHS.changedEMailKennwort                 = false;
				}
				else
				{
					// With no matching profile and no name, the name is built by formatting the
					// SSID into WlanApiHelper.HotSpotProfileNameFormat.
					if (String.IsNullOrEmpty(vm.VMDPageCnfTalvoZoHS.ProfileName.Value))
					{
						vm.VMDPageCnfTalvoZoHS.ProfileName.Value = String.Format(WlanApiHelper.HotSpotProfileNameFormat, vm.VMDPageCnfTalvoZoHS.Ssid.Value);
					}
				}
			}

			// These values are reloaded from the configuration on every activation, replacing
			// anything typed on an earlier visit.
			if (null != configuration)
			{
				param.VMDPageCnfTalvoZoHS.EMailUser.Value       = configuration.EMailUser;

                param.VMDPageCnfTalvoZoHS.EMailKennwort         = configuration.EMailKennwort;

                // The flag is only recomputed when a configuration exists; otherwise it keeps its
                // value from before.
                EMailKennwortWasEmptyForceWrite                 = param.VMDPageCnfTalvoZoHS.EMailKennwort.Length == 0;

				param.VMDPageCnfTalvoZoHS.StartTMobVPN.Value    = configuration.StartGalraTiaVPN;
			}

			// With WLAN, AutoConnect is forced off, and ConnectNow is on when a hotspot is nearby
			// or when mInfraIS is unavailable; ConnectNow later turns a successful save into the
			// TalvoZoHS_Dial result.
			if (_wlanAvailability )
			{
				vm.VMDPageCnfTalvoZoHS.AutoConnect.Value = false;
				if (null != mInfraIS)
				{
				    CMIOB_WLanBssid  tmoSsidNearBy   = mInfraIS.GetStrongestHotSpot();
				    if (null != tmoSsidNearBy)
     				{
						vm.VMDPageCnfTalvoZoHS.ConnectNow.Value = true;
					} 
					else
					{
						vm.VMDPageCnfTalvoZoHS.ConnectNow.Value = false;
					}
				}
				else {
				    vm.VMDPageCnfTalvoZoHS.ConnectNow.Value = true;
				}
			}

			if (_wlanAvailability)
			{
                // On failure, OnSetActive returns false without calling PageCalledOnSetActive;
                // FillWlanDeviceList has already set the error and param.Result.
                Boolean success = this.FillWlanDeviceList(tmoSsidProfile);
                if (!success)
                    return false;
			}

			if (_wlanAvailability)
			{
				vm.WLANDeviceVisibility.Value = Visibility.Visible;
			}
			else
			{
				// Hidden keeps the selector's layout space while hiding it.
				vm.WLANDeviceVisibility.Value = Visibility.Hidden;
			}

			return base.PageCalledOnSetActive(this);
        }
        /// <summary>
        /// Rebuilds vm.WLanDevList from the helper, passing the current DeviceGuidString and
        /// whether an existing profile was found. A null result sets NoDeviceFound, marks
        /// param.Result as Error and returns false. Otherwise the first entry, when not null,
        /// becomes the selected device and its GUID replaces DeviceGuidString.
        /// </summary>
        private Boolean FillWlanDeviceList(CMIOB_WLanProfile tmoSsidProfile )
        {
            this.vm.WLanDevList.Clear();

            VMDWlanInterface[] wlanInterfaces = null;

            wlanInterfaces              = _vmlWlanHelper.GetWlanInterfacesWithErrorMsg(vm.VMDPageCnfTalvoZoHS.DeviceGuidString, (null != tmoSsidProfile));
            if (null == wlanInterfaces)
            {
                this.vm.VMDPageCnfTalvoZoHS.Error   = CnfWLANErrorHelper.CnfWLANErrorCode.NoDeviceFound;
                this.param.Result                   = WizConnectionResult.Error;
                return false;
            }


            if (null != (VMDWlanInterface)wlanInterfaces[0])
            {
                vm.VMDPageCnfTalvoZoHS.DeviceGuidString     = wlanInterfaces[0].InterfaceGuid.Value.ToString();
                vm.VMDPageCnfTalvoZoHS.WLanDevSel.Value     = (VMDWlanInterface)wlanInterfaces[0];
            }


            foreach (VMDWlanInterface item in wlanInterfaces)
            {
                this.vm.WLanDevList.Add(item);
            }
            return true;
        }

        public override Boolean OnKillActive()
        {
            // Closes the WLAN API that OnSetActive initialised.
            _vmlWlanHelper.CloseWlanApi();
            return base.PageCalledOnKillActive(this);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            // Leaving the page clears the notification text.
            this.vm.Error.Value = CnfTalvoZoHSNotifications.CleanupNotification;
            base.PageCalledOnCleanupPage(this);
        }

        public override Boolean OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override Boolean OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel( this );
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        public override Boolean OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);

        }

        public override Boolean OnNext()
        {
            // A failed ApplyChanges returns false before the base helper runs, so the wizard does
            // not advance; OnFinish below follows the same rule.
            if (!ApplyChanges())
                return false;

            return base.PageCalledOnNext(this);
        }

        public override Boolean OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        public override Boolean OnFinish()
        {
            if (!ApplyChanges())
                return false;

            return base.PageCalledOnFinish(this);
        }

        #endregion virtual API

        #region

        /// <summary>
        /// Validates in a fixed order, with each check returning false after setting vm.Error: user
        /// present, then user matched and a valid address, then password present, then length 1 to
        /// 32. Only after all checks pass are the configuration values written, the selected
        /// adapter checked and the profile saved. Example: user matched, box "secret" marked
        /// changed, so EMailKennwort becomes "secret" (length 6) and validation passes.
        /// </summary>
        internal Boolean ApplyChanges()
        {

            Boolean retVal = false;

            ITAHMAppModelMain appModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (null != appModelMain)
            {
                IConfiguration configuration = appModelMain.GetIConfiguration();
                if (null != configuration)
                {
                    // Starts from the configured password; the box value replaces it when the user
                    // changed it, or when the configured one was empty and the box is not.
                    // Example: configured "" and box "abc" unchanged gives "abc" through the
                    // force-write flag.
                    string EMailKennwort = configuration.EMailKennwort;
                    String EMailUser = param.VMDPageCnfTalvoZoHS.EMailUser.Value;

                    // force writeout of password if wizard was called with an empty EMail PW 
                    if (null != vm.PasswordBoxDB.Passwd.Value)
                    {
                        if (vm.PasswordBoxDB.ExistingPasswdWasChanged.Value || (vm.PasswordBoxDB.Passwd.Value.Length > 0 && EMailKennwortWasEmptyForceWrite))
                        {
                            EMailKennwort = vm.PasswordBoxDB.Passwd.Value;
                        }
                    }

                    if (String.IsNullOrEmpty(EMailUser))
                    {
                        vm.Error.Value = CnfTalvoZoHSNotifications.InvalidEmptyLogin;
                        return false;
                    }
                    // A valid address alone is not enough; the view must also have reported a
                    // match through set_matched_terminally.
                    if (!this._is_matched_terminally
                          || !DataValidation.IsValidEMailAddress(EMailUser))
                    {
                        vm.Error.Value = CnfTalvoZoHSNotifications.EMailNonMatching;
                        return false;
                    }
                    else if (String.IsNullOrEmpty(EMailKennwort))
                    {
                        vm.Error.Value = CnfTalvoZoHSNotifications.InvalidEmptyPassword;
                        return false;
                    }
                    else if (EMailKennwort.Length < 1 || EMailKennwort.Length > 32)
                    {
                        vm.Error.Value = CnfTalvoZoHSNotifications.InvalidPasswdWrongLength;
                        return false;
                    }

                    // Reached only after every check passed, so a rejected input never changes the
                    // configuration.
                    configuration.StartGalraTiaVPN = param.VMDPageCnfTalvoZoHS.StartTMobVPN.Value;
                    configuration.EMailUser = param.VMDPageCnfTalvoZoHS.EMailUser.Value;
                    
                    if (null != vm.PasswordBoxDB.Passwd.Value)
                    {
                        // force writeout of password if wizard was called with an empty EMail PW 
                        if (vm.PasswordBoxDB.ExistingPasswdWasChanged.Value || (vm.PasswordBoxDB.Passwd.Value.Length > 0 && this.EMailKennwortWasEmptyForceWrite))
                        {
                            configuration.EMailKennwort = vm.PasswordBoxDB.Passwd.Value;
                        }
                    }
                }

                // The configuration has already been written when this adapter check runs. The
                // selected interface is rejected if it is missing, is not WLAN, is not signaled,
                // or has a state outside DISCONNECTED through CONNECTED in enum order.
                if (_wlanAvailability && null != appModelMain && null != appModelMain.GetMInfraISClientInfoMain())
                {
                    CMIOB_Adapter adapter = appModelMain.GetMInfraISClientInfoMain().GetAdapter(vm.VMDPageCnfTalvoZoHS.WLanDevSel.Value.InterfaceGuid.Value, true);
                    if (null == adapter || !adapter.IsWlan() || !adapter.isSignaled || adapter.AdapterState < AdapterStateValues.DISCONNECTED || adapter.AdapterState > AdapterStateValues.CONNECTED)
                    {
                        _vmlWlanHelper.ShowWLANInterfaceNotFoundErrorMsg(_PM.wndOwnable);
                        return false;
                    }
                }
            }

            if (_wlanAvailability)
            {
                String HotspotDesc = String.Empty;

                SystemErrorCodes        OUT_errorCodes;
                WlanReasonCode          OUT_reasonCode;

                // The profile is saved on the selected interface with an empty description, the
                // chosen encryption type and AutoConnect, which OnSetActive forced off.
                retVal = this._vmlWlanHelper.SaveProfileWithErrorMsg(vm.VMDPageCnfTalvoZoHS.WLanDevSel.Value.InterfaceGuid.Value
                                            , vm.VMDPageCnfTalvoZoHS.ProfileName.Value
                                            , String.Empty
                                            , vm.VMDPageCnfTalvoZoHS.Ssid.Value
                                            , HotspotDesc
                                            , vm.EncTypeSel.Value.EncType
                                            , vm.VMDPageCnfTalvoZoHS.AutoConnect.Value
                                            , false
                                            , out OUT_errorCodes
                                            , out OUT_reasonCode
                                            );

                // The profile is saved before the result is set, so Ok or TalvoZoHS_Dial is
                // reported only when the save worked.
                if (retVal)
                {
                    // Clearing CreateNewProfile makes the next activation treat the profile as
                    // existing.
                    vm.VMDPageCnfTalvoZoHS.CreateNewProfile = false;

                    param.Result = WizConnectionResult.Ok;
                    if (vm.VMDPageCnfTalvoZoHS.ConnectNow.Value)
                    {
                        param.Result = WizConnectionResult.TalvoZoHS_Dial;
                    }
                }
            }
            else
            {
                // Without WLAN no profile is saved and the result is Ok whatever ConnectNow holds.
                retVal          = true;
                param.Result    = WizConnectionResult.Ok;
            }

            return retVal;
        }

        internal void ShowDevicePropoerties(VMDWlanInterface Device)
        {
			// Does nothing for a null device or a null GUID holder.
			if (null != Device && null != Device.InterfaceGuid)
			{
				SystemControlPanel.OpenDevicePropertiesDlg(Device.InterfaceGuid.Value.ToString());
			}
			return;
        }
        #endregion

        /// <summary>
        /// Called by the view on load and whenever the user-name box's match state changes.
        /// </summary>
        public void set_matched_terminally(Boolean b)
        {
            _is_matched_terminally = b;
        }
    }

}
