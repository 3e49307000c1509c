/*
 * Turns a network device into the connection-line image for a topology view. Only a router device
 * yields an image, which ImageLoaderExt.ProvideValue produces. Null, values that are not devices,
 * and other device types all give null. The conversion is one-way: ConvertBack throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BELVOLIA.Shared.View.ValueConverter
{
    class ConverterNetworkDevice2TopoConnectionLine : IValueConverter
    {

        public ConverterNetworkDevice2TopoConnectionLine()
        {

        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null)
                return null;

            // Returning null for anything that is not a router leaves the bound image empty, so no
            // line is drawn for other devices.
            if (value is MVShared.MView.VMDNetworkDevice)
            {
                MVShared.MView.VMDNetworkDevice device = (MVShared.MView.VMDNetworkDevice)value;
                MVShared.View.Helper.ImageLoaderExt loaderExt = new MVShared.View.Helper.ImageLoaderExt();
                //Connectionsline

                if (device.Type == MVShared.MView.MVNetworkDeviceType.Router)
                    loaderExt.Image = MVShared.View.Helper.ImagesEnum.Connectionline;
                else
                    return null;
                return loaderExt.ProvideValue(null);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
