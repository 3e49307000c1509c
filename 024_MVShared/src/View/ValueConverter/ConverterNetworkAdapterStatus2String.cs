/*
 * Maps an AdapterStateValues value to a German status text through a static method that works
 * outside bindings, and wraps it in an IValueConverter. The static method gives a fallback
 * "unknown" text for unlisted states. The converter returns the empty string for null or other
 * types, so that fallback appears only for unlisted enum values.
 */
using System;
using System.Windows.Data;
using Welvetro.MInfraIS2.Info;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Konvertiert einen NetzwerkAdapterStatus in ein lesbarer String
    /// </summary>
    public class ConverterNetworkAdapterStatus2String : IValueConverter
    {
        /// <summary>
        /// Konvertiert einen NetzwerkAdapterStatus in ein Win7 konformen Statusstring (wenn verbunden)
        /// </summary>
        public static string NetworkAdapterStatus2String(AdapterStateValues status)
        {
            string s = string.Empty;
            switch (status)
            {
                // OperationalStateUnknown shares the same text as Uninitialized.
                case AdapterStateValues.OperationalStateUnknown:
                    s = "Nicht initialisiert"; break;
                case AdapterStateValues.Uninitialized:
                    s = "Nicht initialisiert"; break;
                case AdapterStateValues.Disconnected:
                    s = "Nicht verbunden"; break;
                case AdapterStateValues.ConnectingCantGetConfiguration:
                    s = "Keine korrekte IP Addresse"; break;
                case AdapterStateValues.ConnectedWithWorkingInternet:
                    s = "Verbunden"; break;
                case AdapterStateValues.Disabled:
                    s = "Deaktiviert"; break;
                case AdapterStateValues.NotPresent:
                    s = "Aktuell nicht erkannt"; break;
                case AdapterStateValues.Removed:
                    s = "Adapter wurde entfernt"; break;
                // Every value not listed above ends here, including numeric values cast to the
                // enum that name no member.
                default:
                    s = "Unbekannt"; 
                    break;
            }
            return s;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = string.Empty;
            if (value == null)
            {
                return s;
            }
            // Only this exact enum type is converted; other types give the empty string, unlike
            // the static method's fallback.
            if (value is Welvetro.MInfraIS2.Info.AdapterStateValues)
            {
                AdapterStateValues i = (AdapterStateValues)value;
                s = NetworkAdapterStatus2String(i);
            }
            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The status text is passed back unchanged and is not parsed into an
            // AdapterStateValues.
            return value;
        }
    }
}
