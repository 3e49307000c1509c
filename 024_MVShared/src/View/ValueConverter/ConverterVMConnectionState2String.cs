/*
 * One-way converter that reads ConnState from a VMDConnection and returns a German status text, so
 * the binding value must be the whole connection object. Null, other types, None and unlisted
 * states give the empty string, and ConvertBack returns its value unchanged.
 */
using System;
using System.Windows.Data;
using MVShared.MView;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Konvertiert einen Verbindungsstatus vom Typ VMConnectionState in ein String
    /// </summary>
    public class ConverterVMConnectionState2String : IValueConverter
    {
        /// <summary>
        /// Konvertiert den Verbindungsstatus einer VMDConnection in ein String
        /// </summary>
        /// <param name="value">VMDConnection</param>
        /// <param name="targetType">string</param>
        /// <param name="parameter">keiner</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = String.Empty;
            if (value == null)
            {
                return s;
            }
            // A binding that supplies a VMConnectionState value directly fails this type test and
            // yields the empty string.
            if (value is VMDConnection)
            {
                VMDConnection i = (VMDConnection)value;
                switch (i.ConnState)
                {
                    // None is handled the same as the default, leaving the empty string.
                    case VMConnectionState.None:
                        break;
                    case VMConnectionState.WaitingForIP:
                        {
                            s = "IP-Adressen werden ermittelt";
                        } break; 
                    case VMConnectionState.L2MediaWLanDown:
                        {
                            s = "Netzkabel entfernt";
                        } break; 
                    case VMConnectionState.Connected:
                        {
                            s = "Verbunden";
                        } break; 
                    case VMConnectionState.Disconnected:
                        {
                            s = "Nicht verbunden";
                        } break; 
                    default:
                        break;
                }
            }
            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The status text is passed back unchanged rather than being turned into a connection.
            return value;
        }
    }
}
