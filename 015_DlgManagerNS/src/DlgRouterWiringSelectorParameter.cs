/*
 * Configuration for the router wiring selector dialog. The WLAN flag carries input into the dialog
 * and Result carries the user's choice back out.
 */
using System.Windows;
using System.Windows.Controls;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using System.Windows.Threading;

namespace DlgManagerNS
{
    public class DlgRouterWiringSelectorParameter : DlgManagerParameter
    {
        public bool IsWLANConnectionToRouter { get; set; }
        public DlgRouterWiringSelectorResult Result { get; set; }

        public DlgRouterWiringSelectorParameter()
        {
            _startMode = DlgManagerStartMode.DlgRouterWiringSelector;
            _windowTitle = "Netzmanager";
            _buttonBarVisibility = Visibility.Visible;
            // Result starts at None, so a dialog closed without any choice reports None.
            Result = DlgRouterWiringSelectorResult.None;

            // Manual sizing makes the window use the fixed 320 by 280 below instead of sizing to
            // its content.
            SizeToContent = SizeToContent.Manual;
            Width = 320;
            Height = 280;
        }
    }
}
