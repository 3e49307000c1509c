/*
 * Turns a VMDNetworkDevice into the router or topology image of its group; only the first element
 * of a group gets an image. A "Hor32Line" parameter selects the horizontal connector image, and
 * any other parameter selects the gateway or hotspot icon. The image is produced by an
 * ImageLoaderExt whose Image is set before ProvideValue is called.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;

namespace MVShared.View.ValueConverter
{
    public class ConverterNetworkDevice2RouterImage : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMDNetworkDevice)
            {
                VMDNetworkDevice nwDevice = (VMDNetworkDevice)value;
                View.Helper.ImageLoaderExt imgLoader = new Helper.ImageLoaderExt();

                // Later elements of a group return null, so only one image is drawn per group.
                if (nwDevice.IsFirstElementInGroup == false)
                    return null;

                // A null or non-string parameter falls through to the else branch below.
                if (parameter != null && parameter is string)
                {
                    string parameterStr = parameter as string;

                    // Any string other than "Hor32Line", or a gateway whose type is not
                    // GWNotKnown, leaves the loader's Image unset.
                    if (string.Compare(parameterStr, "Hor32Line") == 0)
                        if (nwDevice.OnlyComputerExtDefaultGW != null && nwDevice.OnlyComputerExtDefaultGW.Type == MVNetworkDeviceType.GWNotKnown)
                        {
                            // A hotspot that is online clears the line image; otherwise the
                            // horizontal line is shown.
                            if (nwDevice.IsConnectedToHotSpot == true && nwDevice.IsLineToInetConnected == true)
                                imgLoader.Image = null;
                            else
                                imgLoader.Image = Helper.ImagesEnum.topologie_Hor24;
                        }
                }
                else
                {
                    // The hotspot icon takes priority over the gateway image; with no gateway and
                    // no online hotspot, no image is set.
                    if (nwDevice.IsConnectedToHotSpot == true && nwDevice.IsLineToInetConnected == true)
                        imgLoader.Image = Helper.ImagesEnum.HotSpot_19;
                    else if (nwDevice.OnlyComputerExtDefaultGW != null)
                        imgLoader.Image = HelperNetworkDevice2ImageEnum.NetworkDevice2ImageEnum(nwDevice.OnlyComputerExtDefaultGW, true);
                }
                return imgLoader.ProvideValue(null);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
