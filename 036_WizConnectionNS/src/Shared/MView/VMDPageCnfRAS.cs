using System.Windows;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of a dial-up network (RAS) entry page: entry name, device, login and the options,
    /// and why saving failed.
    /// </summary>
    public class VMDPageCnfRAS
    {
        public enum ErrorCode
        {
            undefined = 0,
            NoDeviceFound,
            CredentialsMissing,
            NoRenameAllowed,
            EntryRenameFailed,
            EntryNotSaved,
            InetSetDefaultConnectionFailed,
            InetAutodialSettingsReadError,
            InetAutodialSettingsWriteError,
        }

        public MViewType<string> Name { get; set; }
        public MViewType<VMDRasDev> RasDevSel { get; set; }
        public MViewType<bool> AutoConnect { get; set; }
        public MViewType<Visibility> AutoConnectVisibility { get; set; }
        public MViewType<bool> ConnectNow { get; set; }

        /// <summary>The login; a field, as the pages hand it on by reference.</summary>
        public UsernamePwInputDatabinding InOutCredentials;

        /// <summary>Edit the entry <see cref="Name"/> instead of creating a new one.</summary>
        public bool UseExistingProfil { get; set; }
        public ErrorCode Error { get; set; }

        public VMDPageCnfRAS()
        {
            Name = new MViewType<string>(string.Empty);
            RasDevSel = new MViewType<VMDRasDev>(null);
            AutoConnect = new MViewType<bool>(false);
            AutoConnectVisibility = new MViewType<Visibility>(Visibility.Visible);
            ConnectNow = new MViewType<bool>(true);
            InOutCredentials = new UsernamePwInputDatabinding();
        }
    }
}
