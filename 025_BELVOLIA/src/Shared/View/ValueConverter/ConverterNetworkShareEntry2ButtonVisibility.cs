/*
 * One-way WPF converter that shows an element only for a network share that is signaled and
 * Enabled; every other input collapses it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using MVShared.MView.DatabindingHelper;
using MVShared.MView;
using System.Windows;

namespace BELVOLIA.Shared.View.ValueConverter
{
  public class ConverterNetworkShareEntry2ButtonVisibility : IValueConverter
  {
    public ConverterNetworkShareEntry2ButtonVisibility()
      : base()
		{
		}

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
        return (Visibility.Collapsed);

      // Any value that is not an MViewType<VMDNetworkShare>, including a plain VMDNetworkShare,
      // falls through to Collapsed.
      if (value is MViewType<VMDNetworkShare>)
      {
        MViewType<VMDNetworkShare> input = value as MViewType<VMDNetworkShare>;

        if ((input.Value.IsSignaled) && (input.Value.VisibilityState == MVNetworkDeviceVisibility.Enabled))
        return (Visibility.Visible);
        else
        return (Visibility.Collapsed);

      }

      return (Visibility.Collapsed);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Writing back is not supported, so the binding must be one-way.
      throw new NotSupportedException();
    }
  }
}
