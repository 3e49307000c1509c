/*
 * Converts a WLAN signal strength reading into a percentage from 0 to 100.
 */
namespace MCommon.Helper
{
    public class ConnectionHelper
    {
        public static uint WLANRssi2RssiPercent(int Rssi)
        {
            uint ret = 0;

            if (Rssi <= 0)
            {
                // Shifts by 120 and clamps, so -70 gives 50, -130 gives 0 and 0 gives 100.
                int value = Rssi + 120;
                if (value < 0) ret = 0;
                else if (value > 100) ret = 100;
                else ret = (uint)value;
            }
            else
            {
                //Active Sync Value
                ret = (uint)Rssi;
            }

            return ret;
        }
    }
}
