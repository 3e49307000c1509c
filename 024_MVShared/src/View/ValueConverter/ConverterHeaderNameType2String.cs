/*
 * One-way converter that maps a VMConnectionType to a German heading for a connection group. Null,
 * values of other types, None and unlisted members all give the empty string, and ConvertBack
 * returns its value unchanged.
 */
using System;
using System.Windows.Data;
using MVShared.MView;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Konvertiert einen Verbindungstyp vom Typ VMConnectionType in ein String
    /// </summary>
    public class ConverterHeaderNameType2String : IValueConverter
    {
        /// <summary>
        /// Konvertiert einen Verbindungstyp in einen Überschrift-String
        /// </summary>
        /// <param name="value">VMConnectionType: LAN, WLAN, RAS, etc.</param>
        /// <param name="targetType">string</param>
        /// <param name="parameter">keiner</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result starts empty and each matching case appends exactly once, so a listed
            // type yields exactly its heading.
            string s = String.Empty;
            if (value == null)
            {
                return s;
            }
            if (value is VMConnectionType)
            {
                VMConnectionType i = (VMConnectionType)value;
                switch (i)
                {
                    // None is handled the same as the default, leaving the empty string.
                    case VMConnectionType.None:
                        break;
                    case VMConnectionType.LAN:
                        {
                            s += "Lokales Netzwerk (LAN)";
                        } break; 
                    case VMConnectionType.WLANProfile:
                        {
                            s += "WLAN Verbindungen";
                        } break;
                    case VMConnectionType.WLANBssid:
                        {
                            s += "Funknetzwerke";
                        } break;
                    case VMConnectionType.RAS:
                        {
                            s += "Einwahlverbindungen";
                        } break; 
                    default:
                        break;
                }
            }
            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The heading text is returned as is; it is not parsed back into a VMConnectionType.
            return value;
        }
    }
}
