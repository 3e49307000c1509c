/*
 * Runs the wizard page that creates or edits a WLAN profile by hand. OnInitPage creates the WLAN
 * helper; OnSetActive checks for an interface, opens the WLAN API, loads any stored profile
 * matching the name and device, and fills the device and encryption lists. OnKillActive closes the
 * API again. OnNext and OnFinish both call ApplyChanges, which validates SSID, router encryption
 * and key before saving, and sets the wizard result. Page data lives in
 * param.VMDPageCnfWLANProfileManual and is shared with the view model.
 */
using System;
using System.Windows;
using Welvetro.MInfraIS2.Info;
using static MCommon.Helper.WlanHelper;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using Visibility = System.Windows.Visibility;

namespace WizConnectionNS.Pages.PageCnfWLANProfileManual
{
    public class VMLPageCnfWLANProfileManual : VMLPageBaseEx<VMPageCnfWLANProfileManual, WizConnectionParameter>
    {

        /// <summary>
        /// Profile name captured in OnSetActive; ApplyChanges passes it as the profile to act on,
        /// next to the possibly edited current name. When empty the current name is used for both.
        /// </summary>
        private string _actOnActivateProfName = string.Empty;

        private VMLWlanHelper _vmlWlanHelper;
        /// <summary>
        /// True when the profile being edited has no stored key, or when a new profile starts
        /// without one; ApplyChanges then takes a non-empty page key even if it was not marked as
        /// changed.
        /// </summary>
        private bool _profileKeyWasEmptyForceWrite { get; set; }
        /// <summary>
        /// Cast when the page is constructed, so this page can only be built while
        /// Application.Current implements this interface; otherwise the cast throws.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain = (ITAHMAppModelMain)Application.Current;

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            // Sets a cleanup notification on the error property before the base cleanup.
            vm.Error.Value = WLANProfileManualDialogueNotifications.CleanupNotification;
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

