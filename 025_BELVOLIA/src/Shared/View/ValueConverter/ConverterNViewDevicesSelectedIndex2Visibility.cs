using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using MVShared.MView.DatabindingHelper;

namespace BELVOLIA.Shared.View.ValueConverter
{
    /// <summary>
    /// returns a Visibility depending on the selected Index of an MView node which represents a tabpage. The visibilty is Visible if this page is selected, else Collapsed.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Visibility))]
    class ConverterNViewDevicesSelectedIndex2Visibility : IValueConverter
    {
        /// <summary>
        /// Stateless converter; the parameterless constructor lets XAML create it as a resource.
        /// </summary>
        public ConverterNViewDevicesSelectedIndex2Visibility()
            : base()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the bound value is null or not a boxed int, so the binding must
            // supply an int index.
            int itemIndex = (int)value;

            // Only index 0 counts as selected; any other index, including -1 for no selection,
            // collapses the element.
            if(itemIndex == 0)
                return Visibility.Visible;
            
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
