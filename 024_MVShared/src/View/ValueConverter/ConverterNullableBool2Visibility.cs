/*
 * Value converters from a nullable bool to Visibility and to a bool for enabled-style bindings;
 * the parameter string "reverse" swaps their true and false outputs.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace MVShared.View.ValueConverter
{
    public  class ConverterNullableBool2Visibility : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string inputParameter = parameter as string;

            Visibility isTrue = Visibility.Visible;
            // Hidden rather than Collapsed, so a hidden element still takes up layout space.
            Visibility isFalse = Visibility.Hidden;

            // The parameter must match "reverse" exactly and case-sensitively; any other parameter
            // keeps the normal mapping.
            if (inputParameter != null && inputParameter.Equals("reverse"))
            {
                isTrue = Visibility.Hidden;
                isFalse = Visibility.Visible;
            }

            // A null value fails this test, because a boxed bool? is either a boxed bool or null.
            // Null and non-bool inputs therefore return null rather than the false output.
            if (value is bool?)
            {
                bool? bit = value as bool?;
                if (bit != null && bit.HasValue && bit.Value == true)
                {
                    return isTrue;
                }
                else
                {
                    return isFalse;
                }
            }
            return null;
        }

        /// <summary>
        /// The converter is one-way only; ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ConverterNullableBool2Enabled : IValueConverter
    {
        /// <summary>
        /// Returns true or false for a bool input, swapped under "reverse"; null or any non-bool
        /// input gives null.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string inputParameter = parameter as string;

            bool isTrue = true;
            bool isFalse = false;

            if (inputParameter != null && inputParameter.Equals("reverse"))
            {
                isTrue = false;
                isFalse = true;
            }

            if (value is bool?)
            {
                bool? bit = value as bool?;
                if (bit != null && bit.HasValue && bit.Value == true)
                {
                    return isTrue;
                }
                if (bit != null && bit.HasValue && bit.Value == false)
                {
                    return isFalse;
                }
                return null;
            }
            return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
