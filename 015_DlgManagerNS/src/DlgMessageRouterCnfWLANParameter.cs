/*
 * Holds the message text, buttons, icon, profile and result of the router WLAN message dialog,
 * shared between its starter and the dialog manager. The constructor sets the window defaults.
 */
using System.Windows;
using DlgManagerNS.Shared.MView;
using Welvetro.MSystemHlp.WLAN;


namespace DlgManagerNS
{
    public class DlgMessageRouterCnfWLANParameter : DlgManagerParameter
    {
        // Public
        public string ErrorMessage { get; set; }

        public MessageBoxButton MsgBoxButton { get; set; }
        public MessageBoxImage MsgBoxImage { get; set; }

        public MessageBoxResult MsgBoxResult { get; set; }

        public WlanObleNorProfile ProfileToWrite { get; set; }

        // Konstruktor
        public DlgMessageRouterCnfWLANParameter()
        {
            _startMode = DlgManagerStartMode.DlgMessageRouterCnfWLAN;
            _windowTitle = "Netzmanager";
            _buttonBarVisibility = Visibility.Visible;
            MsgBoxResult = MessageBoxResult.None;
            ProfileToWrite = null;

            // Height follows the content, width is fixed at 400, and the height never drops below
            // 150.
            SizeToContent = SizeToContent.Height;
            Width = 400;
            MinHeight = 150;
        }
    }
}
