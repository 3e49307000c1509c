using System;
using Welvetro.MInfraIS2.Info;

namespace MCommon.Utils
{
    /// <summary>
    /// The WLAN band of an access point, from its channels, and the channels a router may be set
    /// to in each band (Europe: 1 to 13; 36 to 64 and 100 to 140).
    /// </summary>
    public static class WLANBssidHelper
    {
        static readonly uint[] Channels24GHz = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };
        static readonly uint[] Channels5GHz = { 36, 40, 44, 48, 52, 56, 60, 64, 100, 104, 108, 112, 116, 120, 124, 128, 132, 136, 140 };

        public static bool Is24GHz(CMIOB_WLanBssid bssid)
        {
            return HasChannel(bssid, 1, 14);
        }

        public static bool Is5GHz(CMIOB_WLanBssid bssid)
        {
            return HasChannel(bssid, 36, 196);
        }

        public static uint[] Get24GHzChannels()
        {
            return (uint[])Channels24GHz.Clone();
        }

        public static uint[] Get5GHzChannels()
        {
            return (uint[])Channels5GHz.Clone();
        }

        static bool HasChannel(CMIOB_WLanBssid bssid, int first, int last)
        {
            if (bssid == null || bssid.ChannelList == null)
                return false;
            foreach (int channel in bssid.ChannelList)
                if (channel >= first && channel <= last)
                    return true;
            return false;
        }
    }
}
