/*
 * Works like the plain wrap panel converter, but subtracts 60 once the width exceeds 50 and 10
 * otherwise. Null or non-double input gives NaN, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MVShared.View.ValueConverter
{
	/// <summary>
	/// Converts a scroll viewer width into the width of a wrap panel with a larger margin.
	/// </summary>
    class ConverterScrollViewerActualWidth2WrapPanelWidthMargin50 : IValueConverter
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
                if (width != double.NaN)
                {
                    // The cut-off makes the result jump: 50 gives 40, but 51 gives -9, while 400
                    // gives 340.
                    if (width > 50)
                    {
                        ret = width - 60;
                    }
                    else
                    {
                        ret = width - 10;
                    }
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
