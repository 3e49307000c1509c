/*
 * Shows a message box through the dialog manager, with a WLAN profile attached to it. The static
 * Show creates the starter, fills the shared parameter object with title, message, buttons, icon
 * and profile, then calls Init, shows the dialog modally and calls Cleanup. The answer is read
 * back from the parameter's MsgBoxResult after the dialog returns.
 */
using System.Windows;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using Welvetro.MSystemHlp.WLAN;

namespace DlgManagerNS
{
    public class DlgMessageRouterCnfWLAN : DlgStarterBase
    {
        private DlgMessageRouterCnfWLANParameter _parameter;
        public DlgMessageRouterCnfWLAN(Window owner)
        {
            _parameter = new DlgMessageRouterCnfWLANParameter();
            // The manager gets this same parameter instance, so values set later through
            // SetErrorMessage reach it as long as they are set before Init.
            _dlgManager = new DlgManagerNS.Main.DlgManager(owner, _parameter);
        }

        public bool Init()
        {
            return _dlgManager.Init();
        }

        protected MessageBoxResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            // MsgBoxResult starts as None in the parameter constructor, so None comes back unless
            // something changes it while the dialog is open.
            return _parameter.MsgBoxResult;;
        }

        public void SetErrorMessage(string title, string message)
        {
            _parameter.ErrorMessage = message;
            _parameter._windowTitle = title;
        }

        /// <summary>
        /// Sets title and message through the short overload first, then stores buttons, icon and
        /// profile as given, including a null profile.
        /// </summary>
        public void SetErrorMessage(string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage, WlanObleNorProfile profileToWrite)
        {
            SetErrorMessage(title, message);
            _parameter.MsgBoxButton = msgBoxButton;
            _parameter.MsgBoxImage = msgBoxImage;
            _parameter.ProfileToWrite = profileToWrite;
        }

        public static MessageBoxResult Show(Window owner, string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage, WlanObleNorProfile profileToWrite)
        {
            MessageBoxResult result = MessageBoxResult.None;

            DlgMessageRouterCnfWLAN dlg = new DlgMessageRouterCnfWLAN(owner);
            dlg.SetErrorMessage(title, message, msgBoxButton, msgBoxImage, profileToWrite);
            // The bool from Init is not checked, so the dialog is shown either way.
            dlg.Init();

            result = dlg.ShowDialog();

            dlg.Cleanup();

            return result;
        }
    }
}
