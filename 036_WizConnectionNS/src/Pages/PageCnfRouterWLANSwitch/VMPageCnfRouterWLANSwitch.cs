using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;
using Welvetro.MInfraIS2.Info;
using Visibility = System.Windows.Visibility;


namespace WizConnectionNS.Pages.PageCnfRouterWLANSwitch
{
    /// <summary>
    /// View model for the page that switches the router's WLAN on or off or opens the router WLAN
    /// settings, with one routed command for each.
    /// </summary>
    public class VMPageCnfRouterWLANSwitch : VMPageBaseEx<VMLPageCnfRouterWLANSwitch, WizConnectionParameter>
    {
        public static readonly RoutedCommand CMDEditRouterWLAN = new RoutedCommand("EditRouterWLAN", typeof(VMPageCnfRouterWLANSwitch));
        public CommandBinding BindingCMDEditRouterWLAN { get; set; }
        public void HandleExecutedCMDEditRouterWLAN(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
                (vml as VMLPageCnfRouterWLANSwitch).OnCMDEditRouterWLAN();
        }
        public static readonly RoutedCommand CMDSwitchRouterWLAN = new RoutedCommand("SwitchRouterWLAN", typeof(VMPageCnfRouterWLANSwitch));
        public CommandBinding BindingCMDSwitchRouterWLAN { get; set; }
        public void HandleExecutedCMDSwitchRouterWLAN(object sender, ExecutedRoutedEventArgs e) 
        {
            if (vml != null)
                (vml as VMLPageCnfRouterWLANSwitch).OnCMDSwitchRouterWLAN();
        }

        #region MViewTypes

        // ----- VM defaults for controll 'TextLinkCMDSwitchRouterWLANMViewType' -----
        public MViewType<string> TextLinkCMDSwitchRouterWLANMViewType { get; set; }

        // ----- VM defaults for controll 'VisibilityLinkCMDOFF' -----
        public MViewType<Visibility> VisibilityLinkCMDOFF { get; set; }

        // ----- VM defaults for controll 'VisibilityLinkCMDON' -----
        public MViewType<Visibility> VisibilityLinkCMDON { get; set; }


        #endregion

        /// <summary>
        /// Link texts for the two switch directions; OnSetActive picks one depending on the
        /// router's current WLAN state.
        /// </summary>
        public string _CMDSwitchRouterWLANOFF = "Funknetzwerk (WLAN) abschalten";
        public string _CMDSwitchRouterWLANON = "Funknetzwerk (WLAN) aktivieren";
        
        /// <summary>
        /// The defaults assume WLAN is on, until OnSetActive reads the real state from the router.
        /// </summary>
        public VMPageCnfRouterWLANSwitch()
	        : base() {
            BindingCMDEditRouterWLAN = new CommandBinding(CMDEditRouterWLAN, HandleExecutedCMDEditRouterWLAN);
            BindingCMDSwitchRouterWLAN = new CommandBinding(CMDSwitchRouterWLAN, HandleExecutedCMDSwitchRouterWLAN);

        #region Static MViewType definition

        // ----- VM defaults for controll 'TextLinkCMDSwitchRouterWLANMViewType' -----
        TextLinkCMDSwitchRouterWLANMViewType = new MViewType<string>(
            value: _CMDSwitchRouterWLANOFF
        );
              
        // ----- VM defaults for controll 'VisibilityLinkCMDOFF' -----
        VisibilityLinkCMDOFF = new MViewType<Visibility>(
            value: Visibility.Collapsed
        );
              
        // ----- VM defaults for controll 'VisibilityLinkCMDON' -----
        VisibilityLinkCMDON = new MViewType<Visibility>(
            value: Visibility.Visible
        );
              
		#endregion

	    }
    }

    public class VMLPageCnfRouterWLANSwitch : VMLPageBaseEx<VMPageCnfRouterWLANSwitch, WizConnectionParameter>
    {
        private CMIOB_TR64Router _router = null;
	    private MCommon.MInfraISClientInfoMain _misMain = null;




