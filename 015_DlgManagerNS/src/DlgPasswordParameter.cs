/*
 * Holds the inputs and outputs of the password dialog. The constructor tags it with the password
 * start mode, sets a default window title and fixes a manual 500 by 470 window size.
 */
using System.Windows;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS
{
    public class DlgPasswordParameter : DlgManagerParameter
    {
        public DlgPasswordResult Result { get; set; }
        public string Header { get; set; }
        public string Password { get; set; }

        public DlgPasswordParameter()
        {
            _startMode = DlgManagerStartMode.DlgPassword;
            _windowTitle = "Netzmanager";
            SizeToContent = SizeToContent.Manual;
            Width = 500;
            Height = 470;
        }

    }
}
