/*
 * Wraps the focus result that NewErrorDescription reports for the field named by the parameter in
 * a DataBindingFunctionInvokerParameter for a binding.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView.DatabindingHelper;
namespace MVShared.View.ValueConverter
{
    public class ConverterNewErrorDescription2UIFocus : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((parameter == null) || (value == null))
                return null;

            // An exact type match is required, so derived types return null.
            if (value.GetType() != typeof(Helper.NewErrorDescription))
                return null;

            Helper.NewErrorDescription nerrdescr = (Helper.NewErrorDescription)value;

            // The parameter is cast to string, so a non-string parameter throws here.
            return new DataBindingFunctionInvokerParameter( nerrdescr.ThisGetsFocus((string)parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
