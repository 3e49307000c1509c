/*
 * Picks the icon for a VMWLanBssidType binding value. TMobHS and UnknownHS each have their own
 * image.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;
using MVShared.View.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterWLanBssidType2Image : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMWLanBssidType)
            {
                VMWLanBssidType vmd = (VMWLanBssidType)value;
                ImageLoaderExt imageExt = new ImageLoaderExt();
                // Other enum members leave Image unassigned, yet ProvideValue below is still
                // called with the extension's unchanged Image.
                switch (vmd)
                {
                    case VMWLanBssidType.TMobHS:
                        imageExt.Image = ImagesEnum.HotSpot_19;
                        break;
                    case VMWLanBssidType.UnknownHS:
                        imageExt.Image = ImagesEnum.WLANVerbindung_18;
                        break;
                    default:
                        break;
                }
                
                // Using this to pick up the cached image
                return imageExt.ProvideValue(null);
            }
            
            // Reached for null or for values that are not a VMWLanBssidType.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        
    }
}
