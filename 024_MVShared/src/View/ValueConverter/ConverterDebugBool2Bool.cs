/*
 * A WPF converter that passes a bound bool through unchanged when the binding target is bool and
 * yields null for any other target type.
 */
using System;
using System.Windows.Data;

namespace MVShared.View.ValueConverter
{
    public class ConverterDebugBool2Bool : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(bool))
                return null;

            // The unboxing cast throws if the bound value is not a bool, null included.
            return (bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
