/*
 * Turns a VMDNetworkShare into the text shown for it in a mount checkbox: "[x] " followed by the
 * share name when the share is locally mounted, and an empty string when it is not.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Linq;
using System.Windows.Data;
using MVShared.MView;
using System.Text;

namespace BELVOLIA.Shared.View.ValueConverter
{
	public class ConverterNetworkShareEntry2MountCBText : IValueConverter
	{
		#region IValueConverter Members
		//
		// ----------------------------------
		// IValueConverter.Convert
		// ----------------------------------
		// A local mount is highlighted by showing "[x]"-prefix
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)	// obviously, not decidable => no mount, = default
				return null;
			// Only VMDNetworkShare values get text; null and any other type yield null, not an
			// empty string.
			if (value is VMDNetworkShare)
			{
				var share = (VMDNetworkShare)value;
				string mark = "";
				// Comparing with true treats every other value as not mounted.
				if (share.IsLocallyMounted == true)
				{
					StringBuilder mount = new StringBuilder();
					mount.Append("[x]");
					mount.Append(" ");
					mount.Append(share.Share);
					// Example: a mounted share "data" gives "[x] data".
					mark = mount.ToString();
				}
				return mark;
			}
			// Values of any other type yield null, the same as a null value.
			return null;
		}
		//
		// ----------------------------------
		// IValueConverter.ConvertBack
		// ----------------------------------
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
