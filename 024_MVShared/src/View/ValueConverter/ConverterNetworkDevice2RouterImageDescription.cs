/*
 * A one-way WPF value converter that turns a network device row into the display name of its
 * default-gateway router. Convert answers only for a VMDNetworkDevice that is first in its group.
 * It checks the gateway's properties in a fixed priority order and returns the first name that
 * applies, ending with the gateway's own Name. The static RouterModelType2Name separately maps an
 * InfoRouterType to fixed model text and is not called by Convert.
 */
using System;
using System.Windows.Data;
using Welvetro.MInfraIS2.Info;
using MVShared.MView;
using MVShared.View.Helper;
using MCommon.Helper;

namespace MVShared.View.ValueConverter
{
    public class ConverterNetworkDevice2RouterImageDescription : IValueConverter
    {
        #region IValueConverter Member

        /// <summary>
        /// Returns null for any type with no text, including the explicit empty cases near the end.
        /// Several enum members share one text: the plain, _25_Cent and Vx variants of a model give
        /// the same string. SpeedportW722VTypC and SpeedportW722VTypD produce the 723V Typ A and
        /// Typ B texts.
        /// </summary>
        public static string RouterModelType2Name(InfoRouterType infoRouterType)
        {
            string description = null;

            switch (infoRouterType)
            {
                case InfoRouterType.SpeedportW500V:
                case InfoRouterType.SpeedportW500V_25_Cent:
                    description = "Speedport W 500V";
                    break;

                case InfoRouterType.SpeedportW501V:
                    description = "Speedport W 501V";
                    break;

                case InfoRouterType.SpeedportW700V:
                    description = "Speedport W 700V";
                    break;

                case InfoRouterType.SpeedportW701V:
                    description = "Speedport W 701V";
                    break;

                case InfoRouterType.SpeedportW900V:
                    description = "Speedport W 900V";
                    break;

                case InfoRouterType.SpeedportW901V:
                    description = "Speedport W 901V";
                    break;

                case InfoRouterType.Speedport500:
                    description = "Speedport 500V";
                    break;

                case InfoRouterType.SpeedportW500Vx:
                    description = "Speedport W 500V";
                    break;

                case InfoRouterType.SpeedportW501Vx:
                    description = "Speedport W 501V";
                    break;

                case InfoRouterType.SpeedportW700Vx:
                    description = "Speedport W 700V";
                    break;

                case InfoRouterType.SpeedportW701Vx:
                    description = "Speedport W 701V";
                    break;

                case InfoRouterType.SpeedportW900Vx:
                    description = "Speedport W 900V";
                    break;

                case InfoRouterType.SpeedportW901Vx:
                    description = "Speedport W 901V";
                    break;

                case InfoRouterType.SpeedportW502VTypA:
                    description = "Speedport W 502V Typ A";
                    break;

                case InfoRouterType.SpeedportW502VTypB:
                    description = "Speedport W 502V Typ B";
                    break;

                case InfoRouterType.SpeedportW502VTypC:
                    description = "Speedport W 502V Typ C";
                    break;

                case InfoRouterType.SpeedportW720V:
                    description = "Speedport W 720V";
                    break;

                case InfoRouterType.SpeedportW920V:
                    description = "Speedport W 920V";
                    break;

                case InfoRouterType.SpeedportW721V:
                    description = "Speedport W 721V";
                    break;

                case InfoRouterType.SpeedportW303VTypA:
                    description = "Speedport W 303V Typ A";
                    break;

                case InfoRouterType.SpeedportW303VTypB:
                    description = "Speedport W 303V  Typ B";
                    break;



                case InfoRouterType.SpeedportW503VTypA:
                    description = "Speedport W 503V Typ A";
                    break;

                case InfoRouterType.SpeedportW503VTypB:
                    description = "Speedport W 503V Typ B";
                    break;

                case InfoRouterType.SpeedportW502VTypA_25_Cent:
                    description = "Speedport W 502V Typ A";
                    break;

                case InfoRouterType.SpeedportW502VTypB_25_Cent:
                    description = "Speedport W 502V Typ B";
                    break;

                case InfoRouterType.SpeedportW502VTypC_25_Cent:
                    description = "Speedport W 502V Typ C";
                    break;
                
                case InfoRouterType.SpeedportW720V_25_Cent:
                    description = "Speedport W 720V";
                    break;

                case InfoRouterType.SpeedportW722V:
                    description = "Speedport W 722V";
                    break;

                case InfoRouterType.SpeedportW503VTypC:
                    description = "Speedport W 503V Typ C";
                    break;

                case InfoRouterType.SpeedportW722VTypA:
                    description = "Speedport W 722V Typ A";
                    break;

                case InfoRouterType.SpeedportW722VTypB:
                    description = "Speedport W 722V Typ B";
                    break;

                case InfoRouterType.SpeedportW504VTypA:
                    description = "Speedport W 504V Typ A";
                    break;

                case InfoRouterType.SpeedportW504VTypB:
                    description = "Speedport W 504V Typ B";
                    break;

                case InfoRouterType.SpeedportW722VTypC:
                    description = "Speedport W 723V Typ A";
                    break;

                case InfoRouterType.SpeedportW722VTypD:
                    description = "Speedport W 723V Typ B";
                    break;

                case InfoRouterType.SpeedportW921VTypA:
                    description = "Speedport W 921V Typ A";
                    break;



                // These cases leave description null, so the caller receives null just as for an
                // unlisted value.
                case InfoRouterType.Unknown:
                        break;
                    case InfoRouterType.OtherVendorRouter:
                        break;
                    case InfoRouterType.SpeedportW920V_2_2_011_:
                        break;
                    case InfoRouterType.NonSpeedportRouter:
                    break;
                case InfoRouterType.SpeedportLTE:
                        break;
                    case InfoRouterType.SpeedportLTE2:
                    break;
            }

            return description;
        }

