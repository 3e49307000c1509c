/*
 * Builds the display name of a VMDNetworkShareCategory in the files view. Without an
 * ImageNameContainer it uses the category name; otherwise it chooses by device type: router model
 * name, HomePlug description or manufacturer, a name from HTTP detection, a fixed model name from
 * IPMacHelper, or finally the device's own Name. Null input gives null and any other type gives an
 * empty string, and the conversion is one-way.
 */
using System;
using System.Windows.Data;
using MVShared.MView;
using MVShared.MView.Helper;
using System.Windows;
using System.Text;
using MVShared.View.Helper;


namespace BELVOLIA.Shared.View.ValueConverter
{
    /// <summary>
    /// Converter für den Namen, welcher eine 
    /// Networkshare im im Dateimodus repasentiert.
    /// </summary>
    public class ConverterNetworkShareCategory2Name : IValueConverter
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public ConverterNetworkShareCategory2Name()
        { }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // Exactly one Append runs on every path, so the builder's result is just that single
            // chosen string.
            if (value is VMDNetworkShareCategory)
            {
                var builder = new StringBuilder();
                VMDNetworkShareCategory nshare = (VMDNetworkShareCategory)value;
                VMDNetworkDeviceImageNameContainer nd = nshare.ImageNameContainer;

                // Without device details the category's own name is shown.
                if (nd == null)
                {
                    builder.Append(nshare.CategoryName);
                    return builder.ToString();
                }

                // Routers of this type prefer the model name read over TR64 and fall back to the
                // device name when it is null or empty.
                if (nd.Type == MVNetworkDeviceType.TELEKOM_Router)
                {
                    if (!string.IsNullOrEmpty(nd.TR64RouterModelName))
                    {
                        builder.Append(nd.TR64RouterModelName);
                    }
                    else
                    {
                        builder.Append(nd.Name);
                    }
                }
                else if (nd.Type == MVNetworkDeviceType.HomePlug)
                {
                    // Description wins over manufacturer; if both are empty the fixed text
                    // HomePlug is shown.
                    if (!string.IsNullOrEmpty(nd.HomePlugDescription))
                    {
                        builder.Append(nd.HomePlugDescription);
                    }
                    else if (!string.IsNullOrEmpty(nd.HomePlugManufacturer))
                    {
                        builder.Append(nd.HomePlugManufacturer);
                    }
                    else
                    {
                        builder.Append("HomePlug");
                    }
                }
                else if ((nd.HTTPInfo != null) && (nd.HTTPInfo.HttpNetworkDeviceType != MVNetworkDeviceHTTPDeviceType.Unknown))
                {
                    // HTTP detection is used only when it found a known device type; an Unknown
                    // type falls through to the model flags below.
                    builder.Append(nd.HTTPInfo.GetNetworkDeviceTypeString());
                }
                else
                {
                    // Flags are checked in this order and the first true one decides the name, so
                    // a device with several flags set shows only the first matching name.
                    if (nd.UPnPIsFritzBox3170)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox3170Name);
                    }
                    else if (nd.UPnPIsFritzBox3270)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox3270Name);
                    }
                    else if (nd.UPnPIsFritzBox7170)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox7170Name);
                    }
                    else if (nd.UPnPIsFritzBox7270)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox7270Name);
                    }
                    else if (nd.UPnPIsFritzBox7390)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox7390Name);
                    }
                    else if (nd.UPnPIsFritzBox3370)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBox3370Name);
                    }
                    else if (nd.IsSpeedportW100Repeater)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.SpeedportW100RepeaterName);
                    }
                    else if (nd.IsSpeedportLTERouter)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.SpeedportLTERouterName);
                    }
                    else if (nd.IsSpeedportLTE2_Router)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.SpeedportLTE2_RouterName);
                    }
                    else if (nd.IsFritzBox)
                    {
                        builder.Append(MCommon.Helper.IPMacHelper.FritzBoxName);
                    }
                    else
                    {
                        // StringBuilder.Append with a null string appends nothing, so a null Name
                        // gives an empty display name rather than an exception.
                        builder.Append(nd.Name);
                    }
                }
                return builder.ToString();
            }
            else
            {
                // Unlike null input, an unexpected value type yields an empty string here.
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // The name cannot be parsed back into a category.
            throw new NotImplementedException();
        }

        #endregion
    }
}
