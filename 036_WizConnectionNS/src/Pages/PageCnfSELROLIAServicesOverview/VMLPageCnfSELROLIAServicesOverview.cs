/*
 * Drives the last page of the services wizard, which shows the MedienCenter and MeineDienste
 * logins with their verification status and lets them be removed. On activation it fetches the
 * application configuration, drops cached login names and copies names and statuses into the view
 * model. Names are cached until the next activation, while statuses are read from the
 * configuration on every access. The two delete methods clear name, password and status; they need
 * a configuration loaded by OnSetActive. Only Finish is offered, and going back is refused.
 */
using System;
using System.Windows;


using MVShared;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;            // VMLPageBase
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using MVShared.Model;
using LORRAVEX.Model;
using Welvetro.MSystemHlp.OS;

namespace WizConnectionNS.Pages.PageCnfSELROLIAServicesOverview
{   
    public class VMLPageCnfSELROLIAServicesOverview : VMLPageBaseEx<VMPageCnfSELROLIAServicesOverview, WizConnectionParameter>
    {
        #region login handling

        IConfiguration _config;

        string _MedienCenterLogin;
        /// <summary>
        /// Read once from the configuration and cached until OnSetActive resets the field; it
        /// yields an empty string without a configuration. The setter writes to the configuration
        /// and to the view model's name, not to the cache.
        /// </summary>
        string MedienCenterLogin 
        { 
            get
            {
                if (_MedienCenterLogin == null)
                {
                    _MedienCenterLogin = (_config != null) ? _config.MedienCenterUser : "";
                }
                return _MedienCenterLogin;
            }
            set 
            { 
                if (_config != null)
                {
                    _config.MedienCenterUser = value;
                    vm.MedienCenterLoginName = value;
                }
            }
        }
        SELROLIAServicesLoginVerificationStatus _MedienCenterLoginValidity = SELROLIAServicesLoginVerificationStatus.verification_not_yet_initiated;
        /// <summary>
        /// Not cached: every read refreshes the field from the configuration and falls back to not
        /// yet initiated when none is loaded.
        /// </summary>
        SELROLIAServicesLoginVerificationStatus MedienCenterLoginValidity
        {
            get
            {
                _MedienCenterLoginValidity = (_config != null) ? _config.MedienCenterLoginStatus
                                                              : SELROLIAServicesLoginVerificationStatus.verification_not_yet_initiated;
                return _MedienCenterLoginValidity;
            }
            set
            {
                if (_config != null)
                {
                    _config.MedienCenterLoginStatus = value;
                    vm.MedienCenterLoginStatus.Value = value;
                }
            }
        }
        string _MeineDiensteLogin;
        string MeineDiensteLogin
        {
            get
            {
                if (_MeineDiensteLogin == null)
                {
                    _MeineDiensteLogin = (_config != null) ? _config.MeineDiensteUser : "";          
                }
                return _MeineDiensteLogin;
            }
            set 
            {
                if (_config != null)
                {
                    _config.MeineDiensteUser = value;
                    vm.MeineDiensteLoginName = value;
                }
            }
        }
        SELROLIAServicesLoginVerificationStatus _MeineDiensteLoginValidity;
        /// <summary>
        /// Unlike the MedienCenter status, this falls back to login_not_yet_set when no
        /// configuration is loaded.
        /// </summary>
        SELROLIAServicesLoginVerificationStatus MeineDiensteLoginValidity
        {
            get
            {
                _MeineDiensteLoginValidity = (_config != null) ? _config.MeineDiensteLoginStatus
                                                              : SELROLIAServicesLoginVerificationStatus.login_not_yet_set;
                return _MeineDiensteLoginValidity;
            }
            set
            {

                if (_config != null)
                {
                    _config.MeineDiensteLoginStatus = value;
                    vm.MeineDiensteLoginStatus.Value = value;
                }
            }
        }

        /// <summary>
        /// The password is cleared directly on _config, so this needs a loaded configuration. Name
        /// and status go through their properties and therefore also update the view model.
        /// </summary>
        internal void deleteMedienCenterLogin()
        {
            MedienCenterLogin = "";
            _config.MedienCenterPassword = "";      
            MedienCenterLoginValidity = SELROLIAServicesLoginVerificationStatus.login_not_yet_set;
        }
        
        internal void deleteMeineDiensteLogin()
        {
            MeineDiensteLogin = "";
            _config.MeineDienstePassword = "";
            MeineDiensteLoginValidity = SELROLIAServicesLoginVerificationStatus.login_not_yet_set;
        }

        #endregion

        #region Page utilities

        #region constructor

        public VMLPageCnfSELROLIAServicesOverview( )
           : base( )
        {
        }
        #endregion

        public override void OnInitPage()  // 0. VM.Init
        {          
            base.OnInitPage();
            PageCalledOnInitPage(this);
            // The drive mapping row is shown only where WebDAV share mapping is supported.
            vm.VisibleOnVistaWin7Visibility.Value = MapDrive.IsWebDAVShareMappingSupported() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        #endregion

        public override bool OnSetActive()                    // 1. VM.OnSetActive               
        {
            // A NullReferenceException, for example when the application doesn't implement
            // ITAHMAppModelMain, is swallowed and activation fails.
            try
            {
                ITAHMAppModelMain _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
                _config = _lorravexAppModelMain.GetIConfiguration();

                // Resetting the caches makes the reads below fetch current names from the newly
                // loaded configuration.
                _MeineDiensteLogin = _MedienCenterLogin = null;

                vm.MedienCenterLoginStatus.Value = MedienCenterLoginValidity;
                vm.MedienCenterLoginName = MedienCenterLogin;

                vm.MeineDiensteLoginStatus.Value = MeineDiensteLoginValidity;
                vm.MeineDiensteLoginName = MeineDiensteLogin;
      
                // Only Finish is enabled; Cancel is hidden and the Next button is shown with the
                // finish label.
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
                _PM.OnRealizeBottomButton(NavigBottomBtnID.Cancel, new NavigBottomParameter(null, Visibility.Collapsed, false, false, false));
                _PM.OnRealizeBottomButton(NavigBottomBtnID.Next, new NavigBottomParameter("Fertigstellen", Visibility.Visible, true, false, false));

                return PageCalledOnSetActive(this);
            }
            catch (NullReferenceException)
            {
            }

            return false;
        }

        public override void OnShowPage() // 2. VM.OnShowPage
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
            // Always refuses going back, without calling the base handling.
            return false;
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

    }
}
