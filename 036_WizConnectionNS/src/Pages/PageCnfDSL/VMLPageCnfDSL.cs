using System;
using System.Windows;
using MCommon;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MWindowsFormsHlp;
using Welvetro.MInfraIS2;
using WizConnectionNS.Shared.MView;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.OS;
using System.Windows.Controls;



namespace  WizConnectionNS.Pages.PageCnfDSL
{
    /// <summary>
    /// Im VMLPage* befindet sich die (verkappte) Verwaltungslogik.
    /// </summary>
    public class VMLPageCnfDSL : VMLPageBaseEx<VMPageCnfDSL, WizConnectionParameter>
    {
        /// <summary>
        /// Created in OnInitPage and used in every later callback; those callbacks assume
        /// OnInitPage ran first.
        /// </summary>
        private VMLRasHelper _vmlRasHelper = null;
        /// <summary>
        /// Passed by reference to profile saving, which may change it; it is set to true when an
        /// existing profile is edited.
        /// </summary>
        private bool _localRASOverrideCheck_Omit = false;


        /// <summary>
        /// AutoConnect value read when the page opened; only a differing value is written back on
        /// save.
        /// </summary>
        private bool _AutoConnectStartState = false;


        #region CallBacks

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page erstmalig einmalig aufgerufen wird.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            this._localRASOverrideCheck_Omit = false;
            this._vmlRasHelper = new VMLRasHelper();

            this.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die SetActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnSetActive()
        {
            // The owner is refreshed on every activation because the owning window can differ
            // between activations.
            this._vmlRasHelper.ParentWindow = this.SafeOwner();

            this.vm.VMDPageCnfDSL = this.param.VMDPageCnfDSL;


            // #1.3.24
            // button setting for start from WizardHost or in case of :WelcomePage from ???? (which ?!)
            if (this.param._startMode == WizConnectionStartMode.CnfDSL)
            {
                this._PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
            }
            // #1.3.30.1
            else if (this.param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
            {
                this._PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Flag_Back);	// only option is backward -> other connection provider
            }
            else
            {
                this._PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Flag_Back);
            }

            
            // The stack title distinguishes editing an existing profile from creating a new one.
            this.PageStackTitle = this.GetResourceString(vm.VMDPageCnfDSL.UseExistingProfil ? "StackTitleEdit" : "StackTitleCreate");
            // #1.3.30.1 -> only very small difference
            this.vm.Title.Value = this.GetResourceString("Title");


            // changeProviderText
            this.vm.ChangeProviderText.Value = this.vm.strChangeProviderToTHome;


            // just pay attention of the analytic process
            if ( this.vm.VMDPageCnfDSL.UseExistingProfil)
                this._localRASOverrideCheck_Omit = true;


            // AutoConnectVisibility 
            if ( Welvetro.MSystemHlp.OS.OSInfo.IsOSWinXP() == true && Welvetro.MSystemHlp.OS.OSInfo.IsAdmin() == false)
                this.vm.VMDPageCnfDSL.AutoConnectVisibility.Value = Visibility.Hidden;
                


            // The device list is rebuilt on each activation so repeated visits do not add
            // duplicate entries.
            this.vm.RasDevList.Clear();
            //#1.3.17
            VMDRasDev[] rasDevices = this._vmlRasHelper.GetRasDevicesWithErrorMsg( RasDeviceTypeMask.RASDT_PPPoE, RasDeviceNameFilterOption.ShortenDeviceNames);
            // Without any PPPoE-type RAS device the page records an error result and refuses
            // activation.
            if ( rasDevices == null || rasDevices.Length == 0)
            {
                vm.VMDPageCnfDSL.Error = VMDPageCnfRAS.ErrorCode.NoDeviceFound;
                this.param.Result = WizConnectionResult.Error;
                return false;
            }
            foreach ( VMDRasDev device in rasDevices)
            {
                vm.RasDevList.Add(device);
            }


            if ( vm.VMDPageCnfDSL.UseExistingProfil)
            {
                // get dslprofile params selected
                RasError rasError;
                VMDRasDev rasdev;
                // Loads the named profile's device and fills the credentials in place; on error,
                // device selection and AutoConnect keep their previous values.
                rasError = this._vmlRasHelper.GetPPPoERasEntryWithErrorMsg( vm.VMDPageCnfDSL.Name.Value, out rasdev, ref vm.VMDPageCnfDSL.InOutCredentials);
                if (rasError == RasError.hXXX_NoError)
                {
                    //collect the IDs from rasDevices
                    bool found = false;
                    foreach ( VMDRasDev dev in rasDevices)
                    {
                        if ( dev.Equals(rasdev))
                        {
                            found = true;
                            break;
                        }
                    }
                    // #1.3.17 - in case of profile uses modem device -> not pppoe
                    if ( !found && rasDevices != null && rasDevices.Length > 0 && rasDevices[0] != null)
                    {
                        rasdev = rasDevices[0]; //Fix: #2606308
                    }

                    vm.VMDPageCnfDSL.RasDevSel.Value = rasdev;


                    // The value read here becomes the baseline that ApplyChanges compares against.
                    vm.VMDPageCnfDSL.AutoConnect.Value = this._vmlRasHelper.CheckRasEntry4AutoConnect( vm.VMDPageCnfDSL.Name.Value);
                    this._AutoConnectStartState = vm.VMDPageCnfDSL.AutoConnect.Value;


                    // changeProviderText
                    if (vm.VMDPageCnfDSL.InOutCredentials.IsTelekomStyle.Value.HasValue)
                    {
                        if (vm.VMDPageCnfDSL.InOutCredentials.IsTelekomStyle.Value.Value)
                            this.vm.ChangeProviderText.Value = this.vm.strChangeProviderToOther;
                        else
                            this.vm.ChangeProviderText.Value = this.vm.strChangeProviderToTHome;
                    }
                }
            }
            else
            {
                // set the first item selected
                if (rasDevices[0] != null)
                    vm.VMDPageCnfDSL.RasDevSel.Value = rasDevices[0];   // copy now from ObservableCollection to VMDPageCnfDSL to keep binding context valid
                
                 
                // New profiles default to the Telekom-style credentials, with suffix 0001 when
                // none is entered.
                vm.VMDPageCnfDSL.InOutCredentials.IsTelekomStyle.Value = true;
                if ( string.IsNullOrEmpty(vm.VMDPageCnfDSL.InOutCredentials.Suffix.Value))
                    vm.VMDPageCnfDSL.InOutCredentials.Suffix.Value = "0001";

                // changeProviderText
                this.vm.ChangeProviderText.Value = this.vm.strChangeProviderToOther;

                this.vm.VMDPageCnfDSL.Name.Value = "Deutsche Telekom DSL";
            }


