/*
 * Sets the defaults for the compact-mode window: its start mode, title, visible button bar and
 * manual sizing.
 */
using DlgManagerNS.Shared.MView;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgMiniNMParameter : DlgManagerParameter
    {      

        // Konstruktor
        public DlgMiniNMParameter()
        {
            _startMode = DlgManagerStartMode.DlgMiniNM;
            _windowTitle = "Kompaktmodus";
            _buttonBarVisibility = Visibility.Visible;
            // Manual sizing stops the window from resizing itself to fit its content.
            SizeToContent = SizeToContent.Manual;
        }
    }
}
