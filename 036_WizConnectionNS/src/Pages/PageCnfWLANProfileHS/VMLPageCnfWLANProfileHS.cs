using System;
using System.ComponentModel;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;
using static MCommon.Helper.WlanHelper;

namespace WizConnectionNS.Pages.PageCnfWLANProfileHS
{
    /// <summary>
    /// Page logic of the WLAN profile page for a network chosen from the list: the profile is
    /// created (or an existing one changed) with the entered key on the chosen adapter; with
    /// "connect now" the caller is asked to dial it.
    /// </summary>
    public class VMLPageCnfWLANProfileHS : VMLPageBaseEx<VMPageCnfWLANProfileHS, WizConnectionParameter>
    {
        private VMLWlanHelper _vmlWlanHelper;
        /// <summary>The profile name on activation, so a renamed profile replaces the old one.</summary>
        private string _actOnActivateProfName;

        public override void OnInitPage()
        {
            base.OnInitPage();
            _vmlWlanHelper = new VMLWlanHelper();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // The first-start wizard goes on to the connection check (page manager), the others
            // end here.
            if (param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
            else
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);

            VMDPageCnfWLANProfileHS data = param.VMDPageCnfWLANProfileHS;
            vm.VMDPageCnfWLANProfileHS = data;
            vm.PasswordBoxDB = data.InOutSecret;
            vm.PasswordBoxDB.Passwd.PropertyChanged += Passwd_PropertyChanged;
            vm.Error.Value = CnfWLANProfileHSNotifications.NoError;
            _vmlWlanHelper.ParentWindow = SafeOwner();

            PageStackTitle = GetResourceString(data.CreateNewProfile ? "StackTitleCreate" : "StackTitleEdit");
            vm.Title.Value = string.Format(GetResourceString("Title") ?? "{0}", data.Ssid.Value);
            vm.EncTypeText.Value = ConverterWLanBssidEncType2Text.ConvertEncType2Text(data.EncType);

            if (!_vmlWlanHelper.IsWLANInterfaceAvailable())
            {
                _vmlWlanHelper.ShowWLANInterfaceNotFoundErrorMsg(SafeOwner());
                data.Error = CnfWLANErrorHelper.CnfWLANErrorCode.NoDeviceFound;
                param.Result = WizConnectionResult.Error;
                return false;
            }

            WlanApiAvailability availability;
            SystemErrorCodes errorCode;
            bool startErrorAssistance;
            if (!_vmlWlanHelper.InitWlanApiWithErrorMsg(out availability, out errorCode, out startErrorAssistance))
            {
                data.Error = data.Match4(availability, CnfWLANErrorHelper.CnfWLANErrorCode.WLAN_NotAvailable);
                param.Result = startErrorAssistance ? WizConnectionResult.StartErrorAssistanceOnWLANError : WizConnectionResult.Error;
                return false;
            }

            if (string.IsNullOrEmpty(data.ProfileName.Value))
            {
                data.ProfileName.Value = data.Ssid.Value;
            }
            _actOnActivateProfName = data.ProfileName.Value;

            // An existing profile keeps its key unless the user types a new one.
            bool existingProfile = false;
            vm.PasswordBoxDB.PasswordExists.Value = false;
            vm.PasswordBoxDB.ExistingPasswdWasChanged.Value = false;
            if (!data.CreateNewProfile && !string.IsNullOrEmpty(data.DeviceGuidString))
            {
                WLanProfile profile;
                if (_vmlWlanHelper.WlanGetProfileWithErrorMsg(new Guid(data.DeviceGuidString), data.ProfileName.Value, out profile) == SystemErrorCodes.ERROR_SUCCESS)
                {
                    existingProfile = true;
                    data.AutoConnect.Value = profile.ConnectionMode == WLanProfileConnectionMode.AutoConnectProfile;
                    vm.PasswordBoxDB.PasswordExists.Value = !string.IsNullOrEmpty(profile.KeyMaterial);
                }
            }
            if (!existingProfile)
            {
                data.CreateNewProfile = true;
            }

            vm.WLanDevList.Clear();
            VMDWlanInterface[] interfaces = _vmlWlanHelper.GetWlanInterfacesWithErrorMsg(data.DeviceGuidString, existingProfile);
            if (interfaces == null)
            {
                data.Error = CnfWLANErrorHelper.CnfWLANErrorCode.NoDeviceFound;
                param.Result = WizConnectionResult.Error;
                return false;
            }
            foreach (VMDWlanInterface dev in interfaces)
            {
                if (dev != null) vm.WLanDevList.Add(dev);
            }
            data.WLanDevSel.Value = interfaces[0];
            data.DeviceGuidString = interfaces[0].InterfaceGuid.Value.ToString();

            return base.PageCalledOnSetActive(this);
        }

