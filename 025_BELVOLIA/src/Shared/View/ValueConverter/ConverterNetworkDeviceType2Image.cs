/*
 * Chooses a device icon for a VMDNetworkDevice and returns the image that ImageLoaderExt provides.
 * Devices with IsMedienCenterDevice set always get the WAN connection image; all others get the
 * image from HelperNetworkDevice2ImageEnum. Null or other types give null, and converting back is
 * not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using MVShared.MView;
using MVShared.View.Helper;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.Library;

namespace BELVOLIA.Shared.View.ValueConverter
{
    internal class ConverterNetworkDeviceType2Image : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null) return null;
            if (!(value is VMDNetworkDevice)) return null;

            VMDNetworkDevice _vm = (VMDNetworkDevice)value;

            ImageLoaderExt _retVal = new ImageLoaderExt();
            if (_vm.IsMedienCenterDevice) { _retVal.Image = ImagesEnum.ConnectioProviderWAN; }
            else
            {
                _retVal.Image = HelperNetworkDevice2ImageEnum.NetworkDevice2ImageEnum(_vm, false);
            }

            // ProvideValue is given a null service provider, so it runs outside XAML markup.
            return _retVal.ProvideValue(null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
