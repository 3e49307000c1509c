/*
 * Builds the main view logic of the dialog manager from the start mode in the factory's parameter,
 * and forwards bottom-bar button presses to the page manager it chose. Init must run first. It
 * calls the base Init and picks a page manager for the start mode. For every mode except DlgMiniNM
 * and DlgNotificationSystem it also picks a navigation-bottom manager. It then attaches both
 * managers to this object and the factory, registers them and creates them. WizBtnCMD later uses
 * the page manager stored by Init. The window-flag handlers write straight into the main view
 * model when it is a VMDlgManagerMain.
 */
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Main;
using System.Windows;
using MVShared.Model;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.View.Helper;
using MVShared.MView.Helper;
using DlgManagerNS.Pages.PageDlgPassword;
using DlgManagerNS.Pages.PageDlgTemplate;
using DlgManagerNS.Pages.PageDlgHotSpotSettings;
using DlgManagerNS.Pages.PageDlgNotificationSystem;
using DlgManagerNS.Pages.PageDlgRouterWiringImages;
using DlgManagerNS.Pages.PageDlgRouterWiringSelector;
using DlgManagerNS.Pages.PageDlgConnectionStatistics;
using DlgManagerNS.Pages.PageDlgErrorMessage;
using DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN;
using DlgManagerNS.Pages.PageDlgMiniNM;
using DlgManagerNS.Pages.PageDlgCreateOwnShare;
using DlgManagerNS.Pages.PageDlgDialConnection;
using DlgManagerNS.Pages.PageDlgEditNetworkDevice;
using DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems;
using DlgManagerNS.Pages.PageDlgSolveWlanProblems;
namespace DlgManagerNS.Main
{
    /// <summary>
    /// Logic of WizardMain
    /// </summary>
    internal class VMLDlgManagerMain : VMLMainBase
    {
        /// <summary>
        /// Page manager picked by Init for the start mode; it stays null when no branch matches,
        /// which makes Init fail.
        /// </summary>
        private VMLPageManagBase _currentVMLPageManag;
        /// <summary>
        /// Navigation-bottom manager; it is left null for DlgMiniNM and DlgNotificationSystem,
        /// which run without one.
        /// </summary>
        private VMLPageManagBase _currentVMLNavigbottomManag;

        public VMLDlgManagerMain()
            : base()
        {

        }

        public override void SelectPageCMD(int? sourceID, int? targetID, bool? killstack)
        {
            // sourceID optional; target is the only field to check
            if (targetID == null)
            {
                // error
                return;
            }
            return;
        }

        /// <summary>
        /// Maps a bottom-bar button to a request on the page manager: OK_Bottom asks for next,
        /// Cancel for cancel, Apply for apply-OK and Finish for finish. A null id does nothing.
        /// Each id matches just one branch, so the early returns only skip comparisons that would
        /// not match anyway. This relies on Init having set _currentVMLPageManag.
        /// </summary>
        public override void WizBtnCMD(NavigBottomBtnID? btnID)
        {
            if (btnID == null)
            {
                // error
                return;
            }
            if (btnID == NavigBottomBtnID.OK_Bottom && btnID != null)
            {
                _currentVMLPageManag.ImformCmdReqNext();
                return;
            }
            if (btnID == NavigBottomBtnID.Cancel && btnID != null)
            {
                if (_currentVMLPageManag.ImformCmdReqCancel())
                {
                    return;
                }
            }
            if (btnID == NavigBottomBtnID.Apply && btnID != null)
            {
                if (_currentVMLPageManag.ImformCmdReqApplyOK() == true)
                {
                    return;
                }
            }
            if (btnID == NavigBottomBtnID.Finish && btnID != null)
            {
                _currentVMLPageManag.ImformCmdReqFinish();
            }
        }

        /// <Remarks>to be overridden by derived</Remarks>
        public override void OverlayHelpCMD(VMOverlayHelpCMDParameter cmdPara)
        {
            // Help is shown only when the running application implements ITAHMAppModelMain;
            // otherwise the method returns before the base handler runs.
            var appMVShared = Application.Current as ITAHMAppModelMain;
            if (appMVShared == null)
            {
                return;
            }
            var helper = new HelperOverlayHelp(this, appMVShared);
            // Looks the help up by PageIDDlgManager, using the language resources of the shared
            // view-model factory, before the base handler is called.
            helper.ShowLocalizedOverlayHelp<PageIDDlgManager>(cmdPara, DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager);

            base.OverlayHelpCMD(cmdPara);
        }
        
