/*
 * Holds the inputs and outcome of the hot-spot settings dialog. The constructor sets the start
 * mode the main view logic branches on, a default title, a width of 570 and a height fitted to
 * content with a minimum of 150.
 */
using MVShared.View.Helper;
using DlgManagerNS.Shared.MView;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgHotSpotSettingsParameter : DlgManagerParameter
    {
        public DlgHotSpotSettingsParameter()
            : base()
        {
            _startMode = DlgManagerStartMode.DlgHotSpotSettings;
            // FIXED FOR DESIGNTIME
            _windowTitle = "Netzmanager";

            SizeToContent = SizeToContent.Height;
            Width = 570.0;
            MinHeight = 150.0;
        }

        public DlgHotSpotSettingsResult Result { get; set; }

        public string Header { get; set; }

        public string Password { get; set; }

    }
}
