using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using System;
using System.Windows;

namespace DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN
{
    /// <summary>
    /// Business logic of the PageDlgMessageRouterCnfWLAN class.
    /// </summary>
    public class VMLPageDlgMessageRouterCnfWLAN : VMLPageBase
    {
        #region Public Properties

        public DlgMessageRouterCnfWLANParameter param
        {
            get
            {
                return GetParam<DlgMessageRouterCnfWLANParameter>();
            }
        }

        public VMPageDlgMessageRouterCnfWLAN vm
        {
            get
            {
                return GetVM<VMPageDlgMessageRouterCnfWLAN>();
            }
        }

        #endregion Public Properties
        #region VMLPageBase overrides
        /// <summary>
        /// Called, when the page is initially created.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            //Call the base function in the end.
            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Called, when the page is active.
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            //Referesh here the texts, because we cannot confirm, that every time a resource dict change
            //occure the function OnSetActive is called of this class.

            vm.ErrorMessage.Value = param.ErrorMessage;
            vm.Icon.Value = param.MsgBoxImage;

            // The export link is only ever made visible here and never hidden again; with no
            // profile it keeps whatever visibility the view model started with.
            if (param.ProfileToWrite != null)
            {
                vm.CMDLinkExportVisibility.Value = Visibility.Visible;
            }

            return PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Called, when the page is shown.
        /// </summary>
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }


        /// <summary>
        /// Called, when the page gets inactive. This means, the current page isn't shown anymore.
        /// </summary>
        /// <returns>Return false, when the page shouldn't be terminated. Otherwise return true.</returns>
        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Called, when the page is hidden.
        /// </summary>
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Called, when the page will be destroyed.
        /// </summary>
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Called, when the content of the page is modified but not applyed.
        /// </summary>
        /// <returns>Return true, if the page content is modified but not applyed. Otherwise return false.</returns>
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Called, if the cancel button is pressed. This means and discards the current content of the page.
        /// </summary>
        /// <returns>Return true, if the page can still discard ists content. Otherwise you have to return false. This can 
        /// be by example because you don't know if the propertie changes are valid.</returns>
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Call, when the cancel button is pressed and the page content can still get discard its content.
        /// </summary>
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        /// <summary>
        /// Called, when the apply button is pressed or your application calles the apply function. You have to keep the current content of your page.
        /// </summary>
        /// <returns>Return true, if the page can still get apply its content. Otherwise you have to return false. This can 
        /// be by example because you don't know if the propertie changes are valid.</returns>
        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        /// <summary>
        /// Called, when the page must destroyed is content when the OK button is pressed.
        /// </summary>
        public override void OnOK()
        {
            PageCalledOnOK(this);
        }
        #region Wiz Add ons

        /// <summary>
        /// Called, when the next button is pressed.
        /// </summary>
        /// <returns>Return false, if the page shouldn't be terminated. Otherwise return true.</returns>
        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        /// <summary>
        /// Called, when the previous button is pressed.
        /// </summary>
        /// <returns>Return false, if the page shouldn't be terminated. Otherwise return true.</returns>
        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        /// <summary>
        /// Called, when the finish button is pressed. This means either the content of the page will be discarded.
        /// Or it still can be applyed.
        /// </summary>
        /// <returns></returns>
        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
        #endregion
        #endregion VMLPageBase overrides
        #region Commands
        /// <summary>
        /// The user pressed the export button to export the wlan settings to a file.
        /// </summary>
        internal void OnCMDCnfWLANExport()
        {
            // Without a profile there is nothing to write, so the command does nothing.
            if (param == null || param.ProfileToWrite == null)
                return;

            string strFilename = String.Empty;
            // The save dialog opens in the user's Documents folder.
            string strInitDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string strTitle = "Verbindungsassistent WLAN-Daten exportieren";
            string strFilter = "Alrevel Router Wlan Profile (*.bin)|*.bin|Alles (*.*)|*.*";

            // A cancelled dialog or an empty file name ends the export silently, without an error
            // message.
            if (MWindowsFormsHlp.SaveFileDialog.Show(strTitle, strInitDir, ref strFilename, strFilter) == false || string.IsNullOrEmpty(strFilename))
                return;

            // Writes the profile to the chosen file and returns a system error code; only
            // ERROR_SUCCESS counts as success.
            Welvetro.MSystemHlp.OS.SystemErrorCodes code = Welvetro.MSystemHlp.WLAN.WlanApiHelper.WlanSetObleNorProfile(strFilename, param.ProfileToWrite);

            if(code != Welvetro.MSystemHlp.OS.SystemErrorCodes.ERROR_SUCCESS)
            {
                // The message shows the error code itself (its enum name) so the failure can be
                // traced.
                string strMsg = string.Format("Das WLAN-Datenprofil konnte nicht erzeugt werden.\n\n(Fehlercode {0})", code);
                MessageBox.Show(SafeOwner(), "Verbindungsassistent", strMsg
                    , MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion



    }
}
