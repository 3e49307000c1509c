/*
 * Gives the display name for a VMDWLanBssid binding value. It prefers the stored profile name and
 * falls back to the network's Ssid.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;
using MVShared.View.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterVMDWLanBssid2ProfileOrSsidName : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String ret_ssid = null;
            if (value == null)
                return null;

            if (value is VMDWLanBssid)
            {
                VMDWLanBssid bssid = value as VMDWLanBssid;
                // An empty ProfileName counts as absent, so a bssid with ProfileName "" shows its
                // Ssid, which itself may be null.
                if(!String.IsNullOrEmpty(bssid.ProfileName)) {
                    ret_ssid = bssid.ProfileName;
                } else {
                    ret_ssid = bssid.Ssid;
                }
            }
            // Any value that is not a VMDWLanBssid also ends here with null.
            return ret_ssid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
