/*
 * Binding converter that shows a button only for MViewType<MVOwnPCShareEntry> items and collapses
 * it for any other value, including null. It converts one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using System.Diagnostics;

using MVShared.MView.DatabindingHelper;

using BELVOLIA.Pages.PageShares;

namespace BELVOLIA.Shared.View.ValueConverter
{
	// ConverterOwnPCShareEntry2ButtonVisibility
	public class ConverterOwnPCShareEntry2ButtonVisibility : IValueConverter
	{
		public ConverterOwnPCShareEntry2ButtonVisibility()
		{ }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// In debug builds a null value trips the assert first. Release builds fall through to
			// Collapsed.
			Debug.Assert(null != value);
			if (null == value)
			{
				return Visibility.Collapsed;
			}

			if (value is MViewType<MVOwnPCShareEntry>)
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converts one way only: any two-way binding that writes back throws.
			throw new NotImplementedException();
		}
	}
}
