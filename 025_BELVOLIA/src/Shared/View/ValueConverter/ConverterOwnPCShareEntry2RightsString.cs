/*
 * Binding converter that maps the access right of an MVOwnPCShareEntry to one of three fixed
 * strings. A null value, any other object, or a right outside the three listed cases gives an
 * empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using System.Diagnostics;

using BELVOLIA.Pages.PageShares;

namespace BELVOLIA.Shared.View.ValueConverter
{
	public class ConverterOwnPCShareEntry2RightsString : IValueConverter
	{
		public ConverterOwnPCShareEntry2RightsString()
		{ }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string str = "";

			Debug.Assert(null != value);
			if (null == value)
			{
				return str;
			}

			if (value is MVOwnPCShareEntry)
			{
				MVOwnPCShareEntry ownPCShareEntry = value as MVOwnPCShareEntry;
				if (null != ownPCShareEntry)
				{
					// A Right value outside nothing, R and RW matches no case and leaves the empty
					// string.
					switch (ownPCShareEntry.Right)
					{
						case OwnPCShareRights.nothing:
							str = "Empty___";
							break;
						case OwnPCShareRights.R:
							str = "OwnPCShareRights_R__Read_only";
							break;
						case OwnPCShareRights.RW:
							str = "OwnPCShareRights_RW__Full_access";
							break;
					}
				}
			}
			return str;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converts one way only: writing back through this converter throws.
			throw new NotImplementedException();
		}
	}
}
