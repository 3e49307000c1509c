namespace MCommon.Dialer
{
    using System;
    using Welvetro.MSystemHlp.Container;
    using Welvetro.MSystemHlp.OS;
    using Welvetro.MSystemHlp.WLAN;

    internal partial class WLanDialEngine
    {
        /// <summary>
        /// The access point (BSSID) the interface is connected to with this profile; MACAddress.Null
        /// when it is not connected with it.
        /// </summary>
        private MACAddress GetBSSID2ConnectedProfile(Guid interfaceGuid, WLanProfile profile)
        {
            WlanConnectionAttributes? attributes;
            if (profile != null && this._WlanApiHelper != null
                && this._WlanApiHelper.WlanQueryCurrentConnection(interfaceGuid, out attributes) == SystemErrorCodes.ERROR_SUCCESS
                && attributes.HasValue && attributes.Value.strProfileName == profile.Name)
            {
                return new MACAddress(attributes.Value.dot11Bssid);
            }
            return MACAddress.Null;
        }
    }
}
