/*
 * One-way WPF value converter that shows an element for one index and collapses it otherwise;
 * ConvertBack always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BELVOLIA.Shared.View.ValueConverter
{
	/// <summary>
	/// Converts an index value to Visible when it is 1, otherwise to Collapsed.
	/// </summary>
	[ValueConversion(typeof(int), typeof(Visibility))]
	public class ConverterNViewSelectedIndex2Visibility : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value must be a boxed int: null or another type throws, and the binding gets no
			// result.
			int enumValue = (int)value;

            if (enumValue == 1)
			{
				return Visibility.Visible;
			}
			else
			{
				return Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
