/*
 * Two one-way WPF converters turn a bool into a Visibility. The first uses Hidden for false, which
 * keeps the element's layout space; the second uses Collapsed, which frees it. A converter
 * parameter of exactly "reverse" swaps the two results, any non-bool value yields null, and
 * ConvertBack throws, so only one-way bindings work.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Konvertiert eine Bool Variable
    /// </summary>
    public class ConverterBool2Visibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string param = parameter as string;
            Visibility visTrue = Visibility.Visible, visFalse = Visibility.Hidden;
            // string.Equals is ordinal and case-sensitive, so "Reverse" does not swap the results.
            if (param != null && param.Equals("reverse"))
            {
                visTrue = Visibility.Hidden;
                visFalse = Visibility.Visible;
            }
            if (value is bool)
            {
                // Example: true with "reverse" returns Hidden, and false without a parameter also
                // returns Hidden.
                Nullable<bool> isVisible = (bool)value;
                if (isVisible == true)
                {
                    return visTrue;
                }
                else
                {
                    return visFalse;
                }
            }

            // Null input, a boxed empty Nullable<bool> and every other type end here with null
            // rather than a Visibility.
            return null;
        }

        /// <summary>
        /// Rückkonvertierung wird nicht unterstützt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Konvertiert eine Bool Variable (Collapsed statt Hidden)
    /// </summary>
    public class ConverterBool2VisibilityCollapsed : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string param = parameter as string;
            Visibility visTrue = Visibility.Visible, visFalse = Visibility.Collapsed;
            if (param != null && param.Equals("reverse"))
            {
                visTrue = Visibility.Collapsed;
                visFalse = Visibility.Visible;
            }
            if (value is bool)
            {
                // Example: true with "reverse" returns Collapsed; false without a parameter
                // returns Collapsed.
                Nullable<bool> isVisible = (bool)value;
                if (isVisible == true)
                {
                    return visTrue;
                }
                else
                {
                    return visFalse;
                }
            }

            // As above, any non-bool value yields null.
            return null;
        }

        /// <summary>
        /// Rückkonvertierung wird nicht unterstützt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
