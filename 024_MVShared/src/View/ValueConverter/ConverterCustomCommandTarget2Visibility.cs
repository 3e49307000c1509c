/*
 * Multi-binding converter that hides a command target while it is active and otherwise passes the
 * target's own visibility through.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace MVShared.View.ValueConverter
{
    public class ConverterCustomCommandTarget2Visibility : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects exactly a Visibility followed by a bool; any other count or types yields
            // Collapsed, as does an active target.
            if (values.Length == 2 && values[0] is Visibility && values[1] is bool)
            {
                Visibility targetVis = (Visibility)values[0];
                bool targetIsActive = (bool)values[1];

                if (targetIsActive)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return targetVis;
                }
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// The converter is one-way only; a two-way binding would throw here.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
