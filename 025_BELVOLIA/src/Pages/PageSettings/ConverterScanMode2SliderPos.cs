/*
 * WPF binding converter between a ScanMode value and a slider position. It checks the requested
 * target type in each direction and leaves the numeric conversion to ScanSettingsConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using MVShared.Model;

namespace BELVOLIA.Pages.PageSettings
{
    [ValueConversion(typeof(ScanMode), typeof (int))]
    public class ConverterScanMode2SliderPos : IValueConverter
    {
      #region Implementing IValueConverter

      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
        // The target must be exactly double, the type a Slider's Value property asks for; any
        // other target type throws ArgumentException.
        if (targetType != typeof (double))
        {
          throw new ArgumentException(string.Format("Wechselt nur zwischen Typen zwischen 'double' und 'ScanMode'. Datentyp konnte nicht von '{0} nach double konvertiert werden!", targetType.Name));
        }

        return (ScanSettingsConverter.Convert(value));
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
        if (targetType != typeof (ScanMode))
        {
          throw new ArgumentException(string.Format("Wechselt nur zwischen Typen zwischen 'double' und 'ScanMode'. Datentyp konnte nicht von 'double' nach {0} konvertiert werden!", targetType.Name));
        }

        return (ScanSettingsConverter.ConvertBack(value));
      }

        #endregion
    }
}
