/*
 * Turns a signal quality number into one of six strength images for a binding. Quality is bucketed
 * in steps of 20 by a chain of comparisons.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;
using MVShared.View.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterWLanBssidRssi2Image : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // Only a boxed uint matches, so a boxed int with the same number falls through and
            // returns null.
            if (value is uint)
            {
                uint actQuality = (uint)value;
                ImageLoaderExt imageExt = new ImageLoaderExt();


                // Zero has its own image; otherwise the first bound it is below wins. For example,
                // 45 fails 20 and 40, passes 60, and gets 35d. Any value of 80 or more, including
                // those above 100, gets 35f.
                if(actQuality == 0) {
                    imageExt.Image = ImagesEnum.Signalstaerke_35a;
                } else if (actQuality < 20) {
                    imageExt.Image = ImagesEnum.Signalstaerke_35b;
                } else if (actQuality < 40) {
                    imageExt.Image = ImagesEnum.Signalstaerke_35c;
                } else if (actQuality < 60) {
                    imageExt.Image = ImagesEnum.Signalstaerke_35d;
                } else if (actQuality < 80) {
                    imageExt.Image = ImagesEnum.Signalstaerke_35e;
                } else {
                    imageExt.Image = ImagesEnum.Signalstaerke_35f;
                }
                
                // Using this to pick up the cached image
                return imageExt.ProvideValue(null);
            }
            
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        
    }
}
