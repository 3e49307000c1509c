/*
 * Picks a status overlay for the first device of a group, based on its gateway: the unknown-status
 * image if the gateway is not signaled, and the inactive image if it is signaled but not Detected.
 * In every other case the converter returns null or leaves the loader's image unset.
 */
using System;
using System.Windows.Data;
using MVShared.MView;

namespace MVShared.View.ValueConverter
{
    public class ConverterNetworkDevice2RouterImageState : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMDNetworkDevice)
            {
                VMDNetworkDevice nwDev = (VMDNetworkDevice)value;

                // A first element connected to a hotspot gets no overlay.
                if (nwDev.IsFirstElementInGroup == true && nwDev.IsConnectedToHotSpot == true)
                    return null;

                View.Helper.ImageLoaderExt imgLoader = new Helper.ImageLoaderExt();

                // Non-first elements, a missing gateway, or a GWNotKnown gateway all go to the
                // else branch and return null.
                if (nwDev.IsFirstElementInGroup == true && nwDev.OnlyComputerExtDefaultGW != null
                    && nwDev.OnlyComputerExtDefaultGW.Type != MVNetworkDeviceType.GWNotKnown)
                {
                    // A signaled gateway whose VisibilityState is Detected leaves the Image unset.
                    if (nwDev.OnlyComputerExtDefaultGW.IsSignaled == false)
                        imgLoader.Image = Helper.ImagesEnum.Status_unknown_200;
                    else

                        if (nwDev.OnlyComputerExtDefaultGW.VisibilityState != MVNetworkDeviceVisibility.Detected)
                            imgLoader.Image = Helper.ImagesEnum.Status_inactive_200;
                }
                else
                    return null;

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
