/*
 * Converts a ScanMode to its numeric value as a double and back, throwing ArgumentException when
 * the boxed value is not exactly the expected type.
 */
using System;
using MVShared.Model;

namespace BELVOLIA.Pages.PageSettings
{
  internal static class ScanSettingsConverter
  {
    public static double Convert(object value)
    {
      if (value.GetType() != typeof(ScanMode))
      {
        throw new ArgumentException(string.Format("Falscher Datentyp für Konvertierung. Datentyp '{0}' musste 'ScanMode' sein.", value.GetType().Name));
      }

      double retValue = (int) value;

      return (retValue);
    }

    public static ScanMode ConvertBack(object value)
    {
      if (value.GetType() != typeof(double))
      {
        throw new ArgumentException(string.Format("Falscher Datentyp für Konvertierung. Datentyp '{0}' musste 'double' sein.", value.GetType().Name));
      }

      // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.6 gives 3 and 2.5
      // gives 2; the result is cast without checking that it is a defined ScanMode.
      ScanMode retValue = (ScanMode) System.Convert.ToInt32(value);

      return (retValue);
    }
  }
}
