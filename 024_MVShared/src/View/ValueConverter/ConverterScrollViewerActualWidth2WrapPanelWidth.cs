/*
 * One-way converter that narrows a ScrollViewer width by 10 for a WrapPanel; ConvertBack throws,
 * so it suits only OneWay bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MVShared.View.ValueConverter
{
	/// <summary>
	/// Converts a scroll viewer width into the width of a wrap panel.
	/// </summary>
    class ConverterScrollViewerActualWidth2WrapPanelWidth : IValueConverter
	{
		#region IValueConverter-Membres

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // NaN is returned for null or non-double input, and WPF treats a NaN width as
            // automatic.
            double ret = double.NaN;

            if (value == null)
            {
                return ret;
            }

            if (value is double)
            {
                double width = (double)value;
                if(width != double.NaN)
                {
                    // Example: 300 gives 290; widths below 10 give a negative result.
                    ret = width - 10;
                }
            }
            return ret;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
