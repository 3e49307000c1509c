using System;
using System.IO;
using System.Windows;
using MVShared.Model;
using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageHelpErrorDiag
{
    /// <summary>
    /// Page logic of help and error diagnosis: the remote support program (EasySupport, installed
    /// beside the program) is started for a remote-control session; without it the page with
    /// the installation hint opens. Its activation opens the page that explains the session.
    /// </summary>
    internal class VMLPageHelpErrorDiag : VMLPageBase
    {
        internal const string EasySupportProgram = "EasySupport.exe";

        public VMLPageHelpErrorDiag()
        {
        }

        public VMPageHelpErrorDiag vm
        {
            get { return GetVM<VMPageHelpErrorDiag>(); }
        }

        private static string EasySupportPath
        {
            get { return Path.Combine(BELVOLIA.Shared.Settings.Environment.ExePath, EasySupportProgram); }
        }

        private static bool IsEasySupportInstalled
        {
            get { return File.Exists(EasySupportPath); }
        }

        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            vm.EasySupportVisibility.Value = IsEasySupportInstalled ? Visibility.Visible : Visibility.Collapsed;
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage() { PageCalledOnShowPage(this); }
        public override bool OnKillActive() { return PageCalledOnKillActive(this); }
        public override void OnHidePage() { PageCalledOnHidePage(this); }
        public override void OnCleanupPage() { PageCalledOnCleanupPage(this); }
        public override bool OnQueryIsModified() { return PageCalledOnQueryIsModified(this); }
        public override bool OnQueryCancel() { return PageCalledOnQueryCancel(this); }
        public override void OnCancel() { PageCalledOnCancel(this); }

        /// <summary>Opens the page that explains the remote support session.</summary>
        internal void CCTActivateEasySupport_Executed()
        {
            OpenHelpPage("EasySupportInitMsg.inpix");
        }

        /// <summary>Starts the remote support program; true when it was started.</summary>
        internal bool OnCMDStartRemoteControl()
        {
            if (!IsEasySupportInstalled)
            {
                OpenHelpPage("EasySupportNotInstalledMsg.inpix");
                return false;
            }
            try
            {
                System.Diagnostics.Process.Start(EasySupportPath);
                return true;
            }
            catch (Exception e)
            {
                Welvetro.MSystemHlp.OutputHelper.WriteLine("VMLPageHelpErrorDiag: {0}", e.Message);
                return false;
            }
        }

        private void OpenHelpPage(string page)
        {
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            if (app == null) return;
            BrowserStartCodes code = app.BrowserStarterWithDialing(@"netz_html/" + Langu.GetLangCode() + @"/LORRAVEX/" + page, SafeOwner());
        }
    }
}
