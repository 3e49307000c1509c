/*
 * Binding converter that picks the image for an MVOwnPCShareEntry by its share type: a disk-folder
 * image for Disk, a printer image for Print, and no image for nothing. The result is produced by
 * ImageLoaderExt.ProvideValue. A null value or any other object gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Markup;
using System.Diagnostics;

using BELVOLIA.Pages.PageShares;

using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;

namespace BELVOLIA.Shared.View.ValueConverter
{
	public class ConverterOwnPCShareEntry2ShareTypeImage : IValueConverter
	{
		public ConverterOwnPCShareEntry2ShareTypeImage()
		{ }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			Debug.Assert(null != value);
			if (null == value)
			{
				return null;
			}

			if (value is MVOwnPCShareEntry)
			{
				MVOwnPCShareEntry ownPCShareEntry = value as MVOwnPCShareEntry;
				if (null != ownPCShareEntry)
				{
					// A new loader is created per conversion. The image enum value is set first
					// and only then resolved by ProvideValue.
					ImageLoaderExt imageLoaderExt = new ImageLoaderExt();
					switch (ownPCShareEntry.Type)
					{
						case OwnPCShareType.nothing:
							imageLoaderExt.Image = null;
							break;
						case OwnPCShareType.Disk:
							imageLoaderExt.Image = ImagesEnum.Ordner_f_großeFestplatte;
							break;
						case OwnPCShareType.Print:
							imageLoaderExt.Image = ImagesEnum.Drucker_an;
							break;
					}
					// A type outside the three cases leaves Image at the loader's default, and
					// that default is still passed through ProvideValue.
					return imageLoaderExt.ProvideValue(null);
				}
			}
			// Reached only for values that are not MVOwnPCShareEntry.
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Converts one way only: ConvertBack always throws.
			throw new NotImplementedException();
		}
	}
}