        public override void OnCancel()
        {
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

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override void OnInitPage()
        {
            base.OnInitPage();

            _vmlWlanHelper = new VMLWlanHelper();
            _profileKeyWasEmptyForceWrite = false;
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Only the CnfWlanProfManual start mode shows Finish; every other start mode shows
            // Cancel only.
            if (param._startMode == WizConnectionStartMode.CnfWlanProfManual)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
            else if (param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.CancelOnly);
            else
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.CancelOnly);

            // Neue Databinding Auslagerung Passwort
            vm.PasswordBoxDB = param.VMDPageCnfWLANProfileManual.InOutSecret;
            // Each password change re-runs the view model's input matching.
            vm.PasswordBoxDB.Passwd.PropertyChanged += Passwd_PropertyChanged;

            vm.VMDPageCnfWLANProfileManual = param.VMDPageCnfWLANProfileManual;
            _vmlWlanHelper.ParentWindow = SafeOwner();

            // Without a WLAN interface an error message is shown and activation fails with result
            // Error.
            if (!_vmlWlanHelper.IsWLANInterfaceAvailable())
            {
                _vmlWlanHelper.ShowWLANInterfaceNotFoundErrorMsg(SafeOwner());
                param.Result = WizConnectionResult.Error;
                return false;
            }

            WlanApiAvailability wlanApiAvailabel;
            SystemErrorCodes systemErrorCode;
            bool startErrorAssistanceOnWLANError;

            // If the WLAN API cannot be started, the page error comes from Match4 with the
            // availability and WLAN_NotAvailable; the result is either
            // StartErrorAssistanceOnWLANError or Error, depending on what the helper reports.
            if (!_vmlWlanHelper.InitWlanApiWithErrorMsg(out wlanApiAvailabel, out systemErrorCode, out startErrorAssistanceOnWLANError))
            {
                vm.VMDPageCnfWLANProfileManual.Error =
                    vm.VMDPageCnfWLANProfileManual.Match4(
                        wlanApiAvailabel
                        , CnfWLANErrorHelper.CnfWLANErrorCode.WLAN_NotAvailable
                        );
                if (startErrorAssistanceOnWLANError)
                    param.Result = WizConnectionResult.StartErrorAssistanceOnWLANError;
                else
                    param.Result = WizConnectionResult.Error;

                return false;
            }

            PageStackTitle = GetResourceString(vm.VMDPageCnfWLANProfileManual.CreateNewProfile ? "StackTitleCreate" : "StackTitleEdit");
            vm.Title.Value = GetResourceString("Title");

            // Defaults for each activation; a stored profile found below replaces AutoConnect.
            _profileKeyWasEmptyForceWrite = false;
            vm.VMDPageCnfWLANProfileManual.AutoConnect.Value = true;
            vm.VMDPageCnfWLANProfileManual.ConnectNow.Value = true;
            // An empty profile name takes the SSID.
            if (string.IsNullOrEmpty(vm.VMDPageCnfWLANProfileManual.ProfileName.Value))
            {
                vm.VMDPageCnfWLANProfileManual.ProfileName.Value = vm.VMDPageCnfWLANProfileManual.Ssid.Value;
            }

            _actOnActivateProfName = vm.VMDPageCnfWLANProfileManual.ProfileName.Value;

            vm.VMDPageCnfWLANProfileManual.Netzwerkschluessel = param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel;

            // hole dir das Profil des devices, wenn das Device angegeben ist
            bool useExistingProfil = false;

            // A stored profile is looked up only when both the profile name and the device GUID
            // are non-empty.
            if (vm.VMDPageCnfWLANProfileManual.ProfileName.Value.Length > 0 && vm.VMDPageCnfWLANProfileManual.DeviceGuidString.Length > 0)
            {
                WLanProfile profil = new WLanProfile();

                systemErrorCode = _vmlWlanHelper.WlanGetProfileWithErrorMsg(new Guid(vm.VMDPageCnfWLANProfileManual.DeviceGuidString), vm.VMDPageCnfWLANProfileManual.ProfileName.Value, out profil);

                // AutoConnect is cleared before the lookup, so a failed lookup leaves it false.
                vm.VMDPageCnfWLANProfileManual.changedNetzwerkschluessel = false;
                vm.VMDPageCnfWLANProfileManual.AutoConnect.Value = false;

                if (systemErrorCode == SystemErrorCodes.ERROR_SUCCESS)
                {
                    useExistingProfil = true;
                    // With imported XML data the imported key is kept and the profile is edited,
                    // not created; otherwise the stored key replaces the page key, and an empty
                    // stored key allows a later forced write.
                    if (vm.VMDPageCnfWLANProfileManual.GotXMLImportWLanData)
                    {
                        vm.VMDPageCnfWLANProfileManual.CreateNewProfile = false;
                    }
                    else
                    {
                        vm.VMDPageCnfWLANProfileManual.Netzwerkschluessel = profil.KeyMaterial;
                        if (profil.KeyMaterial.Length == 0)
                        {
                            _profileKeyWasEmptyForceWrite = true;
                        }
                    }
                    // The checkbox follows the stored connection mode: true only for
                    // AutoConnectProfile.
                    if (profil.ConnectionMode == WLanProfileConnectionMode.AutoConnectProfile)
                        vm.VMDPageCnfWLANProfileManual.AutoConnect.Value = true;
                    else
                        vm.VMDPageCnfWLANProfileManual.AutoConnect.Value = false;
                }
            }

            if (!useExistingProfil && vm.VMDPageCnfWLANProfileManual.Netzwerkschluessel.Length == 0)
            {
                _profileKeyWasEmptyForceWrite = true;
            }
            // The import flag is cleared so the import path applies to one activation only.
            vm.VMDPageCnfWLANProfileManual.GotXMLImportWLanData = false;

            vm.WLanDevList.Clear();
            VMDWlanInterface[] interfaces = null;
            // A null result means no usable interface; the page records NoDeviceFound and fails.
            interfaces = _vmlWlanHelper.GetWlanInterfacesWithErrorMsg(vm.VMDPageCnfWLANProfileManual.DeviceGuidString, useExistingProfil);
            if (interfaces == null)
            {
                vm.VMDPageCnfWLANProfileManual.Error = CnfWLANErrorHelper.CnfWLANErrorCode.NoDeviceFound;
                param.Result = WizConnectionResult.Error;
                return false;
            }

            // The first interface becomes the selection and its GUID replaces the stored device
            // GUID.
            if (null != interfaces[0])
            {
                vm.VMDPageCnfWLANProfileManual.DeviceGuidString = interfaces[0].InterfaceGuid.Value.ToString();
                vm.VMDPageCnfWLANProfileManual.WLanDevSel.Value = interfaces[0];
            }

            foreach (var dev in interfaces)
            {
                if (null != dev) vm.WLanDevList.Add(dev);
            }


            // Four encryption types are listed in the order WPA2, WPA, WEP, None; the one equal to
            // the parameter's EncType is selected, and if none matches the earlier selection
            // stays.
            vm.EncTypeList.Clear();
            VMDWlanEncType encType = new VMDWlanEncType();

            encType.EncType = WLanBssidFlatEncType.WPA2;
            vm.EncTypeList.Add(encType);
            if (param.VMDPageCnfWLANProfileManual.EncType == encType.EncType)
                vm.EncTypeSel.Value = encType;

            encType = new VMDWlanEncType();
            encType.EncType = WLanBssidFlatEncType.WPA;
            vm.EncTypeList.Add(encType);
            if (param.VMDPageCnfWLANProfileManual.EncType == encType.EncType)
                vm.EncTypeSel.Value = encType;

            encType = new VMDWlanEncType();
            encType.EncType = WLanBssidFlatEncType.WEP;
            vm.EncTypeList.Add(encType);
            if (param.VMDPageCnfWLANProfileManual.EncType == encType.EncType)
                vm.EncTypeSel.Value = encType;

            encType = new VMDWlanEncType();
            encType.EncType = WLanBssidFlatEncType.None;
            vm.EncTypeList.Add(encType);
            if (param.VMDPageCnfWLANProfileManual.EncType == encType.EncType)
                vm.EncTypeSel.Value = encType;

            // On Windows XP the non-broadcast option is collapsed.
            if (OSInfo.IsOSWinXP())
                param.VMDPageCnfWLANProfileManual.NonBroadcastVisibility.Value = Visibility.Collapsed;


            return PageCalledOnSetActive(this);
        }

