using System;
using System.ComponentModel;
using System.Windows;
using DlgManagerNS;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using CommonModel = Welvetro.MInfraIS2.Common; //avoid name convlicts with xxxCommon classes in namespace WizConnectionNS.Shared.MView
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using MCommon;



namespace WizConnectionNS.Pages.PageCnfWLANWPSResult
{
    /// <summary>
    /// View model for the page that confirms a WPS connection; holds the bound defaults that the
    /// logic class overwrites once the page becomes active.
    /// </summary>
    public class VMPageCnfWLANWPSResult : VMPageBaseEx<VMLPageCnfWLANWPSResult, WizConnectionParameter>
    {

        #region MViewTypes
        
        
        // ----- VM defaults for controll 'Description' -----
        public MViewType<string> Description { get; set; }
        // ----- VM defaults for controll 'AutoConnectWhenAvailable' -----
        public MViewType<bool?> AutoConnectWhenAvailable { get; set; }
        // ----- VM defaults for controll 'ProfileName' -----
        public MViewType<string> ProfileName { get; set; }
        #endregion
     
        public VMPageCnfWLANWPSResult()
            : base()
        {

            #region Static MViewType definition
        
          
                  
            // ----- VM defaults for controll 'Description' -----
            Description = new MViewType<string>(
                value: "Ihr eingerichtetes Funknetzwerk hat den Netzwerknamen (SSID): <Bezeichnung Netzwerk>."
            );
                  
            // ----- VM defaults for controll 'AutoConnectWhenAvailable' -----
            AutoConnectWhenAvailable = new MViewType<bool?>(
                value: true
            );
                  
            // ----- VM defaults for controll 'ProfileName' -----
            ProfileName = new MViewType<string>(
                value: ""
            );
                  
        #endregion


        }
    }

    public class VMLPageCnfWLANWPSResult : VMLPageBaseEx<VMPageCnfWLANWPSResult, WizConnectionParameter>
    {
        #region Static data
        
        private static ITAHMAppModelMain _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
        
        #endregion

        #region Local data
        /// <summary>
        /// Stays the empty Guid until ProcessParameters copies the adapter from the WPS page
        /// parameters.
        /// </summary>
        private Guid _AdapterID = new Guid();
        private WLanProfile _profileToSave = null;
        private string _SSID = null;

        private VMLWlanHelper _helper = null;
        #endregion


        #region Constructor

        public VMLPageCnfWLANWPSResult()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Pulls SSID, adapter and the WPS result profile from the previous page's data; the null
        /// test throws before any field is touched, so OnSetActive catches it and refuses
        /// activation.
        /// </summary>
        private void ProcessParameters()
        {
            ParameterTester.TestObjectArgumentsOnNull(
                param.VMDPageCnfWLANWPS,
                param.VMDPageCnfWLANWPS.DeviceParameter,
                param.VMDPageCnfWLANWPS.wpsResultProfile);

            _SSID = param.VMDPageCnfWLANWPS.DeviceParameter.SSID;
            _AdapterID = param.VMDPageCnfWLANWPS.DeviceParameter.AdapterGuid;
            _profileToSave = param.VMDPageCnfWLANWPS.wpsResultProfile;
        }

        /// <summary>
        /// The description and the profile name both default to the SSID, so the saved profile is
        /// named after the network unless the user edits the name.
        /// </summary>
        private void SetDialogValues()
        {
            vm.Description.Value =
                string.Format(
                "Ihr eingerichtetes Funknetzwerk hat den Netzwerknamen (SSID):\n{0}.", _SSID);

            vm.ProfileName.Value = _SSID;
        }
        #region Overrides

        //Called only once initially for the defined page
        // Treat it like an constructor
        public override void OnInitPage()
        {
            base.OnInitPage();
          
            base.PageCalledOnInitPage(this);

        }

