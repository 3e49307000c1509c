using MCommon.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using Welvetro.MSystemHlp.WLAN;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the provider hotspot page: the hotspot's WLAN profile and the hotspot login
    /// (e-mail address and password).
    /// </summary>
    public class VMDPageCnfTalvoZoHS : CnfWLANErrorHelper
    {
        public MViewType<string> ProfileName { get; set; }
        public MViewType<string> Ssid { get; set; }
        public MViewType<bool> NonBroadcast { get; set; }
        public MViewType<bool> AutoConnect { get; set; }
        public MViewType<bool> ConnectNow { get; set; }
        public MViewType<bool> StartTMobVPN { get; set; }
        public MViewType<string> EMailUser { get; set; }
        public MViewType<VMDWlanInterface> WLanDevSel { get; set; }
        public PasswordBoxPlainTextDatabinding InOutSecret { get; set; }

        public string DeviceGuidString { get; set; }
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }
        public WlanHotspotAuthentication HotspotAuth { get; set; }
        public bool CreateNewProfile { get; set; }
        public bool changedEMailKennwort { get; set; }

        /// <summary>The hotspot password in the password box.</summary>
        public string EMailKennwort
        {
            get { return InOutSecret.Passwd.Value ?? string.Empty; }
            set { InOutSecret.Passwd.Value = value; }
        }

        public VMDPageCnfTalvoZoHS()
        {
            ProfileName = new MViewType<string>(string.Empty);
            Ssid = new MViewType<string>(string.Empty);
            NonBroadcast = new MViewType<bool>(false);
            AutoConnect = new MViewType<bool>(false);
            ConnectNow = new MViewType<bool>(true);
            StartTMobVPN = new MViewType<bool>(false);
            EMailUser = new MViewType<string>(string.Empty);
            WLanDevSel = new MViewType<VMDWlanInterface>(null);
            InOutSecret = new PasswordBoxPlainTextDatabinding();
            DeviceGuidString = string.Empty;
            CreateNewProfile = true;
        }
    }
}
