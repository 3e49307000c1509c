/*
 * Looks up the element named by the string parameter in a NewErrorDescription, falling back to its
 * DefaultValues when the key is missing.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView.DatabindingHelper;
namespace MVShared.View.ValueConverter
{
    public class ConverterNewErrorDescription2UIElement : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((parameter == null) || (value == null))
                return null;

            // This is an exact type match, so a subclass of NewErrorDescription yields null.
            if (value.GetType() != typeof(Helper.NewErrorDescription))
                return null;

            Helper.NewErrorDescription nerrdescr = (Helper.NewErrorDescription)value;

            object result = nerrdescr.key_exists((string)parameter);
            if (result == null)
            {
                if (nerrdescr.DefaultValues == null)
                    return null;

                // The fallback value is returned without the target-type check that the primary
                // value gets.
                result = nerrdescr.DefaultValues.key_exists((string)parameter);

                return result;
            }
            // The primary value is returned only if it is of the target type or derives from it;
            // otherwise the result is null.
            if ((targetType == result.GetType()) || (result.GetType().IsSubclassOf(targetType)))
                return result;

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