        /// <summary>
        /// Only Finish is offered; Cancel is collapsed, so leaving the page goes through saving the
        /// profile.
        /// </summary>
        private void SetupButtons()
        {
            
            _PM.SetWizardButtons(
                    VMLPageManagBase.PageManagWizButtonsFlags.Finish
                );

            _PM.OnRealizeBottomButton(
              NavigBottomBtnID.Cancel,
              new NavigBottomParameter(
                  null,
                  System.Windows.Visibility.Collapsed
                  )
              );

            _PM.OnRealizeBottomButton(
                NavigBottomBtnID.Finish,
                new NavigBottomParameter(
                    "Fertigstellen",
                    System.Windows.Visibility.Visible,
                    true,
                    false
                    )
                );
            

            
        }

        /// <summary>
        /// Order matters: buttons are set first so they are in place even if reading the parameters
        /// throws, and the dialog values need the SSID that ProcessParameters fills.
        /// </summary>
        public override bool OnSetActive()
        {
            try
            {
                SetupButtons();
                ProcessParameters();
                SetDialogValues();
            }
            catch (Exception ex)
            {
                // Any failure, including missing WPS parameters, keeps the page from becoming
                // active instead of showing it with empty values.
                OutputHelper.AssertAndWriteLine("Catched exception in OnSetActive of VMLPageCnfWLANWPSResult: {0}", ex.Message);
                return false;
            }
           
            return base.PageCalledOnSetActive(this);
        }


        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        //When user switch to another page, either by using the tab control or by clicking on a hyperlink
        public override bool OnKillActive()
        {
            return base.PageCalledOnKillActive(this);
        }

        //When the framework leaves the page entirely
        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        // Signals that the property sheet has been destroyed
        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        // Queries for changed controls and returns TRUE if the page has been modified
        public override bool OnQueryIsModified()
        {

            return base.PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Override of CCardDialog::OnQueryCancel().
        /// Queried for changed settings. Is a property page is modified, the user is asked if he wants to quit. 
        /// </summary>
        /// <returns>TRUE if the Cancel should proceed.</returns>
        public override bool OnQueryCancel()
        {
            // Cancel stops here unless the user answers Yes in the confirmation box.
            if (AskUserIfHeReallyWantsToLeave() == false)
            {
                return false;
            }

            return base.PageCalledOnQueryCancel(this);   
        }

        /// <summary>
        /// Override of CCardDialog::OnCancel().
        /// If the Cancel has to be executed, OnCancel() notifies all the pages. 
        /// Possibility for undo cancel.
        /// </summary>
        public override void OnCancel()
        {
            base.PageCalledOnCancel(this); 
        }


        /// <summary>
        /// Override of CCardDialog::OnApply().
        /// </summary>
        /// <returns></returns>
        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }


        /// <summary>
        /// Override of CCardDialog::OnOK().
        /// </summary>
        public override void OnOK()
        {
            base.PageCalledOnOK(this); 
        }


        /// <summary>
        /// Override of CCardDialog::OnNext()
        /// If the user has successfully completed the current page's entry, returns OnNext() 
        /// calls VMLPageBase::PageCalledOnNext() and initializes and displays the logical successor page.
        /// Note: if the page is not properly processed or if the user aborts the action, 
        /// OnNext() will call ChangeWizardButton*() to reset the card title and button text modifications.
        /// </summary>
        /// <returns>TRUE to set the next page TRUE if the current page is to be left</returns>
        public override bool OnNext()
        {

            return base.PageCalledOnNext(this);
        }

        /// <summary>
        /// Override of CCardDialog::OnBack()
        /// If the user wants to trace back, OnBack() calls VMLPageBase::PageCalledOnBack(), 
        /// initializes and displays the logical predecessor page.
        /// Note: if the page is not properly processed or the user aborts the action, OnBack()
        /// will call ChangeWizardButton*() to reset the card title and button text modifications
        /// </summary>
        /// <returns>TRUE to set the previous page as active FALSE if the current page is to stay active</returns>
        public override bool OnBack()
        {

            return base.PageCalledOnBack(this);
        }

