/*
 * Produces the status overlay image for a VMDNetworkShareCategory. A category that is not signaled
 * gets the share warning image, a signaled one whose VisibilityState is not Enabled gets the
 * general attention image, and a signaled, enabled one leaves the loader without an image. Null or
 * other value types give null, and the conversion is one-way.
 */
using System;
using System.Windows.Data;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace BELVOLIA.Shared.View.ValueConverter
{
    /// <summary>
    /// Converter für das Bild, das den Aktivitätsstatus eines <see cref="VMDNetworkShareCategory"/>.
    /// </summary>
    public class ConverterNetworkShareCategory2ImageState : IValueConverter
    {
        /// <summary>
        /// CTOR für <see cref="ConverterNetworkShareCategory2ImageState"/>
        /// </summary>
        public ConverterNetworkShareCategory2ImageState()
        { }
        #region IValueConverter Members

        /// <summary>
        /// Umwandlung von value in ein image.
        /// </summary>
        /// <param name="value">zu konvertierender wert</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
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
                MVShared.View.Helper.ImageLoaderExt il = new MVShared.View.Helper.ImageLoaderExt();

                // The signal check comes first, so a category that is both unsignaled and not
                // Enabled shows only the share warning.
                if (!nshare.IsSignaled)
                {
                    il.Image = ImagesEnum.AttentionToShareWarning;
                }
                else if (nshare.VisibilityState != MVNetworkDeviceVisibility.Enabled)
                {
                    il.Image = ImagesEnum.Attention;
                }
                // In the signaled and enabled case this is called with no image set.
                return il.ProvideValue(null);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The status image cannot be turned back into a category.
            throw new NotImplementedException();
        }

        #endregion
    }
}
