/*
 * Runs the wizard page that creates or edits a modem or ISDN dial-up connection profile through a
 * RAS helper. OnInitPage creates the helper, which every later step uses, so it must run before
 * OnSetActive. OnSetActive fills the device list and then either loads the named existing entry or
 * applies new-profile defaults, and remembers the starting auto-connect state. OnFinish calls
 * ApplyChanges, which saves the profile and writes the outcome into the shared wizard parameter.
 * The remaining lifecycle overrides pass straight to the base PageCalled… handlers.
 */
using System;
using System.Windows;
using DlgManagerNS;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.OS;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfDialUp
{
    public class VMLPageCnfDialUp : VMLPageBaseEx<VMPageCnfDialUp, WizConnectionParameter>
    {

        /// <summary>
        /// Created in OnInitPage and given its owner window in OnSetActive; ApplyChanges and device
        /// queries go through it.
        /// </summary>
        private VMLRasHelper _vmlRasHelper;
        /// <summary>
        /// Starts false and is set true when an existing profile is edited; it is passed by ref
        /// into the save, so the helper can change it and the new value carries over into a later
        /// save on this page.
        /// </summary>
        private bool _localRASOverrideCheck_Omit;
        /// <summary>
        /// Auto-connect value read from the existing entry; ApplyChanges compares against it to see
        /// whether the user changed it. It keeps its earlier value (false before first set) when no
        /// entry is loaded.
        /// </summary>
        private bool _AutoConnectStartState;

        public override void OnInitPage()
        {
            base.OnInitPage();

            _localRASOverrideCheck_Omit = false;
            _vmlRasHelper = new VMLRasHelper();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {

            // Resets the provider text before the branches below, which may replace it once the
            // entry's credential style is known.
            vm.ChangeProviderText.Value = vm.strChangeProviderToTHome;

            // Only the CnfDialUp start mode gets a Finish button; every other start mode shows
            // Cancel only.
            if (param._startMode == WizConnectionStartMode.CnfDialUp)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
            else if (param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.CancelOnly);
            else
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.CancelOnly);

            _vmlRasHelper.ParentWindow = this.SafeOwner();

            vm.VMDPageCnfDialUp = this.param.VMDPageCnfDialUp;

            // Editing an existing profile turns on the flag that is later handed to the save.
            if (vm.VMDPageCnfDialUp.UseExistingProfil)
            {
                _localRASOverrideCheck_Omit = true;
            }
            PageStackTitle = GetResourceString(vm.VMDPageCnfDialUp.UseExistingProfil ? "StackTitleEdit" : "StackTitleCreate");
            vm.Title.Value = GetResourceString("Title");

            vm.VMDPageCnfDialUp.DialNumber.Value = "0191011";
            vm.VMDPageCnfDialUp.DialNumber.PropertyChanged +=
                new System.ComponentModel.PropertyChangedEventHandler(vm.DialNumber_PropertyChanged);

            // On Windows XP without administrator rights the auto-connect option is hidden.
            if (OSInfo.IsOSWinXP() && !OSInfo.IsAdmin())
                vm.VMDPageCnfDialUp.AutoConnectVisibility.Value = Visibility.Hidden;

            vm.RasDevList.Clear();

            // Only modem and ISDN devices are listed, with telephony-provider text trimmed from
            // their names.
            VMDRasDev[] rasDevArray =
                _vmlRasHelper.GetRasDevicesWithErrorMsg(
                RasDeviceTypeMask.rdtmModem |
                RasDeviceTypeMask.rdtmIsdn
                , RasDeviceNameFilterOption.rdnfoTrimTelephonyProviderText
                );

            // With no device the page records NoDeviceFound, marks the wizard result as Error and
            // returns false without calling the base handler.
            if (rasDevArray == null || rasDevArray.Length == 0)
            {
                vm.VMDPageCnfDialUp.Error = VMDPageCnfRAS.ErrorCode.NoDeviceFound;
                param.Result = WizConnectionResult.Error;
                return false;
            }
            foreach (VMDRasDev rasDev in rasDevArray)
            {
                vm.RasDevList.Add(rasDev);
            }

            if (vm.VMDPageCnfDialUp.UseExistingProfil)
            {
                string telephoneNumber;
                VMDRasDev rasDev;

                // Reads the stored entry's device, number and credentials; credentials are filled
                // in place through the ref argument. On any other RasError the fields keep their
                // current values.
                Welvetro.MSystemHlp.Ras.RasError rasError =
                    _vmlRasHelper.GetIsdnOrModemRasEntryWithErrorMsg(
                        vm.VMDPageCnfDialUp.Name.Value, out rasDev,
                        out telephoneNumber, ref vm.VMDPageCnfDialUp.InOutCredentials
                    );

                if (rasError == RasError.SUCCESS)
                {
                    bool foundRasDevInArray = false;
                    // The entry's stored device may no longer be installed; if it is not among the
                    // current devices, the first listed device is selected instead.
                    foreach (VMDRasDev rasDevItem in rasDevArray)
                    {
                        if (rasDevItem.Equals(rasDev))
                        {
                            foundRasDevInArray = true;
                            break;
                        }
                    }
                    if (!foundRasDevInArray)
                    {
                        if ((rasDevArray != null) && rasDevArray.Length > 0)
                        {
                            if (null != rasDevArray[0])
                            {
                                rasDev = rasDevArray[0];
                            }
                        }
                    }

                    vm.VMDPageCnfDialUp.RasDevSel.Value = rasDev;
                    vm.VMDPageCnfDialUp.DialNumber.Value = telephoneNumber;
                    vm.VMDPageCnfDialUp.AutoConnect.Value =
                        _vmlRasHelper.CheckRasEntry4AutoConnect(vm.VMDPageCnfDialUp.Name.Value);
                    _AutoConnectStartState = vm.VMDPageCnfDialUp.AutoConnect.Value;

                    // The nullable style flag counts as set only when it has a value and that
                    // value is true; null and false both show the other provider text.
                    if (vm.VMDPageCnfDialUp.InOutCredentials.IsBrirenixStyle.Value.HasValue &&
                        (bool)vm.VMDPageCnfDialUp.InOutCredentials.IsBrirenixStyle.Value)
                    {
                        vm.ChangeProviderText.Value = vm.strChangeProviderToOther;
                    }
                    else
                    {
                        vm.ChangeProviderText.Value = vm.strChangeProviderToTHome;
                    }
                }
            }
            else
            {
                // New profile: select the first device, mark credentials as that style, fill an
                // empty suffix with a default and use the fixed profile name.
                if (null != rasDevArray[0])
                {
                    vm.VMDPageCnfDialUp.RasDevSel.Value = rasDevArray[0];
                }
                vm.VMDPageCnfDialUp.InOutCredentials.IsBrirenixStyle.Value = true;
                if (string.IsNullOrEmpty(vm.VMDPageCnfDialUp.InOutCredentials.Suffix.Value))
                {
                    vm.VMDPageCnfDialUp.InOutCredentials.Suffix.Value = "0001";
                }
                vm.ChangeProviderText.Value = vm.strChangeProviderToOther;
                vm.VMDPageCnfDialUp.Name.Value = VMPageCnfDialUp.strTOnlNameConst;
            }

            // ApplyChanges later passes this same credentials object to the save.
            vm.UsernamePwInputDatabinding = vm.VMDPageCnfDialUp.InOutCredentials;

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

        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            // The profile is saved before the base finish handler runs; a failed save keeps the
            // page open by returning false.
            if (!ApplyChanges())
            {
                return false;
            }

            return PageCalledOnFinish(this);
        }

        public bool ApplyChanges()
        {
            bool returnValue = false;

            // Null means "unchanged"; otherwise it carries the new value. Example: start state
            // false, box now ticked → true is passed; box untouched → null is passed.
            Nullable<bool> AutoConnectChanged = null;

            if (vm.VMDPageCnfDialUp.AutoConnect.Value != _AutoConnectStartState)
            {
                AutoConnectChanged = vm.VMDPageCnfDialUp.AutoConnect.Value;
            }

            WizConnectionResult result;
            VMDPageCnfRAS.ErrorCode pCErrorCode = VMDPageCnfRAS.ErrorCode.undefined;

            result = _vmlRasHelper.SaveProfileWithErrorMsg(
                vm.VMDPageCnfDialUp.Name.Value,
                vm.VMDPageCnfDialUp.RasDevSel.Value,
                vm.VMDPageCnfDialUp.DialNumber.Value,
                AutoConnectChanged,
                vm.UsernamePwInputDatabinding,
                ref _localRASOverrideCheck_Omit,
                out pCErrorCode
            );

            // On success the result is Ok, or ISDNModem_RasDial when ConnectNow is set so the
            // caller dials; on failure the helper's error code is shown and its result is passed
            // on.
            if (result == WizConnectionResult.Ok)
            {
                returnValue = true;
                param.Result = WizConnectionResult.Ok;
                if (vm.VMDPageCnfDialUp.ConnectNow.Value)
                {
                    param.Result = WizConnectionResult.ISDNModem_RasDial;
                }
            }
            else
            {
                vm.VMDPageCnfDialUp.Error = pCErrorCode;
                param.Result = result;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns silently when the device or its name is missing.
        /// </summary>
        internal void ShowDevicePropoerties(VMDRasDev Device)
        {
            if (null == Device)
                return;

            if (null == Device.DeviceName)
                return;

            if (null == Device.DeviceName.Value)
                return;

            string deviceName = Device.DeviceName.Value;

            RasDeviceTypeMask deviceType = default(RasDeviceTypeMask);

            // The device type is resolved from the name; ISDN devices open the telephone options
            // dialog, all others open that device's settings, and a failed lookup shows an error
            // box instead.
            RasError rasError = RasHelper.RasGetDeviceTypeFromName(deviceName, ref deviceType);
            if (rasError != RasError.SUCCESS)
            {
                const string cstrMsg = "Es ist ein Fehler aufgetreten. Der Gerätetyp konnte nicht ermittelt werden.";
                DlgManagerNS.MessageBox.Show(this.SafeOwner(), "Verbindungsassistent"
                    , String.Format(cstrMsg)
                    , MessageBoxButton.OK , MessageBoxImage.Error
                    );
            }
            else
            {
                if (deviceType == RasDeviceTypeMask.rdtmIsdn)
                {
                    SystemControlPanel.OpenTelephoneAndModemOptionsDlg(SystemControlPanel.TelephoneAndModemProperty.TelephoneOptions);
                }
                else
                {
                    SystemControlPanel.OpenDeviceSettingsDlg(deviceName);
                }
            }
        }
    }
}
