using MCommon.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the WLAN profile page for a network seen in the list (SSID and encryption known):
    /// what the caller hands in and reads back.
    /// </summary>
    public class VMDPageCnfWLANProfileHS : CnfWLANErrorHelper
    {
        public MViewType<string> ProfileName { get; set; }
        public MViewType<string> Ssid { get; set; }
        public MViewType<bool> NonBroadcast { get; set; }
        public MViewType<bool> AutoConnect { get; set; }
        public MViewType<bool> ConnectNow { get; set; }
        public MViewType<VMDWlanInterface> WLanDevSel { get; set; }
        public PasswordBoxPlainTextDatabinding InOutSecret { get; set; }

        public string DeviceGuidString { get; set; }
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }
        public bool CreateNewProfile { get; set; }

        public VMDPageCnfWLANProfileHS()
        {
            ProfileName = new MViewType<string>(string.Empty);
            Ssid = new MViewType<string>(string.Empty);
            NonBroadcast = new MViewType<bool>(false);
            AutoConnect = new MViewType<bool>(true);
            ConnectNow = new MViewType<bool>(true);
            WLanDevSel = new MViewType<VMDWlanInterface>(null);
            InOutSecret = new PasswordBoxPlainTextDatabinding();
            DeviceGuidString = string.Empty;
            CreateNewProfile = true;
        }
    }
}
