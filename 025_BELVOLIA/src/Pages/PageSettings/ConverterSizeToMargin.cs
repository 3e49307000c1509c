/*
 * Turns a double size into a WPF Thickness whose top margin shrinks as the size grows, with no
 * side margins and a fixed bottom margin of 10.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace BELVOLIA.Pages.PageSettings
{
    public class ConverterSizeToMargin : IValueConverter
    {
        #region IValueConverter Members
        //
        // ----------------------------------
        // IValueConverter.Convert
        // ----------------------------------
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a boxed double, including null or a boxed int, gets a zero
            // margin.
            if (!(value is double))
            {
                return new Thickness(0, 0, 0, 0);
            }

            double digitScale = ((double)value) / 8;

            // Example: a size of 40 gives 40 / 8 = 5 and a top margin of -5 + 5 = 0, so any size
            // above 40 pulls the element up with a negative top margin.
            return new Thickness(0, digitScale * -1 + 5, 0, 10);
        }

        //
        // ----------------------------------
        // IValueConverter.ConvertBack
        // ----------------------------------
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
