/*
 * Picks a scrollbar mode from a size. When the bound width is below the threshold passed as the
 * converter parameter, scrolling is Auto; otherwise it is Disabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BELVOLIA.Shared.View.ValueConverter
{
    // converts window-size to scrollbar-visibility
    [ValueConversion(typeof(double), typeof(System.Windows.Controls.ScrollBarVisibility))]
    public class ConverterScrollSizeWidth2Scrollbarvisibility : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            double d = (double)value;   // mein wert (width-Value)
            // The parameter must be a numeric string. For example, width 600 with "800" gives
            // Auto, and 800 gives Disabled. Double.Parse uses the thread culture, not the culture
            // argument.
            double s = Double.Parse(parameter as String);   // sollwert

            if (d < s)
            {
                return ScrollBarVisibility.Auto;
            }
            else
            {
                return ScrollBarVisibility.Disabled;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // not used
            throw new NotSupportedException();
        }
    }
}
