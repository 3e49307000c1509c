/*
 * Turns a bool into a Color, not a Brush. True gives the system highlight color with alpha 110 of
 * 255, about 43% opacity; false, null or any other type gives Transparent. Converting back is not
 * supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using System.Windows;
using MVShared.MView;
using MVShared.View.Helper;
using Welvetro.MSystemHlp.Library;

namespace BELVOLIA.Shared.View.ValueConverter
{
    internal class ConverterNetworkDeviceHighlighted2Background : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color retVal = Colors.Transparent;
            if (value == null) return retVal;

            if (value is bool) { if ((bool)value) { retVal = SystemColors.HighlightColor; retVal.A = 110; return retVal; } }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