        void Passwd_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vm.MatchingInput();
        }

        /// <summary>
        /// Closes the WLAN API opened in OnSetActive, so each activation opens it again.
        /// </summary>
        public override bool OnKillActive()
        {
            _vmlWlanHelper.CloseWlanApi();

            return PageCalledOnKillActive(this);
        }

        public override bool OnNext()
        {
            // A failed apply keeps the page on screen.
            if (!ApplyChanges())
            {
                return false;
            }

            return PageCalledOnNext(this);
        }

        public override bool OnFinish()
        {
            if (!ApplyChanges())
            {
                return false;
            }

            return PageCalledOnFinish(this);
        }

        internal bool ApplyChanges()
        {
            bool returnValue = false;
            // The error starts as NoError; each check below may replace it, and only NoError or
            // null lets the save run.
            vm.Error.Value = WLANProfileManualDialogueNotifications.NoError;


            if (string.IsNullOrEmpty(vm.VMDPageCnfWLANProfileManual.Ssid.Value))
            {
                vm.Error.Value = WLANProfileManualDialogueNotifications.NoSSID;
            }
            else
            {
                // The given key is read and then cleared in the parameter, so it is used once.
                string netzwerkschluessel = string.Empty;
                netzwerkschluessel = param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel;
                param.VMDPageCnfWLANProfileManual.GivenNetzwerkschluessel = string.Empty;

                // For any encrypted type the page key wins when the user changed it, or when it is
                // non-empty and the forced-write flag is set; otherwise the given key stays.
                if (vm.EncTypeSel.Value.EncType != WLanBssidFlatEncType.None)
                {
                    // Überschreibe den vorhandenen Wert nur wenn der Wert gut zur Verschlüsselung passt oder es einen profil schlüssel gab
                    // der bisher kein Passwort hat
                    if (vm.VMDPageCnfWLANProfileManual.changedNetzwerkschluessel || ((vm.VMDPageCnfWLANProfileManual.Netzwerkschluessel.Length > 0) && _profileKeyWasEmptyForceWrite))
                    {
                        netzwerkschluessel = vm.VMDPageCnfWLANProfileManual.Netzwerkschluessel;
                    }
                }
                CMIOB_WLanBssid wlanBssid = null;

                WLanBssidFlatEncType encType;

                // Broadcast networks are checked against the scan: unknown SSID gives
                // SSIDNotFound, a different router encryption gives RouterWrongEncryption with the
                // SSID and router type for display, and WEP, WPA or WPA2 with an empty key gives
                // NoKey. Non-broadcast networks skip these checks.
                if (!param.VMDPageCnfWLANProfileManual.NonBroadcast.Value)
                {
                    wlanBssid = _lorravexAppModelMain.GetModelMain().MISClientMain.GetWLanBssid(
                        vm.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceGuid.Value,
                        vm.VMDPageCnfWLANProfileManual.Ssid.Value);

                    if (null == wlanBssid)
                    {
                        vm.Error.Value = WLANProfileManualDialogueNotifications.SSIDNotFound;
                    }
                    else
                    {
                        encType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image.ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(wlanBssid.EncryptType);
                        if (vm.EncTypeSel.Value.EncType != encType)
                        {
                            vm.RouterUsedSSID.Value = vm.VMDPageCnfWLANProfileManual.Ssid.Value;
                            vm.RouterUsedEncryption.Value = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Text.ConvertEncType2Text(encType);
                            vm.Error.Value = WLANProfileManualDialogueNotifications.RouterWrongEncryption;
                        }
                        else
                        {
                            if (vm.EncTypeSel.Value.EncType == WLanBssidFlatEncType.WEP ||
                                vm.EncTypeSel.Value.EncType == WLanBssidFlatEncType.WPA ||
                                vm.EncTypeSel.Value.EncType == WLanBssidFlatEncType.WPA2)
                            {
                                if (null == netzwerkschluessel || netzwerkschluessel.Length == 0)
                                {
                                    vm.Error.Value = WLANProfileManualDialogueNotifications.NoKey;
                                }
                            }
                        }
                    }
                }

                if (null == vm.Error.Value || vm.Error.Value == WLANProfileManualDialogueNotifications.NoError)
                {
                    NewErrorDescription newError = null;
                    // The key is checked against the chosen encryption type; on failure the
                    // helper's error description becomes the page error.
                    if (_vmlWlanHelper.ValidateKeyWithErrorMessage(netzwerkschluessel, vm.EncTypeSel.Value.EncType, 9,
                        WLANProfileManualDialogueNotifications.NoError, out newError) == false)
                    {
                        vm.Error.Value = newError;
                    }
                    else
                    {

                        SystemErrorCodes systemErrorCode;
                        WlanReasonCode wlanReasonCode;

                        string profileName = string.Empty;

                        // An empty profile name falls back to the SSID.
                        if (string.IsNullOrEmpty(vm.VMDPageCnfWLANProfileManual.ProfileName.Value))
                            profileName = vm.VMDPageCnfWLANProfileManual.Ssid.Value;
                        else
                            profileName = vm.VMDPageCnfWLANProfileManual.ProfileName.Value;

                        string actOnProfileName = string.Empty;

                        if (!string.IsNullOrEmpty(_actOnActivateProfName))
                        {
                            actOnProfileName = _actOnActivateProfName;
                        }
                        else
                        {
                            actOnProfileName = profileName;
                        }

                        // Saves under profileName, acting on the name captured at activation when
                        // there is one.
                        returnValue = _vmlWlanHelper.SaveProfileWithErrorMsg(
                            vm.VMDPageCnfWLANProfileManual.CreateNewProfile
                            , vm.VMDPageCnfWLANProfileManual.WLanDevSel.Value.InterfaceGuid.Value
                            , actOnProfileName
                            , profileName
                            , vm.VMDPageCnfWLANProfileManual.Ssid.Value
                            , netzwerkschluessel
                            , vm.EncTypeSel.Value.EncType
                            , vm.VMDPageCnfWLANProfileManual.AutoConnect.Value
                            , vm.VMDPageCnfWLANProfileManual.NonBroadcast.Value
                            , out systemErrorCode
                            , out wlanReasonCode
                            );

                        if (returnValue)
                        {
                            // After a successful save the name is written back and
                            // CreateNewProfile is cleared, so a second apply edits the profile
                            // instead of creating it again; ConnectNow makes the result WLAN_Dial
                            // with this page's mode.
                            vm.VMDPageCnfWLANProfileManual.ProfileName.Value = profileName;
                            vm.VMDPageCnfWLANProfileManual.CreateNewProfile = false;
                            if (vm.VMDPageCnfWLANProfileManual.ConnectNow.Value)
                            {
                                param.Result = WizConnectionResult.WLAN_Dial;
                                param._resultMode = WizConnectionStartMode.CnfWlanProfManual;
                            }
                        }
                        // Returns the save result directly, skipping the error update below.
                        return returnValue;
                    }
                }
            }
            // Every validation failure ends here: ForcePropertyUpdate is called on the error
            // value, then false is returned.
            vm.Error.ForcePropertyUpdate();
            return false;
        }

        internal void ShowDevicePropoerties(VMDWlanInterface Device)
        {
            // Returns silently when the device or its interface GUID is missing; otherwise opens
            // the properties dialog for that GUID.
            if (null == Device)
                return;

            if (null == Device.InterfaceGuid)
                return;

            Guid deviceGuid = Device.InterfaceGuid.Value;

            SystemControlPanel.OpenDevicePropertiesDlg(deviceGuid.ToString());
        }

    }
}