            // set proper ChildVM ctrls again
            this.vm.UsernamePwInputDatabinding = vm.VMDPageCnfDSL.InOutCredentials;





            return this.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page anzeigebereit ist.
        /// </summary>
        public override void OnShowPage()
        {
            this.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die KillActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnKillActive()
        {
            return this.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page versteckt wird.
        /// </summary>
        public override void OnHidePage()
        {
            this.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page optional Resourcen freigeben muß.
        /// </summary>
        public override void OnCleanupPage()
        {
            this.PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Zustand der Page hinterfragt wird.
        /// </summary>
        /// <returns>true, wenn die Page den "Modified-Status" hat.</returns>
        public override bool OnQueryIsModified()
        {
            return this.PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch einer Page hinterfragt wird.
        /// Im Fall von false wird der Abbruchbutton gesperrt.
        /// </summary>
        /// <returns>true, wenn der Abbruch der Page zulässig ist.</returns>
        public override bool OnQueryCancel()
        {
            return this.PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch der Page erfolgt.
        /// </summary>
        public override void OnCancel()
        {
            this.PageCalledOnCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Apply-Vorgang ausgelöst wird.
        /// </summary>
        /// <returns>true, wenn der Apply-Vorgang ausgelöst wird.</returns>
        public override bool OnApply()
        {
            return this.PageCalledOnApply(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn im Dialog der OK-Button gedrückt wurde. Wird nur
        /// gerufen, wenn der zugehörige Dialog die Flag_showOK-Flag gesetzt hat.
        /// </summary>
        public override void OnOK()
        {
            this.PageCalledOnOK(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnNext()
        {
            return this.PageCalledOnNext(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnBack()
        {
            return this.PageCalledOnBack(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnFinish()
        {
            // Finishing is blocked when saving fails; the error is shown on the page.
            if (this.ApplyChanges() == false)   // values are checked in dialog
                return false;

            return this.PageCalledOnFinish(this);
        }
        #endregion

        /// <summary>
        /// Applies configuration changes
        /// </summary>
        /// <returns>true, on success</returns>
        public bool ApplyChanges()
        {
            bool ok = false;

            // check whether AutoConnect setting needs to be changed regarding the entry outside the current session
            System.Nullable<bool> autoConnect_Changed = null;
            if (this.vm.VMDPageCnfDSL.AutoConnect.Value != this._AutoConnectStartState)
            {
                // set only if new state required
                autoConnect_Changed = this.vm.VMDPageCnfDSL.AutoConnect.Value;
            }


                

            // save Profile
            WizConnectionResult wizResult = WizConnectionResult.Error;
            VMDPageCnfRAS.ErrorCode error = VMDPageCnfRAS.ErrorCode.undefined;
            wizResult = this._vmlRasHelper.SaveProfileWithErrorMsg( vm.VMDPageCnfDSL.Name.Value,
                                                                    vm.VMDPageCnfDSL.RasDevSel.Value,
                                                                    autoConnect_Changed,
                                                                    this.vm.UsernamePwInputDatabinding,
                                                                    ref this._localRASOverrideCheck_Omit,
                                                                    out error);
            if (wizResult == WizConnectionResult.Ok)
            {
                ok = true;
                this.param.Result = WizConnectionResult.Ok;
                
                // ConnectNow
                if ( this.vm.VMDPageCnfDSL.ConnectNow.Value == true)
                {
                    this.param.Result = WizConnectionResult.LANDSL_RasDial;
                }
            }
            else
            {
                this.vm.VMDPageCnfDSL.Error = error;
                this.param.Result = wizResult;
            }



            return ok;
        }


        /// <summary>
        /// Displays DeviceSettingsDlg for selected NIC/modem
        /// Fix: #2577808
        /// </summary>
        internal void ShowDevicePropoerties(VMDRasDev Device)
        {
            // Does nothing without a device name.
            if ( Device != null && Device.DeviceName != null && Device.DeviceName.Value != null)
            {
                string devName = Device.DeviceName.Value;
                SystemControlPanel.OpenDeviceSettingsDlg(devName);
            }
        }
    }
}
