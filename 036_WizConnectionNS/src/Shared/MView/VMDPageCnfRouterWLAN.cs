using System;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the router WLAN pages: the router (serial number, configuration password), the
    /// WLAN settings to transfer and the WLAN profile to create on this computer afterwards.
    /// </summary>
    public class VMDPageCnfRouterWLAN : CnfWLANErrorHelper
    {
        public MViewType<string> Ssid { get; set; }
        public MViewType<bool> HideSsid { get; set; }
        public MViewType<bool> EnableWlan { get; set; }
        public MViewType<VMDWlanEncType> EncTypeSel { get; set; }
        public PasswordBoxPlainTextDatabinding InOutSecret { get; set; }

        /// <summary>The WLAN key in the password box.</summary>
        public string Secret
        {
            get { return InOutSecret.Passwd.Value; }
        }

        /// <summary>Serial number of the router to configure (key of its CMIOB object).</summary>
        public string rtrSerialnumber_Key { get; set; }
        public string rtrConfigPwd { get; set; }
        /// <summary>The WLAN key as sent to the router (hex for a WEP key typed as ASCII).</summary>
        public string rtrWLANEncrKey { get; set; }
        public bool rtrWLANEncrKeyUserInputIsAscii { get; set; }

        /// <summary>Adapter for the WLAN profile of the new settings.</summary>
        public Guid interfaceGuid { get; set; }
        public bool newProfileCreation { get; set; }
        /// <summary>No WLAN profile is created or changed (WLAN switched on or off only).</summary>
        public bool noProfileCreation { get; set; }

        public VMDPageCnfRouterWLAN()
        {
            Ssid = new MViewType<string>(string.Empty);
            HideSsid = new MViewType<bool>(false);
            EnableWlan = new MViewType<bool>(true);
            EncTypeSel = new MViewType<VMDWlanEncType>(null);
            InOutSecret = new PasswordBoxPlainTextDatabinding();
            rtrSerialnumber_Key = string.Empty;
            rtrConfigPwd = string.Empty;
            rtrWLANEncrKey = string.Empty;
        }
    }
}