        /// <summary>
        /// Saves the WPS profile and hands over to the connect step; returns false and stays on the
        /// page if the WLAN API cannot be opened or saving fails.
        /// </summary>
        public override bool OnFinish()
        {
            bool initOk = initWlanHelper();
            if (initOk == true)
            {
                if (SaveProfile())
                {
                    // During initial setup the connection check dialog needs the device
                    // description, the profile name and the adapter Guid, so they are copied into
                    // the shared parameters before the result is set.
                    if (param._startMode == WizConnectionStartMode.Welcome_InitalConfig)
                    {
                        #region Fill the parameter structure for dial dialog
                        param.pageCheckWLANConnectionSelectedWLANDevInterfaceDescription =
                                param.VMDPageCnfWLANWPS.DeviceParameter.DeviceID;

                        param.pageCheckWLANConnectionProfilename = vm.ProfileName.Value;

                        param.pageCheckWLANConnectionSelectedWLANDevInterfaceGuid =
                                param.VMDPageCnfWLANWPS.DeviceParameter.AdapterGuid;
                        #endregion
                        param.Result = WizConnectionResult.DialWLANCheckAAK;
                    }
                    else
                    {
                        #region Fill the parameter structure for WLAN dial/connect dialog

                        param.Result = WizConnectionResult.WLAN_Dial;
                        // Outside initial setup the result mode tells the dial dialog that the
                        // profile came from the WPS configuration.
                        param._resultMode = WizConnectionStartMode.CnfWlanWPS;
                        #endregion
                    }
                    return base.PageCalledOnFinish(this);
                }                
            }
            return false;
        }
        #endregion

        #region Private methods
        
        private bool AskUserIfHeReallyWantsToLeave()
        {

            var msgResult = DlgManagerNS.MessageBox.Show(
                owner: SafeOwner(),
                title: "Netzmanager",
                message: "Ihre Änderungen gehen verloren, wenn Sie den Dialog verlassen." + Environment.NewLine + Environment.NewLine + "Wollen Sie wirklich abbrechen?",
                msgBoxButton: MessageBoxButton.YesNo,
                msgBoxImage: MessageBoxImage.Question);

            if (msgResult == MessageBoxResult.Yes)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Creates a new helper on every Finish; the out values are ignored because the helper
        /// already shows its own error message and only the success flag is used.
        /// </summary>
        private bool initWlanHelper()
        {
            _helper = new VMLWlanHelper();
            _helper.ParentWindow = SafeOwner();
            WlanApiAvailability availability = WlanApiAvailability.NotAvailable;
            SystemErrorCodes wlanErrorCode = SystemErrorCodes.ERROR_SUCCESS;
            bool noDevices = false;
            return _helper.InitWlanApiWithErrorMsg(out availability, out wlanErrorCode, out noDevices);
        }

        private void deInitWlanHelper()
        {
            if (_helper != null)
            {
                _helper.CloseWlanApi();        
            }
        }

        /// <summary>
        /// The helper is closed in finally on every path, so each save needs a new initWlanHelper
        /// call first.
        /// </summary>
        private bool SaveProfile()
        {
            WlanReasonCode reason;
            try
            {

                // A null checkbox value counts as not checked and gives a manual connection mode.
                _profileToSave.ConnectionMode =
                    (vm.AutoConnectWhenAvailable.Value == true)
                    ? WLanProfileConnectionMode.WLAN_CONNECTION_MODE_AUTO
                    : WLanProfileConnectionMode.WLAN_CONNECTION_MODE_MANUAL;

                _profileToSave.Name = vm.ProfileName.Value;
                
                return _helper.SaveProfileFromStructureWithErrorMessage(
                    _AdapterID, _profileToSave, true, out reason);        
            }
            catch(Exception ex)
            {
                // A failure is only logged; the method then returns false and the page stays open.
                OutputHelper.WriteLine("Catched exception in VMLPageCnfWLANWPSResult: {0}",ex.Message);
            }
            finally
            {
                 deInitWlanHelper();
            }
            
            return false;
        }
        #endregion//Private methodss

    }
}
