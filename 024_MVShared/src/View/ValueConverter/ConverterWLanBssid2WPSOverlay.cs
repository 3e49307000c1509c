/*
 * Picks the WPS overlay image for a VMDWLanBssid binding value. The overlay is chosen only for
 * UnknownHS entries that report WPS.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;
using MVShared.View.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterWLanBssid2WPSOverlay : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String ret_ssid = null;
            if (value == null)
                return null;

            if (value is VMDWLanBssid)
            {
                VMDWLanBssid bssid = value as VMDWLanBssid;
                // A fresh extension object is made per call; ProvideValue is called whether or not
                // Image was set below.
                ImageLoaderExt imageExt = new ImageLoaderExt();
                // Both conditions are needed: a TMobHS entry with WPS available gets no overlay
                // image assigned.
                if (bssid.Type == VMWLanBssidType.UnknownHS && bssid.IsWPSAvailable == true)
                {
                    imageExt.Image = ImagesEnum.WlanWPS_overlay_106;
                }
                // Using this to pick up the cached image
                return imageExt.ProvideValue(null);
            }
            // Reached only for values that are not a VMDWLanBssid, so the result is null.
            return ret_ssid;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
