/*
 * Passes a bool through for enabled-style bindings, inverted when the parameter is the string
 * "reverse"; for example, true gives true, or false with "reverse". Any non-bool value, null
 * included, gives null, and ConvertBack throws, so bindings must be one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Konvertiert einen Boolflag in einen Enabled-Wert; mit dem Parameter "reverse" invertiert.
    /// </summary>
    public class ConverterBool2Enabled
        : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string param = parameter as string;

            bool bReturn = true;
            bool bReturnRev = false;
            // The match is ordinal and case-sensitive, so "Reverse" leaves the value uninverted.
            if (param != null && param.Equals("reverse"))
            {
                bReturn = false;
                bReturnRev = true;
            }

            if (value is bool)
            {
                bool bVal = (bool)value;

                if (bVal == true)
                { return bReturn; }
                else
                { return bReturnRev; }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
