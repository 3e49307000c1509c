/*
 * Holds the sort comparer and the WPF value converters for the network overview page. The comparer
 * orders wrapped network devices by a fixed chain of keys. The converters turn device category
 * objects into group header text, group icons and a margin visibility. Each converter checks the
 * runtime type of its input and returns a neutral result for null or unrelated values: an empty
 * string, null, an image with nothing set, or Collapsed. Header text comes from the string members
 * of Overview. Icons are produced through ImageLoaderExt.ProvideValue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.View;
using MVShared.View.Controls;

namespace BELVOLIA.Pages.PageNetworkOverview
{
    #region List Converter
    /// <summary>
    /// Orders MViewType&lt;VMDNetworkDevice&gt; wrappers by a chain of keys, where the first key
    /// that differs decides. Entries with a null Value go last. Then devices in the active
    /// adapter's subnet come first, then the category name, then the Self device first, then
    /// non-infrastructure before infrastructure devices, then signaled devices first, then visible
    /// devices first. ViewName is the last tie-breaker.
    /// </summary>
    class SorterTypeAndName : IComparer
    {
        #region IComparer Members
        public int Compare(object x, object y)
        {
            int intResult = 0;
            MViewType<VMDNetworkDevice> itemX = x as MViewType<VMDNetworkDevice>;
            MViewType<VMDNetworkDevice> itemY = y as MViewType<VMDNetworkDevice>;
            // If either object is not an MViewType<VMDNetworkDevice>, the pair compares as equal
            // (0).
            if (itemX != null && itemY != null)
            {
                // Two null values are equal, and a single null value sorts after any real device.
                if (itemX.Value == null && itemY.Value == null)
                    return 0;
                if (itemX.Value == null && itemY.Value != null)
                    return 1;
                if (itemX.Value != null && itemY.Value == null)
                    return -1;

                bool boolX = itemX.Value.IsInSameSubnetAsActiveAdapter;
                bool boolY = itemY.Value.IsInSameSubnetAsActiveAdapter;

                // When both devices are in the subnet or both are outside it, comparison falls
                // through to the category name; the 0 stored here is overwritten below.
                if (boolX && boolY)				// true true
                    intResult = 0;
                if (boolX && (!boolY))			// true false
                    return -1;
                if ((!boolX) && boolY)			// false true
                    return 1;
                if ((!boolX) && (!boolY))		// false false
                    intResult = 0;

                // The categories are compared with culture-sensitive String.Compare. For example,
                // if X is in the subnet and Y is not, X already came first above and this line is
                // never reached.
                intResult = String.Compare(itemX.Value.Category.CategoryName, itemY.Value.Category.CategoryName);
                if (intResult != 0)
                    return intResult;

                // The Self device leads within its category whatever its other flags are.
                if (itemX.Value.Type == MVNetworkDeviceType.Self && itemY.Value.Type != MVNetworkDeviceType.Self)
                    return -1;
                if (itemX.Value.Type != MVNetworkDeviceType.Self && itemY.Value.Type == MVNetworkDeviceType.Self)
                    return 1;

                // Network infrastructure devices go after ordinary devices in the same category.
                if (itemX.Value.IsNetworkInfrastructureDevice && !itemY.Value.IsNetworkInfrastructureDevice)
                    return 1;
                if (!itemX.Value.IsNetworkInfrastructureDevice && itemY.Value.IsNetworkInfrastructureDevice)
                    return -1;

                // Signaled devices sort ahead of unsignaled ones, and then Visible devices sort
                // ahead of those in any other visibility state.
                if (itemX.Value.IsSignaled && !itemY.Value.IsSignaled)
                    return -1;
                if (!itemX.Value.IsSignaled && itemY.Value.IsSignaled)
                    return 1;

                if (itemX.Value.VisibilityState == MVNetworkDeviceVisibility.Visible && itemY.Value.VisibilityState != MVNetworkDeviceVisibility.Visible)
                    return -1;
                if (itemX.Value.VisibilityState != MVNetworkDeviceVisibility.Visible && itemY.Value.VisibilityState == MVNetworkDeviceVisibility.Visible)
                    return 1;

                // When every earlier key is equal, the view name decides the order; a null name
                // sorts before any non-null name.
                intResult = String.Compare(itemX.Value.ViewName, itemY.Value.ViewName);
            }
            return intResult;
        }

        #endregion
    }
    #endregion

    #region Other converter
    /// <summary>
    /// Converter time span value to string
    /// </summary>
    class ConverterTimespanToString : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Formats a TimeSpan as "[Nd ]HH:MM", zero-padding hours and minutes and dropping seconds.
        /// For example, 1 day 2 h 5 min 30 s gives "1d 02:05" and 0 days 0 h 7 min gives "00:07".
        /// Values that are not a TimeSpan give null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
            if (value is TimeSpan)
            {
                TimeSpan timeSpan = (TimeSpan)value;
                // Any span whose hours, minutes and seconds are all zero displays as an empty
                // string.
                if (timeSpan.Hours == 0 && timeSpan.Minutes == 0 && timeSpan.Seconds == 0)
                    return string.Empty;

                string cs = string.Empty;
                // The day prefix appears only for a positive day count.
                if (timeSpan.Days > 0)
                    cs = timeSpan.Days.ToString() + "d ";
                cs += timeSpan.Hours.ToString().PadLeft(2, '0') + ":";
                cs += timeSpan.Minutes.ToString().PadLeft(2, '0');
                return cs;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way; converting back throws.
            throw new NotSupportedException();
        }

        #endregion
    }

    class ConverterHeaderNameTopo2String : System.Windows.Data.IValueConverter
    {

        #region IValueConverter Members

        /// <summary>
        /// Header for a topology group: the router/modem caption for infrastructure categories and
        /// the connection name for all others. Any other input gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retval = "";
            if (value == null)
                return retval;

            if (value is VMDNetworkDeviceCategory)
            {
                VMDNetworkDeviceCategory category = (VMDNetworkDeviceCategory)value;
                if(category.IsInfrastructure)
                    retval = Overview.STR_Col_RouterModem;
                else
                    retval = category.ConnectionName;
            }

            return retval;
        }

        /// <summary>
        /// Returns the value unchanged instead of mapping text back to a category.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    class ConverterHeaderNameListView2String : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members


        /// <summary>
        /// Header for a list view group. The switch picks the connection name or the network or
        /// mobile devices caption. An unlisted group helper value leaves the text empty.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string retval = "";
            if (value == null)
                return retval;

            if (value is VMDNetworkDeviceListCategory)
            {
                VMDNetworkDeviceListCategory category = (VMDNetworkDeviceListCategory)value;
                switch (category.ListViewGroupHelper)
                {
                    case MVNetworkDeviceListViewGroupHelper.ConnectionName:
                        retval = category.ConnectionName;
                        break;
                    case MVNetworkDeviceListViewGroupHelper.NetworkDevices:
                        retval = Overview.STR_Col_NetDev;
                        break;
                    case MVNetworkDeviceListViewGroupHelper.MobileDevices:
                        retval = Overview.STR_Col_MbDev;
                        break;
                    default:
                        break;
                }
                // These flags override the switch result in order, so the internet-host caption
                // wins. For example, a category that is both infrastructure and an internet device
                // shows STR_Col_HostWithInet.
                if (category.IsInfrastructure)
                    retval = Overview.STR_Col_RouterModem;
                if (category.IsInetDevice)
                    retval = Overview.STR_Col_HostWithInet;
            }

            return retval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }


    class ConverterNetworkDeviceCategory2GroupImage : System.Windows.Data.IValueConverter
    {
        #region ValueConverter Methods

        /// <summary>
        /// Group icon: WIFI for wireless categories, LORRAVEX otherwise. Other non-null types still
        /// go through ProvideValue with no image set.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // A new loader is created on every call, so each group gets its own ProvideValue
            // result.
            var image = new MVShared.View.Helper.ImageLoaderExt();

            if (value is VMDNetworkDeviceCategory)
            {
                VMDNetworkDeviceCategory category = (VMDNetworkDeviceCategory)value;
                if (category.IsWLAN)
                    image.Image = MVShared.View.Helper.ImagesEnum.WIFI;
                else
                    image.Image = MVShared.View.Helper.ImagesEnum.LORRAVEX;
            }           

            return image.ProvideValue(null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion

    }

    /// <summary>
    /// Converter a VMDNetworkDeviceListCategory object to the corresponding image
    /// </summary>
    class ConverterNetworkDeviceListCategory2GroupImage : System.Windows.Data.IValueConverter
    {

        #region ValueConverter Methods

        /// <summary>
        /// Icon for a list view group. The switch picks WIFI or LORRAVEX for connection groups, a
        /// phone icon for mobile devices and a screen icon for network devices. An unlisted helper
        /// value leaves the image unset.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            var image = new MVShared.View.Helper.ImageLoaderExt();

            if (value is VMDNetworkDeviceListCategory)
            {
                VMDNetworkDeviceListCategory category = (VMDNetworkDeviceListCategory)value;
                switch (category.ListViewGroupHelper)
                {
                    case MVNetworkDeviceListViewGroupHelper.ConnectionName:
                        if (category.IsWLAN)
                            image.Image = MVShared.View.Helper.ImagesEnum.WIFI;
                        else
                            image.Image = MVShared.View.Helper.ImagesEnum.LORRAVEX;
                        break;
                    case MVNetworkDeviceListViewGroupHelper.MobileDevices:
                        image.Image = MVShared.View.Helper.ImagesEnum.WM_PHONE;
                        break;
                    case MVNetworkDeviceListViewGroupHelper.NetworkDevices:
                        image.Image = MVShared.View.Helper.ImagesEnum.KOMPUTER_SCREEN_16_16;
                        break;
                    default:
                        break;
                }
                // Infrastructure groups have their icon cleared. The internet-device check runs
                // last, so a group with both flags shows ERDGLOBUS.
                if (category.IsInfrastructure)
                    image.Image = null;
                if (category.IsInetDevice)
                    image.Image = MVShared.View.Helper.ImagesEnum.ERDGLOBUS;
            }            

            return image.ProvideValue(null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion

    }


    class ConverterNetworkDeviceListCategory2MarginElementVisibility : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Returns Visible only for infrastructure list categories. Null input gives null, and
        /// every other value gives Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMDNetworkDeviceListCategory)
            {
                VMDNetworkDeviceListCategory category = (VMDNetworkDeviceListCategory)value;
                if (category.IsInfrastructure)
                    return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; converting a visibility back is not supported.
            throw new NotSupportedException();
        }
    }
    #endregion

}