	    /// <summary>
	    /// Opens the router WLAN page in edit mode and clears the page stack, so Back does not come
	    /// back to this page.
	    /// </summary>
	    internal void OnCMDEditRouterWLAN()
        {
            param.pageCnfTR64RouterConfigMode = PageCnfTR64RouterConfigMode.Edit;

            _PM.SetActivePage(
                (int)PageIDWizConnection.CnfRouterWLAN,
                addPrevPage2Stack: false, clearPageStack: true);
        }

	    /// <summary>
	    /// Takes the branch from the router's current state, so switching off leads straight to the
	    /// result page while switching on goes through an extra page first. Does nothing when
	    /// OnSetActive did not find the router.
	    /// </summary>
	    internal void OnCMDSwitchRouterWLAN()
	    {
            if (_router == null)
                return;
            if (_router.StatusExtData.WLANEnabled == true)
            {
                //-. No WLAN Profile Creation -.
                param.VMDPageCnfRouterWLAN.noProfileCreation = true;
                
                param.pageCnfTR64RouterConfigMode = PageCnfTR64RouterConfigMode.SwitchOFF;

                _PM.SetActivePage(
                    (int)PageIDWizConnection.CnfRouterWLANResult,
                    addPrevPage2Stack: false, clearPageStack: true);
            }
            else
            {
                //-. No WLAN Profile Creation -.
                param.VMDPageCnfRouterWLAN.noProfileCreation = true;

                param.pageCnfTR64RouterConfigMode = PageCnfTR64RouterConfigMode.SwitchON;

                _PM.SetActivePage(
                    (int)PageIDWizConnection.CnfRouterWLANSwitchON,
                    addPrevPage2Stack: false, clearPageStack: true);
	        }	        
	    }

        #region Overrides
               
        //Called only once initially for the defined page.
        // Treat it like an constructor
        public override void OnInitPage()
        {
            base.OnInitPage();
          
            base.PageCalledOnInitPage(this);

        }

        /// <summary>
        /// Looks the router up again on every activation by the serial number given by the previous
        /// page, so the link always reflects the router's current WLAN state.
        /// </summary>
        public override bool OnSetActive()
        {
            var lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (lorravexAppModelMain != null)
            {
                _misMain = lorravexAppModelMain.GetMInfraISClientInfoMain();
                _router = 
                    _misMain.GetTR64Router4SerialNumber(param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key);
            }

            #region Adapt GUI

            // If the router is not found the bound values stay as they were; if its status data is
            // missing both links are hidden, so a switch without a known state cannot be started.
            if (_router != null)
            {
                var helper = new ImageLoaderExt();

                if (_router.StatusExtData != null)
                {
                    if (_router.StatusExtData.WLANEnabled == true)
                    {
                        vm.VisibilityLinkCMDON.Value = Visibility.Collapsed;
                        vm.VisibilityLinkCMDOFF.Value = Visibility.Visible;
                        vm.TextLinkCMDSwitchRouterWLANMViewType.Value = vm._CMDSwitchRouterWLANOFF;
                    }
                    else
                    {
                        vm.VisibilityLinkCMDON.Value = Visibility.Visible;
                        vm.VisibilityLinkCMDOFF.Value = Visibility.Collapsed;
                        vm.TextLinkCMDSwitchRouterWLANMViewType.Value = vm._CMDSwitchRouterWLANON;
                    }
                }
                else
                {
                    vm.VisibilityLinkCMDON.Value = Visibility.Collapsed; 
                    vm.VisibilityLinkCMDOFF.Value = Visibility.Collapsed; 
                    vm.TextLinkCMDSwitchRouterWLANMViewType.Value = "";
                }
            }
	        #endregion Adapt GUI

            // The wizard buttons are all hidden; the page is left only through its links.
            _PM.SetWizardButtons(
                        VMLPageManagBase.PageManagWizButtonsFlags.None);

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

        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);

        }
        #endregion
    }
}