        /// <summary>
        /// Returns false at the first step that fails: base init, a parameter that is not a
        /// DlgManagerParameter, an unmatched start mode, navigation-bottom creation, then
        /// page-manager creation.
        /// </summary>
        public override bool Init()
        {
            bool bret = false;

            // call base class init
            bret = base.Init();
            if (bret == false)
            {
                return bret;
            }

            // The start mode is read from this parameter. DlgHotSpotSettingsParameter, for
            // example, sets it to DlgHotSpotSettings in its constructor, which selects the branch
            // creating VMLPageDlgHotSpotSettingsManag.
            DlgManagerParameter param = _ivmFactory.GetParameter() as DlgManagerParameter;
            if (param == null)
            {
                return false;
            }

            if (param._startMode == DlgManagerStartMode.DlgPassword)
            {
                _currentVMLPageManag = new VMLPageDlgPasswordManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgErrorMessage)
            {
                _currentVMLPageManag = new VMLPageDlgErrorMessageManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgTemplate)
            {
                _currentVMLPageManag = new VMLPageDlgTemplateManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgSolveWlanProblems)
            {
                _currentVMLPageManag = new VMLPageSolveWlanProblemsManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgSolveOwnSharesProblems)
            {
                _currentVMLPageManag = new VMLPageSolveOwnSharesProblemsManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgCreateOwnShare || param._startMode == DlgManagerStartMode.DlgCreatePathShare || param._startMode == DlgManagerStartMode.DlgCreateDeviceShare)
            {
                // Own, path and device share creation all use the same page manager class.
                _currentVMLPageManag = new VMLPageCreateOwnShareManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgEditNetworkDevice)
            {
                _currentVMLPageManag = new VMLPageDlgEditNetworkDeviceManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgDialConnection)
            {
                _currentVMLPageManag = new VMLPageDlgDialConnectionManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgHotSpotSettings)
            {
                _currentVMLPageManag = new VMLPageDlgHotSpotSettingsManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgMessageRouterCnfWLAN)
            {
                _currentVMLPageManag = new VMLPageDlgMessageRouterCnfWLANManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgMiniNM)
            {
                // No navigation-bottom manager is created for this mode, nor for
                // DlgNotificationSystem below.
                _currentVMLPageManag = new VMLPageDlgMiniNMManag();
            }
            else if (param._startMode == DlgManagerStartMode.DlgNotificationSystem)
            {
                _currentVMLPageManag = new VMLPageDlgNotificationSystemManag();
            }
            else if (param._startMode == DlgManagerStartMode.DlgConnectionStatistics)
            {
                _currentVMLPageManag = new VMLPageDlgConnectionStatisticsManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgRouterWiringSelector)
            {
                _currentVMLPageManag = new VMLPageDlgRouterWiringSelectorManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }
            else if (param._startMode == DlgManagerStartMode.DlgRouterWiringImages)
            {
                _currentVMLPageManag = new VMLPageDlgRouterWiringImagesManag();
                _currentVMLNavigbottomManag = new VMLNavigBottomManagDlgManager();
            }

            // A start mode without a dialog (New) has no page manager: initialisation fails.
            if (_currentVMLPageManag == null)
            {
                return false;
            }
            // Each manager gets this object and the factory before it is registered and created.
            _currentVMLPageManag.SetVMLMainBase(this);
            _currentVMLPageManag.SetVMFactory(_ivmFactory);
            base.AddPageManager(_currentVMLPageManag);

            // Without a navigation-bottom manager, bret still holds true from base.Init, so the
            // check below passes. For DlgMiniNM, for example, Init then returns just the page
            // manager's Create result.
            if (_currentVMLNavigbottomManag != null)
            {
                _currentVMLNavigbottomManag.SetVMLMainBase(this);
                _currentVMLNavigbottomManag.SetVMFactory(_ivmFactory);
                base.AddPageManager(_currentVMLNavigbottomManag);
                // create navigation bottom
                bret = _currentVMLNavigbottomManag.Create();
            }

            // The navigation bottom is created before the page manager; if its Create fails, the
            // page manager stays registered but is never created.
            if (bret == false)
            {
                return bret;
            }

            bret = _currentVMLPageManag.Create();

            return bret;
        }

        /// <summary>
        /// Sets the view model's Topmost value; returns false and changes nothing when _vmMain is
        /// not a VMDlgManagerMain.
        /// </summary>
        public override bool OnChangeWndTopMost(bool value)
        {
            // cast vm
            VMDlgManagerMain vm = _vmMain as VMDlgManagerMain;
            if (vm != null)
            {
                vm.Topmost.Value = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as OnChangeWndTopMost, applied to the ShowInTaskbar value.
        /// </summary>
        public override bool OnChangeWndShowInTaskbar(bool value)
        {
            // cast vm
            VMDlgManagerMain vm = _vmMain as VMDlgManagerMain;
            if (vm != null)
            {
                vm.ShowInTaskbar.Value = value;
                return true;
            }
            return false;
        }
    }
}