        private void Passwd_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vm.Error.Value = CnfWLANProfileHSNotifications.NoError;
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            vm.PasswordBoxDB.Passwd.PropertyChanged -= Passwd_PropertyChanged;
            _vmlWlanHelper.CloseWlanApi();
            return base.PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            if (!ApplyChanges())
            {
                return false;
            }
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            if (!ApplyChanges())
            {
                return false;
            }
            return base.PageCalledOnFinish(this);
        }

        /// <summary>
        /// Checks the key for the network's encryption and saves the profile; false (with the
        /// note or message shown) when the key is missing or wrong or saving failed.
        /// </summary>
        internal bool ApplyChanges()
        {
            VMDPageCnfWLANProfileHS data = vm.VMDPageCnfWLANProfileHS;
            vm.Error.Value = CnfWLANProfileHSNotifications.NoError;

            // A stored key is kept when the user did not type a new one.
            bool keepStoredKey = vm.PasswordBoxDB.PasswordExists.Value == true && !vm.PasswordBoxDB.ExistingPasswdWasChanged.Value;
            string key = keepStoredKey ? string.Empty : (vm.PasswordBoxDB.Passwd.Value ?? string.Empty).Trim();

            if (data.EncType != WLanBssidFlatEncType.None && !keepStoredKey)
            {
                if (key.Length == 0)
                {
                    vm.Error.Value = CnfWLANProfileHSNotifications.NoKey;
                    vm.Error.ForcePropertyUpdate();
                    return false;
                }
                NewErrorDescription keyError;
                if (!_vmlWlanHelper.ValidateKeyWithErrorMessage(key, data.EncType, (int)PageIDWizConnection.PageCnfWLANProfileHS,
                    CnfWLANProfileHSNotifications.NoError, out keyError))
                {
                    vm.Error.Value = keyError;
                    vm.Error.ForcePropertyUpdate();
                    return false;
                }
            }

            string profileName = string.IsNullOrEmpty(data.ProfileName.Value) ? data.Ssid.Value : data.ProfileName.Value;
            SystemErrorCodes errorCode;
            WlanReasonCode reasonCode;
            bool saved = _vmlWlanHelper.SaveProfileWithErrorMsg(
                data.CreateNewProfile,
                data.WLanDevSel.Value.InterfaceGuid.Value,
                string.IsNullOrEmpty(_actOnActivateProfName) ? profileName : _actOnActivateProfName,
                profileName,
                data.Ssid.Value,
                key,
                data.EncType,
                data.AutoConnect.Value,
                data.NonBroadcast.Value,
                out errorCode,
                out reasonCode);
            if (saved)
            {
                data.ProfileName.Value = profileName;
                data.DeviceGuidString = data.WLanDevSel.Value.InterfaceGuid.Value.ToString();
                data.CreateNewProfile = false;
                if (data.ConnectNow.Value)
                {
                    param.Result = WizConnectionResult.WLAN_Dial;
                    param._resultMode = WizConnectionStartMode.CnfWlanProfHS;
                }
            }
            return saved;
        }

        internal void ShowDevicePropoerties(VMDWlanInterface device)
        {
            if (device == null)
                return;
            SystemControlPanel.OpenDevicePropertiesDlg(device.InterfaceGuid.Value.ToString());
        }
    }
}
