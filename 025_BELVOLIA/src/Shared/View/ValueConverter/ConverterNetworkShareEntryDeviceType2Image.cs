/*
 * Converts a VMDNetworkShare bound to a WPF element into an image for its row. Convert sorts the
 * share into one of four device groups by its Type, then picks one of three images per group: no
 * communication when IsSignaled is false, otherwise shared or secret depending on VisibilityState.
 * The chosen ImagesEnum value is set on an ImageLoaderExt, and the object it provides is returned
 * to the binding. Conversion only works one way, since ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MVShared;
using MVShared.View.Controls;
using MVShared.View.Helper;

namespace BELVOLIA.Shared.View.ValueConverter {
    /// <summary>
    /// Anmerkung: Dient zum Anzeigen der Grafiken in den TextDevice-Zeilen
    /// </summary>
    public class ConverterNetworkShareEntryDeviceType2Image : System.Windows.Data.IValueConverter {

        #region IValueConverter Members
        /// <summary>
        /// The signal state is checked before the visibility state, so a share with IsSignaled
        /// false always gets the noComm image of its group, whatever its VisibilityState is.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // A null binding value gives a null image, so the element shows nothing.
            if (value == null) {
                return null;
            }
            // Values of any other type skip all branches and reach the final return null.
            if (value is VMDNetworkShare) {
                VMDNetworkShare oVMDNetworkShare = (VMDNetworkShare)value;
                // A new loader is created for each call, and every branch below sets its Image
                // before ProvideValue is called.
                var oImageLoaderExt = new ImageLoaderExt();

                // DeviceWithText and OwnDeviceWithText share the same images, as do Text and
                // OwnText below. A Type matched by none of the three checks, whatever its value,
                // falls into the last branch and gets the NAT-Box images.
                if (oVMDNetworkShare.Type == MVShared.MView.MVNetworkDeviceType.DeviceWithText || oVMDNetworkShare.Type == MVShared.MView.MVNetworkDeviceType.OwnDeviceWithText) {  
                    // DWT

                    if (oVMDNetworkShare.IsSignaled == false) {                                                    
                        // no Kommunikation
                        oImageLoaderExt.Image = ImagesEnum.TEA_DeviceWithText_noComm;
                    }
                    else if (oVMDNetworkShare.VisibilityState == MVShared.MView.MVNetworkDeviceVisibility.Shared) { 
                       // Shared
                        oImageLoaderExt.Image = ImagesEnum.TEA_DeviceWithText_shared;
                    }
                    else {
                        //Secret
                        oImageLoaderExt.Image = ImagesEnum.TEA_DeviceWithText_secret;
                    }
                }
                else if (oVMDNetworkShare.Type == MVShared.MView.MVNetworkDeviceType.Text || oVMDNetworkShare.Type == MVShared.MView.MVNetworkDeviceType.OwnText) { 
                 
                    // Text 
                    if (oVMDNetworkShare.IsSignaled == false) {
                        // no Kommunikation
                        oImageLoaderExt.Image = ImagesEnum.TEA_Text_noComm;
                    }
                    else if (oVMDNetworkShare.VisibilityState == MVShared.MView.MVNetworkDeviceVisibility.Shared) {
                        // Shared                        
                        oImageLoaderExt.Image = ImagesEnum.TEA_Text_shared;
                    }
                    else {
                        //Secret                            
                        oImageLoaderExt.Image = ImagesEnum.TEA_Text_secret;
                    }
                }
                else if (oVMDNetworkShare.Type == MVShared.MView.MVNetworkDeviceType.Device) {
                    // Device
                    if (oVMDNetworkShare.IsSignaled == false) {
                        // no Kommunikation
                        oImageLoaderExt.Image = ImagesEnum.TEA_Device_noComm;
                    }
                    else if (oVMDNetworkShare.VisibilityState == MVShared.MView.MVNetworkDeviceVisibility.Shared) {
                        // Shared                            
                        oImageLoaderExt.Image = ImagesEnum.TEA_Device_shared;
                    }
                    else {
                        //Secret                            
                        oImageLoaderExt.Image = ImagesEnum.TEA_Device_secret;
                    }
                }
                else {
                    // NAT-Box
                    if (oVMDNetworkShare.IsSignaled == false) {
                        // no Kommunikation
                        oImageLoaderExt.Image = ImagesEnum.TEA_NATBox_noComm;
                    }
                    else if (oVMDNetworkShare.VisibilityState == MVShared.MView.MVNetworkDeviceVisibility.Shared) {
                        // Shared
                        oImageLoaderExt.Image = ImagesEnum.TEA_NATBox_shared;
                    }
                    else {
                        //Secret
                        oImageLoaderExt.Image = ImagesEnum.TEA_NATBox_secret;
                    }
                }
                // ProvideValue is called with null instead of a service provider, and its result
                // becomes the converted value.
                return oImageLoaderExt.ProvideValue(null);
            }

            // Reached only when the value is not null and not a VMDNetworkShare.
            return null;
        }


        /// <summary>
        /// Only one-way bindings can use this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            // A binding that writes the image back to its source gets this exception.
            throw new NotSupportedException();
        }

        #endregion
    }
}
