/*
 * Maps a WLanBssidFlatEncType to the short label shown in the UI. ConvertEncType2Text is static,
 * so other code can get the same label without a binding.
 */
using System;
using System.Windows.Data;
using MCommon.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterWLanBssidEncType2Text : IValueConverter
    {
        public static String ConvertEncType2Text(WlanHelper.WLanBssidFlatEncType enctype)
        {
            // Example: WPA2 gives "WPA2" and Unknown gives "?". NoSupportedByCard gets its own
            // label, distinct from Unknown.
            switch (enctype)
            {
                case WlanHelper.WLanBssidFlatEncType.Unknown:
                    return "?";
                case WlanHelper.WLanBssidFlatEncType.None: // keine
                    return "keine";
                case WlanHelper.WLanBssidFlatEncType.WEP: 
                    return "WEP"; 
                case WlanHelper.WLanBssidFlatEncType.WPA: 
                    return "WPA";
                case WlanHelper.WLanBssidFlatEncType.WPA2:
                    return "WPA2";
                case WlanHelper.WLanBssidFlatEncType.NoSupportedByCard: 
                    return "unbekannt";
                // A value outside the listed members, such as an integer cast to the enum, gets an
                // empty string rather than null.
                default:
                    return "";
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value must be the boxed enum itself; anything else returns null.
            if (value is WlanHelper.WLanBssidFlatEncType)
            {
                WlanHelper.WLanBssidFlatEncType encType = (WlanHelper.WLanBssidFlatEncType)value;

                return ConvertEncType2Text(encType);
            }
            

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        

    }
}
