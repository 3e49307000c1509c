/*
 * Chooses a state overlay image for a VMDNetworkDevice and returns what ImageLoaderExt provides.
 * Checks run in priority order and the first match wins, so a signaled device shows only the
 * signaled state even if it is disabled or updateable. Values that are not a VMDNetworkDevice give
 * null, and converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using MVShared.MView;
using MVShared.View.Helper;
using Welvetro.MSystemHlp.Library;

namespace BELVOLIA.Shared.View.ValueConverter
{
    internal class ConverterNetworkDeviceType2ImageState : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            if (value is VMDNetworkDevice)
            {
                VMDNetworkDevice _vm = (VMDNetworkDevice)value;

                ImageLoaderExt _retVal = new ImageLoaderExt();
                // Media center devices get no overlay; their Image is set to null.
                if (_vm.IsMedienCenterDevice) { _retVal.Image = null; }
                else
                {
                    // Levl 1: Device is signaled
                    if (_vm.IsSignaled)
                    {
                        _retVal.Image = ImagesEnum.NetworkStateSignaled;
                    }

                    // Level 2: Device disabled
                    else if (_vm.VisibilityState == MVNetworkDeviceVisibility.Disabled) { _retVal.Image = ImagesEnum.NetworkDeviceInvisible; }

                    // Level 3: UPnP media device present
                    else if (_vm.UPnPContainsMediaDevice == true) { _retVal.Image = ImagesEnum.NetworkDeviceUPnPMedia; }

                    // Level 3: UPnP URL present
                    else if (!string.IsNullOrEmpty(_vm.UPnPFirstBestPrUrl)) { _retVal.Image = ImagesEnum.NetworkDeviceWrong; }


                    // Level 3: HTTP device present
                    else if (_vm.HttpInfo != null && _vm.HttpInfo.HttpAvailable)
                    {
                        _retVal.Image = ImagesEnum.NetworkDeviceWrong;
                    }

                    // Level 5: Special device types
                    else if (_vm.Type == MVNetworkDeviceType.FritzBox && _vm.IsFWUpdateable)
                    {
                        _retVal.Image = ImagesEnum.NetworkDeviceFritzBoxFWUpdate;
                    }
                    else if (_vm.IsSpeedportW100Repeater && _vm.IsFWUpdateable)
                    {
                        _retVal.Image = ImagesEnum.NetworkDeviceFritzBoxFWUpdate;
                    }
                }
                // When no branch matched, Image is never assigned, so ProvideValue gets the loader
                // as constructed.
                return _retVal.ProvideValue(null);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
