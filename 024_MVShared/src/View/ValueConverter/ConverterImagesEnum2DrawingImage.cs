/*
 * Converts an ImagesEnum binding value into its image through ImageLoaderExt's cached lookup. Only
 * the forward direction is supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Animation;
using MVShared.View.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterImagesEnum2DrawingImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value becomes a null ImagesEnum?; a boxed value of an unrelated type, such as
            // a string, throws InvalidCastException here.
            ImagesEnum? img = (ImagesEnum?)value;

            // Using this to pick up the cached image
            return ImageLoaderExt.GetImageFromEnum(img);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
