/*
 * Binding converter that turns a WPF MessageBoxImage value into a displayable image. It sets one
 * of four fixed images on an ImageLoaderExt and returns what the loader provides. It works in one
 * direction only; converting back throws.
 */
using System;
using System.Windows.Data;
using MVShared.Model;

namespace DlgManagerNS.Pages.PageDlgErrorMessage
{
    public class ConverterMessageBoxImageEnum2Image : IValueConverter
    {
        public object Convert(Object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null binding value yields no image.
            if (value == null)
            {
                return null;
            }

            // A value of any other type skips this block and ends at the final null return.
            if (value is System.Windows.MessageBoxImage)
            {
                System.Windows.MessageBoxImage messageBoxImage = (System.Windows.MessageBoxImage)value;
                MVShared.View.Helper.ImageLoaderExt iconImageLoader = new MVShared.View.Helper.ImageLoaderExt();
                switch (messageBoxImage)
                {
                    // MessageBoxImage.Error and Stop share Hand's numeric value, so they land here
                    // too. Warning likewise matches Exclamation, and Information matches Asterisk.
                    case System.Windows.MessageBoxImage.Hand:
                        iconImageLoader.Image = MVShared.View.Helper.ImagesEnum.ImgMainLorravexMsgIncosist; break;
                    case System.Windows.MessageBoxImage.Exclamation:
                        iconImageLoader.Image = MVShared.View.Helper.ImagesEnum.ImgMainLorravexMsgRouter; break;
                    case System.Windows.MessageBoxImage.Asterisk:
                        iconImageLoader.Image = MVShared.View.Helper.ImagesEnum.ImgMsgBoxInfo; break;
                    case System.Windows.MessageBoxImage.Question:
                        iconImageLoader.Image = MVShared.View.Helper.ImagesEnum.ImgMsgBoxQuestion; break;
                    // None, and any value not listed, leaves the loader's Image unset, but
                    // ProvideValue is still called and its result is returned.
                    case System.Windows.MessageBoxImage.None:
                        break;
                    default:
                        break;
                }
                // The loader is asked for its value without a service provider; that result is
                // what the binding receives.
                return (iconImageLoader.ProvideValue(null));
            }

            return null;
        }

        // ++=======================================================================================
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because converting an image back
            // to the enum is not supported.
            throw new NotSupportedException();
        }
    }
}
