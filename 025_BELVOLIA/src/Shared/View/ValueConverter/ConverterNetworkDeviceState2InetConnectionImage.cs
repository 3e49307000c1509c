/*
 * Turns a VMDNetworkDevice into an icon for an internet connection: an Ethernet device gets the
 * 128x128 Ethernet image, loaded through ImageLoaderExt.ProvideValue. Any other device type, a
 * null value or a value of another type gives null.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using MVShared.MView;
using MVShared.View.Helper;

namespace BELVOLIA.Shared.View.ValueConverter
{
  /// <summary>
  ///   Gets a connection icon out of the network devices
  /// </summary>
  internal class ConverterNetworkDeviceState2InetConnectionImage : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return null;


      if (value is VMDNetworkDevice)
      {
        var netDev = (VMDNetworkDevice)value;
        var i = new ImageLoaderExt();

        // Only the Ethernet type is mapped; a device of any other type falls through to the null
        // return.
        if (netDev.Type == MVNetworkDeviceType.Ethernet)
        {
          i.Image = ImagesEnum.Connection_Ethernet_128x128;
          return i.ProvideValue(null);
        }

        return null;
      }

      return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
