/*
 * Converts the PLC status of a HomePlug network device into display text, working in one direction
 * only. Null gives null, three statuses map to resource strings, and everything else gives an
 * empty string.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView;

namespace BELVOLIA.Shared.View.ValueConverter
{
    #region Applications
    /// <summary>
    /// Value Converter for the PLC status of a HomePlug network device -> display text
    /// </summary>
    public class ConverterNetworkDeviceHomePlugPlcStatus2Text : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the PLC status into its display text
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // Only a VMDNetworkDevicePlcStatus value is checked, and any other type falls through
            // to the empty string.
            if (value is VMDNetworkDevicePlcStatus)
            {
                VMDNetworkDevicePlcStatus status = (VMDNetworkDevicePlcStatus)value;

                // Only Unpaired, Unknown and Error have texts, so every other status value shows
                // as empty.
                if (status == VMDNetworkDevicePlcStatus.Unpaired)
                    return Resource.Global_NWDevPlcUnpaired;
                
                if (status == VMDNetworkDevicePlcStatus.Unknown)
                    return Resource.Global_NWDevPlcUnknown;

                if (status == VMDNetworkDevicePlcStatus.Error)
                    return Resource.Global_NWDevPlcError;           
            }
                                    
            return "";
        }
         
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack throws NotImplementedException, so a binding that writes back through
            // this converter fails.
            throw new NotImplementedException();
        }

        #endregion
    }
    #endregion
}
