using System.Windows;
using MCommon.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the manual WLAN profile page (profile of a network entered by hand, or imported
    /// from a router WLAN profile file): what the caller hands in and reads back.
    /// </summary>
    public class VMDPageCnfWLANProfileManual : CnfWLANErrorHelper
    {
        private bool _settingKey;

        public MViewType<string> ProfileName { get; set; }
        public MViewType<string> Ssid { get; set; }
        public MViewType<bool> NonBroadcast { get; set; }
        public MViewType<Visibility> NonBroadcastVisibility { get; set; }
        public MViewType<bool> AutoConnect { get; set; }
        public MViewType<bool> ConnectNow { get; set; }
        public MViewType<VMDWlanInterface> WLanDevSel { get; set; }
        public PasswordBoxPlainTextDatabinding InOutSecret { get; set; }

        public string DeviceGuidString { get; set; }
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }
        public bool CreateNewProfile { get; set; }
        /// <summary>The data came from an imported router WLAN profile.</summary>
        public bool GotXMLImportWLanData { get; set; }
        /// <summary>A key handed in (from an imported profile), used once.</summary>
        public string GivenNetzwerkschluessel { get; set; }
        /// <summary>The user typed a key on the page.</summary>
        public bool changedNetzwerkschluessel { get; set; }

        /// <summary>
        /// The key in the password box; setting it here does not count as a change by the user.
        /// </summary>
        public string Netzwerkschluessel
        {
            get { return InOutSecret.Passwd.Value ?? string.Empty; }
            set
            {
                _settingKey = true;
                InOutSecret.Passwd.Value = value;
                _settingKey = false;
            }
        }

        public VMDPageCnfWLANProfileManual()
        {
            ProfileName = new MViewType<string>(string.Empty);
            Ssid = new MViewType<string>(string.Empty);
            NonBroadcast = new MViewType<bool>(false);
            NonBroadcastVisibility = new MViewType<Visibility>(Visibility.Visible);
            AutoConnect = new MViewType<bool>(true);
            ConnectNow = new MViewType<bool>(true);
            WLanDevSel = new MViewType<VMDWlanInterface>(null);
            InOutSecret = new PasswordBoxPlainTextDatabinding();
            InOutSecret.Passwd.PropertyChanged += (sender, e) => { if (!_settingKey) changedNetzwerkschluessel = true; };
            DeviceGuidString = string.Empty;
            GivenNetzwerkschluessel = string.Empty;
            CreateNewProfile = true;
        }
    }
}
