/*
 * Turns router state into German display text or WPF Visibility for data bindings. Each class
 * pairs a public static mapping method with an IValueConverter. VMDRouter also calls the static
 * methods directly for connection status, uptime and WLAN beacon. Convert handles only its
 * expected input type and returns an empty string (or Visible) for null or any other type, while
 * ConvertBack hands the value back unchanged. String mappings match exact, case-sensitive values
 * and fall back to a generic text for anything else, including null. The Visibility alias ties
 * that name to the WPF enum within this file.
 */
using System;
using System.Windows.Data;
using Welvetro.MInfraIS2.Info;
using MCommon;
using MVShared.MView;
using System.Windows;
using Visibility = System.Windows.Visibility;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// Describes a router's internet connection state in German.
    /// </summary>
    public class ConverterTR64RouterConnectionStatus2String : IValueConverter
    {
        /// <summary>
        /// A null router gives null here, unlike Convert, which gives an empty string. The WAN type
        /// checks run before the status switch, so a router on mobile or Ethernet WAN gets the
        /// WAN-type text whatever its Connection_Status is; mobile is tested first.
        /// </summary>
        public static string TR64RouterConnectionStatus2String(CMIOB_TR64Router router)
        {
            if (router == null)
                return null;

            RTR_CONNECTION_STATUS strRouterStatus = router.Connection_Status;
            string result = string.Empty;

            // Check whether the router uses an mobile wan
            if (TR064RouterHelper.IsRouterUsingMobileWAN(router))
                return "Die Internetverbindung wird über den Mobilen UMTS-Stick hergestellt.";

            // Check whether the router uses an external modem
            if (TR064RouterHelper.IsRouterUsingEthernetWAN(router))
                return "Die Internetverbindung wird über ein externes Modem hergestellt.";


            // Each known status has its own text except the two disconnect states, which share
            // one. UnknownState and any unlisted value share the default text.
            switch (strRouterStatus)
            {
                // Not initialized
                case RTR_CONNECTION_STATUS.NoInterNetConfig:
                    result = "In Ihrem Router wurden noch keine Internet-Zugangsdaten eingegeben.";
                    break;

                // Connecting
                case RTR_CONNECTION_STATUS.Connecting:
                    result = "Die Internetverbindung über den Router wird hergestellt.";
                    break;

                // PhShake
                case RTR_CONNECTION_STATUS.ExecutePHShake:
                    result= "Die Internet-Authentifizierung über den Router läuft.";
                    break;

                // Connected
                case RTR_CONNECTION_STATUS.Connected:
                    result = "Die Internetverbindung über den Router ist hergestellt.";
                    break;

                // Disconnecting
                case RTR_CONNECTION_STATUS.PendingDisconnect:
                case RTR_CONNECTION_STATUS.Disconnecting:
                    result = "Die Internetverbindung über den Router wird getrennt.";
                    break;

                // Disconnected
                case RTR_CONNECTION_STATUS.Disconnected:
                    result = "Ihr Router ist zur Zeit nicht mit dem Internet verbunden.";
                    break;

                // Unknown router status
                case RTR_CONNECTION_STATUS.UnknownState:
                default:
                    result = "Ihr Router befindet sich in einem unbekannten Verbindungsstatus.";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Takes the whole CMIOB_TR64Router, not just its status, because the WAN type checks need
        /// the router object. Any other value type yields an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is CMIOB_TR64Router)
            {
                CMIOB_TR64Router router = (CMIOB_TR64Router)value;

                result = TR64RouterConnectionStatus2String(router);
            }

            return result;
        }

        /// <summary>
        /// One-way converter: the value is returned as is, with no reverse mapping.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }


    /// <summary>
    /// Maps TR-064 last-connection error codes to German messages.
    /// </summary>
    public class ConverterTR64RouterLastConnectionError2String : IValueConverter
    {
        /// <summary>
        /// Matches the exact code string. Null, differently cased or unlisted codes all give the
        /// generic unknown-error text.
        /// </summary>
        public static string TR64RouterLastConnectionError2String(string strTR64LastConnectionError)
        {
            string result = string.Empty;

            switch (strTR64LastConnectionError)
            {
                case "ERROR_NONE":
                    result = "Es liegt kein Fehler vor.";
                    break;
                case "ERROR_ISP_TIME_OUT":
                    result= "Die Verbindung konnte nicht hergestellt werden (Zeitüberschreitung).";
                    break;
                case "ERROR_COMMAND_ABORTED":
                    result = "Der Verbindungsaufbau wurde abgebrochen.";
                    break;
                case "ERROR_NOT_ENABLED_FOR_INTERNET":
                    result = "Die Voraussetzungen für einen Verbindungsaufbau sind nicht erfüllt (für den Internetzugang nicht freigeschaltet).";
                    break;
                case "ERROR_BAD_PHONE_NUMBER":
                    result = "Ungültige Anwahlnummer";
                    break;
                case "ERROR_USER_DISCONNECT":
                    result = "Der Verbindungsversuch wurde vom Benutzer unterbrochen.";
                    break;
                case "ERROR_ISP_DISCONNECT":
                    result = "Die Verbindung wurde vom Provider getrennt.";
                    break;
                case "ERROR_IDLE_DISCONNECT":
                    result = "Die Verbindung ist nach verstreichen des gewünschten Zeitintervalls getrennt worden.";
                    break;
                case "ERROR_FORCED_DISCONNECT":
                    result = "Die Verbindung wurde getrennt.";
                    break;
                case "ERROR_SERVER_OUT_OF_RESOURCES":
                    result = "Aufgrund eines technischen Problems ist der Zugang zum Internet derzeit nicht möglich (keine Resourcen mehr verfügbar).";
                    break;
                case "ERROR_RESTIRCTED_LOGON_HOURS":
                    result = "Das Zugang ist zu dieser Stunde nicht möglich bzw. gesperrt.";
                    break;
                case "ERROR_ACCOUNT_DISABLED":
                    result = "Die Zugangsdaten sind deaktiviert.";
                    break;
                case "ERROR_ACCOUNT_EXPIRED":
                    result = "Die Zugangsdaten sind nicht mehr gültig.";
                    break;
                case "ERROR_PASSWORD_EXPIRED":
                    result = "Das Passwort ist nicht mehr gültig.";
                    break;
                case "ERROR_AUTHENTICATION_FAILURE":
                    result = "Die Anmeldung war nicht erfolgreich.";
                    break;
                case "ERROR_NO_DIALTONE":
                    result = "Die Leitung ist gestört (kein Wählton).";
                    break;
                case "ERROR_NO_CARRIER":
                    result = "Die Leitung ist gestört (kein Träger).";
                    break;
                case "ERROR_ANSWER":
                    result = "Die Leitung ist gestört (keine Antwort).";
                    break;
                case "ERROR_LINE_BUSY":
                    result = "Die Leitung ist besetzt.";
                    break;
                case "ERROR_UNSUPPORTED_BITSPERSECOND":
                    result = "Die Leitung ist gestört (Geschwindigkeit nicht unterstützt).";
                    break;
                case "ERROR_TOO_MANY_LINE_ERRORS":
                    result = "Die Leitung ist gestört (zu viele Übertragungsprobleme).";
                    break;
                case "ERROR_IP_CONFIGURATION":
                    result = "Die Verbindung kann nicht hergestellt werden (falsche bzw. nicht passende IP-Konfiguration).";
                    break;
                default:
                    result = "Es ist ein unbekannter Fehler aufgetreten.";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Non-string values give an empty string, not the unknown-error text that the static
        /// method returns for unlisted strings.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string strLastConnectionError = (string)value;

                result = TR64RouterLastConnectionError2String(strLastConnectionError);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    /// <summary>
    /// Formats a WAN uptime given in seconds as German day and hh:mm:ss text.
    /// </summary>
    public class ConverterTR64RouterUptime2String : IValueConverter
    {
        /// <summary>
        /// Multiplying seconds by 1000*1000*10 gives TimeSpan ticks, at 10^7 per second. For
        /// example, 90061 s is 1 day, 1 h, 1 min and 1 s and yields "1 Tg 01:01:01 hh:mm:ss". An
        /// input of 0 yields "00:00:00 hh:mm:ss". The " hh:mm:ss" suffix is appended in every case.
        /// </summary>
        public static string TR64RouterUptime2String(long lTR64Uptime)
        {
            string result = string.Empty;

            if (lTR64Uptime != 0)
            {
                TimeSpan ts = new TimeSpan(lTR64Uptime * 1000 * 1000 * 10);

                if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
                {
                    result = "00:00:00";
                }
                else
                {
                    result = string.Empty;

                    // The day part appears only when at least one whole day has passed. Hours,
                    // minutes and seconds are each padded to two digits.
                    if (ts.Days > 0)
                        result += (ts.Days) + " Tg ";

                    result += (ts.Hours).ToString().PadLeft(2, '0') + ":";
                    result += (ts.Minutes).ToString().PadLeft(2, '0') + ":";
                    result += (ts.Seconds).ToString().PadLeft(2, '0');
                }
            }
            else
                result = "00:00:00";

            result += " hh:mm:ss";

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Only a boxed long is formatted. A boxed int or any other numeric type fails the type
        /// test and gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is long)
            {
                long lUptime = (long)value;

                result = TR64RouterUptime2String(lUptime);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }


    /// <summary>
    /// Maps TR-064 WLAN beacon types to encryption names: Basic shows as WEP, 11i as WPA2, and
    /// WPAand11i as both.
    /// </summary>
    public class ConverterTR64WLANBeacon2String : IValueConverter
    {
        /// <summary>
        /// Null or unlisted beacon values give "Unbekannt". VMDRouter stores this result in
        /// WLANBeacon.
        /// </summary>
        public static string TR64WLANBeacon2String(string TR64Beacon)
        {
            string result;

            switch (TR64Beacon)
            { 
                case "None":
                    result = "Keine";
                    break;
                case "Basic":
                    result = "WEP";
                    break;
                case "WPA":
                    result = "WPA";
                    break;
                case "11i":
                    result = "WPA2";
                    break;
                case "WPAand11i":
                    result = "WPA und WPA2";
                    break;
                default:
                    result = "Unbekannt";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Only string input is mapped; any other type gives an empty string rather than
        /// "Unbekannt".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string TR64Beacon = (string)value;

                result = TR64WLANBeacon2String(TR64Beacon);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }


    //***************************************************************************
    // Hybrid

    public class ConverterRouterHybridSIMStatus2String : IValueConverter
    {
        /// <summary>
        /// Maps the hybrid router's SIM status to a German hint. Invalid and PUKRequired tell the
        /// user to enter the PIN or PUK in the router's configuration interface. Any unlisted
        /// value, including null, gets a generic SIM-problem text.
        /// </summary>
        public static string RouterHybridSIMStatus2String(string SIMStatus)
        {
            string result;

            switch (SIMStatus)
            {
                case "Valid":
                    result = "Die SIM-Karte ist in Ordnung.";
                    break;
                case "Invalid":
                    result = "Die PIN-Eingabe in der Konfigurationsoberflaeche des Routers ist nötig.";
                    break; 
                case "PUKRequired":
                    result = "Die PUK_Eingabe in der Konfigurationsoberflaeche des Routers ist nötig.";
                    break;
                case "NoCard":
                    result = "Die SIM-Karte ist nicht in den Router eingesetzt.";
                    break;
                case "SIMPermanentlyBlocked":
                    result = "Die SIM-Karte ist dauerhaft gesperrt.";
                    break;
                default:
                    result = "Es existiert ein Problem mit der SIM-Karte.";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Used for the SIMStatus string that FillFromCMIOB_HybridRouter copies from LTE_Data;
        /// non-string input gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string SIMStatus = (string)value;

                result = RouterHybridSIMStatus2String(SIMStatus);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    public class ConverterRouterHybridLTEStatus2String : IValueConverter
    {
        /// <summary>
        /// Only AvailableService maps to "OK". LimitedService, LimitedRegionalService and
        /// ServiceSleep share one text, NoService has its own, and anything else is "Unbekannt".
        /// </summary>
        public static string RouterHybridLTEStatus2String(string LTEServiceStatus)
        {
            string result;

            switch (LTEServiceStatus)
            {
                case "NoService":
                    result = "Kein LTE verfuegbar.";
                    break;
                case "LimitedService":
                    result = "Kein LTE-Zugriff möglich.";
                    break;
                case "AvailableService":
                    result = "OK";
                    break;
                case "LimitedRegionalService":
                    result = "Kein LTE-Zugriff möglich.";
                    break;
                case "ServiceSleep":
                    result = "Kein LTE-Zugriff möglich.";
                    break;
                default:
                    result = "Unbekannt";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Non-string input gives an empty string, not "Unbekannt".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string LTEServiceStatus = (string)value;

                result = RouterHybridLTEStatus2String(LTEServiceStatus);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    public class ConverterRouterHybridBondingStatus2String : IValueConverter
    {
        /// <summary>
        /// Only the exact value "Online" counts as success. Every other value, including null and
        /// other casings, gives the failure text.
        /// </summary>
        public static string RouterHybridBondingStatus2String(string BondingStatus)
        {
            string result;

            switch (BondingStatus)
            {
                case "Online":
                    result = "Die Hybrid-Verbindung ist erfolgreich hergestellt.";
                    break;
                default:
                    result = "Die Hybrid-Verbindung kann nicht hergestellt werden.";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Non-string input gives an empty string rather than the failure text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string BondingStatus = (string)value;

                result = RouterHybridBondingStatus2String(BondingStatus);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    public class ConverterRouterHybridBondingMode2String : IValueConverter
    {
        /// <summary>
        /// Maps the tunnel bonding mode to a German label. LTE and LTEDSL are the same values
        /// FillFromCMIOB_HybridRouter checks before it subtracts the LTE rate.
        /// </summary>
        public static string RouterHybridBondingMode2String(string BondingMode)
        {
            string result;

            switch (BondingMode)
            {
                case "NonTunnel":
                    result = "Keine Hybrid-Verbindung.";
                    break;
                case "LTE":
                    result = "Hybrid-Verbindung über LTE.";
                    break;
                case "DSL":
                    result = "Hybrid-Verbindung über DSL.";
                    break;
                case "LTEDSL":
                    result = "Hybrid-Verbindung über DSL und LTE.";
                    break;
                default:
                    result = "Unbekannte Hybrid-Verbindung.";
                    break;
            }

            return result;
        }

        #region IValueConverter Member

        /// <summary>
        /// Non-string input gives an empty string; an unlisted string gives the unknown-connection
        /// text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            if (value == null)
                return result;

            if (value is string)
            {
                string BondingMode = (string)value;

                result = RouterHybridBondingMode2String(BondingMode);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }


    /// <summary>
    /// Decides from a VMDRouter's hybrid flag and access mode whether a bound element is shown or
    /// collapsed.
    /// </summary>
    public class ConverterTR64WANAccessMode2Visibility : IValueConverter
    {
        /// <summary>
        /// Checks run in order and the first match wins: a null router, the hybrid flag and DSL all
        /// give Visible; Ethernet or mobile WAN give Collapsed; an unrecognized mode falls back to
        /// Visible. Because DSL is tested first, a mode that also matched another helper would stay
        /// Visible. The string overloads of the helpers are used, so only the copied WANAccessMode
        /// is needed.
        /// </summary>
        public static Visibility TR64WANAccessMode2Visibility(VMDRouter router)
        {
            if (router == null)
                return Visibility.Visible;

            // Hybrid Router
            if (router.IsHybridTR64Router)
                return Visibility.Visible;

            // Check whether the router uses DSL
            if (TR064RouterHelper.IsRouterUsingDSLWAN(router.WANAccessMode))
                return Visibility.Visible;

            // Check whether the router uses an external modem
            if (TR064RouterHelper.IsRouterUsingEthernetWAN(router.WANAccessMode))
                return Visibility.Collapsed;

            // Check whether the router uses an mobile wan
            if (TR064RouterHelper.IsRouterUsingMobileWAN(router.WANAccessMode))
                return Visibility.Collapsed;

            return Visibility.Visible;
        }

        #region IValueConverter Member

        /// <summary>
        /// Bound to the VMDRouter object itself, not to one property. Null or any other type gives
        /// Visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility result = Visibility.Visible;

            if (value == null)
                return result;

            if (value is VMDRouter)
            {
                VMDRouter router = (VMDRouter)value;

                result = TR64WANAccessMode2Visibility(router);
            }

            return result;
        }

        /// <summary>
        /// One-way converter: the value is returned unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

}
