/*
 * Turns a VMDNetworkShareCategory bound in the view into the image that stands for its device in
 * the files view. Convert reads the category's ImageNameContainer: without one it picks the
 * generic FileShare image, otherwise it hands the container to the public static
 * ImageNameContainer2ImageEnum, which other code can also call. That method first tries an icon
 * index chosen for the device and only then falls back to a chain of checks on the device type and
 * its detection flags. An ImageLoaderExt turns the chosen enum value into the object handed back
 * to the binding, and the conversion is one-way.
 */
using System;
using System.Windows.Data;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
namespace BELVOLIA.Shared.View.ValueConverter
{
    /// <summary>
    /// Converter für das Bild, welches eine Networkshare im der Filesperspektive
    /// repräsentiert
    /// </summary>
    public class ConverterNetworkShareCategory2Image : IValueConverter
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public ConverterNetworkShareCategory2Image()
        { }

        #region IValueConverter Members

        /// <summary>
        /// Null and any value that is not a VMDNetworkShareCategory give null, so the binding shows
        /// no image instead of failing on a cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture)
        {

            if (value == null)
            {
                return null;
            }

            if (value is VMDNetworkShareCategory)
            {
                VMDNetworkShareCategory nshare = (VMDNetworkShareCategory)value;
                VMDNetworkDeviceImageNameContainer nd = nshare.ImageNameContainer;
                MVShared.View.Helper.ImageLoaderExt il = new MVShared.View.Helper.ImageLoaderExt();

                // A category without a container carries no device details, so it gets the plain
                // file-share image and the lookup method is never reached with null.
                if (nd == null)
                {
                    il.Image = ImagesEnum.FileShare;
                }
                else
                {
                    // Only reached with a non-null container, which ImageNameContainer2ImageEnum
                    // needs because it reads the container's members without a null check.
                    il.Image =  ImageNameContainer2ImageEnum(nd);
                }
                // The loader is asked with no service provider; the enum set just above is the
                // only input that decides the result.
                return il.ProvideValue(null);
            }
            else
            {
                return null; //no image
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // The image cannot be mapped back to a category, so two-way or write-back bindings
            // must not use this converter.
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Precondition: nwdINC must not be null. The result comes from the user icon stage if that
        /// succeeds, otherwise from exactly one branch of the fallback chain below.
        /// </summary>
        public static ImagesEnum? ImageNameContainer2ImageEnum(VMDNetworkDeviceImageNameContainer nwdINC)
        {
            ImagesEnum? ret = null;
            // Tracks whether the icon index gave an image; the fallback chain runs only while this
            // stays false.
            bool ret_set = false;

            // Index 0 means no chosen icon and is skipped, and TELEKOM_Router devices skip this
            // stage entirely. Example: index 5 on a HomePlug device returns the helper's image for
            // 5 if it knows one; if the helper returns null, the chain below yields
            // FooterState_Home_Plug_Connected.
            if ((nwdINC.UserInfoIconIndex != 0) && (nwdINC.Type != MVNetworkDeviceType.TELEKOM_Router))
            {
                ImagesEnum? ret_temp = NetworkDeviceUserInfoIconHelper.GetImageFromIconIndex(nwdINC.UserInfoIconIndex);
                if (ret_temp != null)
                {
                    ret = ret_temp;
                    ret_set = true;
                }
                else
                {
                    ret_set = false;
                }
            }

            if (!ret_set)
            {
                // Both Fritz types go through the flags in this fixed order and the first true
                // flag wins, so a device flagged as both printer and router gets the printer
                // image. Some model flags deliberately share one image.
                if ((nwdINC.Type == MVNetworkDeviceType.Fritz_V2) || (nwdINC.Type == MVNetworkDeviceType.Fritz_V1))
                {
                    if (nwdINC.UPnPIsFritzBox7170)
                    {
                        ret = ImagesEnum.FRITZBox7170;
                    }
                    else if (nwdINC.UPnPIsFritzBox3170)
                    {
                        ret = ImagesEnum.FRITZBox7170;
                    }
                    else if (nwdINC.UPnPIsFritzBox3270)
                    {
                        ret = ImagesEnum.FRITZBox7270;
                    }
                    else if (nwdINC.UPnPIsFritzBox7270)
                    {
                        ret = ImagesEnum.FRITZBox7270;
                    }
                    else if (nwdINC.UPnPIsFritzBox7390)
                    {
                        ret = ImagesEnum.FRITZBox7390;
                    }
                    else if (nwdINC.UPnPIsFritzBox3370)
                    {
                        ret = ImagesEnum.FRITZBox7390;
                    }
                    else if (nwdINC.UPnPIsPrinter)
                    {
                        ret = ImagesEnum.ShareTabePrinter;
                    }
                    else if (nwdINC.UPnPIsRouter)
                    {
                        ret = ImagesEnum.HomeNetworkDevice;
                    }
                    else if (nwdINC.IsFritzBox)
                    {
                        ret = ImagesEnum.HomeNetworkDevice;
                    }
                    else if (nwdINC.IsLGNAS)
                    {
                        ret = ImagesEnum.LGNAS;
                    }
                    else if (nwdINC.IsSpeedportW100Repeater)
                    {
                        ret = ImagesEnum.NASRepeaterW100;
                    }
                    else if (nwdINC.IsSpeedportLTERouter)
                    {
                        ret = ImagesEnum.SpeedportLTERouter;
                    }
                    else if (nwdINC.IsSpeedportLTE2_Router)
                    {
                        ret = ImagesEnum.SpeedportLTE2_Router;
                    }
                    else if (nwdINC.HTTPInfo != null)
                    {
                        if ((nwdINC.HTTPInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.TelekomRouter) ||
                            (nwdINC.HTTPInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.Speedport) ||
                            (nwdINC.HTTPInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.SpeedportLTE))
                        {
                            ret = ImagesEnum.Speedport;
                        }
                        else
                        {
                            ret = ImagesEnum.FileShare;
                        }
                    }
                    else
                    {
                        // No flag matched and no HTTPInfo exists, so the device is shown like a
                        // plain file share.
                        ret = ImagesEnum.FileShare;
                    }
                }
                else if (nwdINC.Type == MVNetworkDeviceType.HomePlug)
                {
                    ret = ImagesEnum.FooterState_Home_Plug_Connected;
                }
                else if (nwdINC.Type == MVNetworkDeviceType.AVM_HAN_FUN)
                {
                    ret = ImagesEnum.HomeNetworkDevice;
                }
                else if (nwdINC.Type == MVNetworkDeviceType.TELEKOM_Router)
                {
                    // An unknown router type gets the generic home-network image; a known one is
                    // mapped by TR64RouterTypeHelper.
                    if (nwdINC.TR64RouterType == TR64RouterType.Unknown)
                    {
                        ret = ImagesEnum.HomeNetworkDevice; 
                    }
                    else
                    {
                        ret = TR64RouterTypeHelper.GetImagesEnum4TR64RouterType(nwdINC.TR64RouterType);
                    }
                }
                else if (nwdINC.Type == MVNetworkDeviceType.Speedport)
                {
                    ret = ImagesEnum.SpeedPortRouterClassic; 
                }
                else if (nwdINC.Type == MVNetworkDeviceType.Incognito)
                {
                    ret = ImagesEnum.SpeedPortTableAttention;
                }
                else
                {
                    ret = ImagesEnum.SpeedPortTableAttention;
                }
            }
            return ret;
        }

    }
}