        /// <summary>
        /// Returns null in every case not handled below: a null value, a value that is not a
        /// VMDNetworkDevice, or a device that is not first in its group. Only the group's first row
        /// shows a router name.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is VMDNetworkDevice)
            {
                VMDNetworkDevice obj = (VMDNetworkDevice)value;

                if (obj.IsFirstElementInGroup)
                {
                    // Without a default gateway there is no router to name.
                    if (obj.OnlyComputerExtDefaultGW == null)
                        return null;

                    // A TR064 router that reports a non-empty model name wins over every other
                    // check. Its name passes through StringHelper.CoerceText before display.
                    if ((obj.OnlyComputerExtDefaultGW.Type == MVNetworkDeviceType.TR064Router) &&
                        !String.IsNullOrEmpty(obj.OnlyComputerExtDefaultGW.DefaultGWRouterModelName))
                        return StringHelper.CoerceText(obj.OnlyComputerExtDefaultGW.DefaultGWRouterModelName);

                    // The model-specific UPnP flags are checked before the generic IsFritzBox
                    // flag, so a gateway with both UPnPIsFritzBox7390 and IsFritzBox shows
                    // FritzBox7390Name. If several specific flags are set, the first one in this
                    // sequence decides.
                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox3170)
                        return IPMacHelper.FritzBox3170Name;

                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox3270)
                        return IPMacHelper.FritzBox3270Name;

                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox7170)
                        return IPMacHelper.FritzBox7170Name;

                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox7270)
                        return IPMacHelper.FritzBox7270Name;

                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox7390)
                        return IPMacHelper.FritzBox7390Name;

                    if (obj.OnlyComputerExtDefaultGW.UPnPIsFritzBox3370)
                        return IPMacHelper.FritzBox3370Name;

                    // Catches gateways flagged by the generic check but matching none of the model
                    // flags above.
                    if (obj.OnlyComputerExtDefaultGW.IsFritzBox)
                        return IPMacHelper.FritzBoxName;

                    // The LTE checks come after all FritzBox checks, so a gateway carrying both
                    // kinds of flag is named by its FritzBox flag.
                    if (obj.OnlyComputerExtDefaultGW.IsSpeedportLTERouter)
                        return IPMacHelper.SpeedportLTERouterName;

                    if (obj.OnlyComputerExtDefaultGW.IsSpeedportLTE2_Router)
                        return IPMacHelper.SpeedportLTE2_RouterName;
                    
                    // Fallback for a gateway that matched nothing above: its own Name, passed
                    // through CoerceText like the TR064 model name.
                    return StringHelper.CoerceText(obj.OnlyComputerExtDefaultGW.Name);
                }

            }

            return null;
        }

        /// <summary>
        /// Always throws, so this converter only works in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
