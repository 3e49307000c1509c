using System.Windows;

using MVShared.MView.Helper;
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared;
using MVShared.MView.BaseClasses;



namespace WizConnectionNS.Pages.PageCnfEMail
{
    /// <summary>
    /// Logic behind the Page PageCnfEmail
    /// </summary>
    public class VMLPageCnfEMail : VMLPageBaseEx<VMPageCnfEMail, WizConnectionParameter>
    {
        /*
         * (callback) called one time when the dialogue with its wizard environment is initialized the first time
         */
        public override void OnInitPage()
        {
            base.OnInitPage();

            //------
            // called on init page to make pages outside a wizard pageable.
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // password element binding for input passwords
            vm.PasswordBoxDB = vm.InOutSecret;

            // Both branches set the same flags; Finish starts disabled in every start mode.
            if (param._startMode == WizConnectionStartMode.CnfWlanProfHS)
            {
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.eDisabledFinish);

            }
            else
            {
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.eDisabledFinish);

            }

            // loading the email account data...
            IConfiguration localICon = null;
            ITAHMAppModelMain itamm = Application.Current as ITAHMAppModelMain;

            if (itamm != null)
            {
                localICon = itamm.GetIConfiguration();
                if (localICon != null)
                {
                    vm.EMailUser.Value = localICon.EMailUser;
                    // The stored password is handed to the view model; ApplyChanges writes it back
                    // only if the box was edited.
                    vm.Secret = localICon.EMailKennwort;
                }
            }


            // perform other changes...
            return PageCalledOnSetActive(this);
        }


        /*
         * (callback) being called when page is deactivated (usually by clicking back or next, since any other interaction is forbidden)
         * Use it to verify entered data and to prevent wizard advancement (or retreat from wizard/close of dialogue) in case data is not sufficient.
         */
        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override bool OnNext()
        {
            // Next and Finish both persist first and block navigation when the address is rejected
            // or missing.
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

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        // die im folgendne Methodenaufrufe (aus dem VML) sind selbsterklärend:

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

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        /// <summary>
        /// Saves the email address.
        /// </summary>
        internal bool ApplyChanges()
        {
            bool rval = false;
            // read-only ViewModel data:
            if ((vm != null) && (vm.EMailUser.Value != null))
            {
                if (!MVShared.Model.Helper.HelperValidateEMail.ValidateEmail(vm.EMailUser.Value))
                {
                    DlgManagerNS.MessageBox.Show(this.SafeOwner(), "Netzmanager", "Bitte geben Sie eine gültige E-Mail-Adresse ein.", MessageBoxButton.OK, MessageBoxImage.Error);
                    return rval;
                }
            }
            else
            {
                return rval;
            }

            // nun hole dir objekt IConfiguration  und reiche die Daten durch dort hindurch
            IConfiguration localICon = null;
            ITAHMAppModelMain itamm = Application.Current as ITAHMAppModelMain;

            // Without an app model or configuration nothing is saved, yet true is still returned
            // and navigation continues.
            if (itamm != null)
            {
                localICon = itamm.GetIConfiguration();
                if (localICon != null)
                {
                    localICon.EMailUser = vm.EMailUser.Value;
                    // An unedited password box keeps the stored password, so the box never has to
                    // show it.
                    if (vm.PasswordBoxDB.ExistingPasswdWasChanged.Value)
                        localICon.EMailKennwort = vm.PasswordBoxDB.Passwd.Value;
                }
            }

            rval = true;
            return rval;
        }

        /// <summary>
        /// opens the web page for setting up a new email address
        /// </summary>
        internal void OnCMDConnectedNewEMailAddr()
        {
            ITAHMAppModelMain itamm = Application.Current as ITAHMAppModelMain;
            // Does nothing when the application does not provide the app model.
            if (itamm != null)
            {
                itamm.BrowserStarter("http://www.provider.example/service/redir/netzmanager_email_einrichten.htm", base.SafeOwner());
            }
        }
    }
}
