/*
 * Chooses the image shown for a network device. A non-zero icon index from the device's user info
 * is tried first, unless the device is a TR064Router. Otherwise the device type, and then a fixed
 * series of device flags, decide. unknownDeviceNull controls whether a device of an unlisted type
 * gets the unknown-device image or null.
 */
using System;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVTR064RouterType = MVShared.View.Helper.TR64RouterType;

namespace MVShared.View.ValueConverter
{
    public class HelperNetworkDevice2ImageEnum
    {
        /// <summary>
        /// nwd is dereferenced without a check, so it must not be null.
        /// </summary>
        public static ImagesEnum? NetworkDevice2ImageEnum(VMDNetworkDevice nwd, bool unknownDeviceNull)
        {
            ImagesEnum? retVal = null;
			// Records whether the user-info index produced an image; only then are the type rules
			// skipped.
			bool iconFound = false;

			// Ticket 127 - Versuch mit speziellen Icons in UsrInfo
			if (nwd.UserInfoIconIndex != 0 && nwd.Type != MVNetworkDeviceType.TR064Router)
			{
				ImagesEnum? uiRetVal = NetworkDeviceUserInfoIconHelper.GetImageFromIconIndex(nwd.UserInfoIconIndex);
				if (uiRetVal.HasValue)
				{
					retVal = uiRetVal;
					iconFound = true;
				}
				// Falls kein Icon gesondert in UsrInfo(6) definiert, wird nach Default Icon-Regeln vorgegangen
			}

			if (!iconFound)
			{
				if (retVal == null)
				{

					// For address and name entries the checks run in this order and the first true
					// flag wins, so a device flagged both UPnPIsPrinter and UPnPIsRouter gets
					// Drucker_26. Several model flags map to the same image.
					if (nwd.Type == MVNetworkDeviceType.DynIPv4Address || nwd.Type == MVNetworkDeviceType.DNSName)
					{
						if (nwd.UPnPIsFritzBox7170)
						{
							retVal = ImagesEnum.AVMRouter_32_7170;
						}
						else if (nwd.UPnPIsFritzBox3170)
						{
							retVal = ImagesEnum.AVMRouter_32_7170;
						}
						else if (nwd.UPnPIsFritzBox3270)
						{
							retVal = ImagesEnum.AVMRouter_32_7270;
						}
						else if (nwd.UPnPIsFritzBox7270)
						{
							retVal = ImagesEnum.AVMRouter_32_7270;
						}
						else if (nwd.UPnPIsFritzBox7390)
						{
							retVal = ImagesEnum.AVMRouter_32_7390;
						}
						else if (nwd.UPnPIsFritzBox3370)
						{
							retVal = ImagesEnum.AVMRouter_32_7390;
						}
						else if (nwd.UPnPIsPrinter)
						{
							retVal = ImagesEnum.Drucker_26;
						}
						else if (nwd.UPnPIsRouter)
						{
							retVal = ImagesEnum.ModemRouter_14;
						}
						else if (nwd.IsSpeedportW100Repeater == true)
						{
							retVal = ImagesEnum.Repeater_w100_130;
						}
						else if (nwd.IsSpeedportLTERouter == true)
						{
							retVal = ImagesEnum.Router_32_LTE;
						}
						else if (nwd.IsSpeedportLTE2_Router == true)
						{
							retVal = ImagesEnum.Router_32_LTE2;
						}
						else if (nwd.IsFritzBox == true)
						{
							retVal = ImagesEnum.ModemRouter_14;
						}
						else if (nwd.IsLGNAS == true)
						{
							retVal = ImagesEnum.LGNas_32;
						}
						else if (nwd.IsSpeedphone700 == true)
						{
							retVal = ImagesEnum.Speedfon700_32;
						}
						else if (nwd.HttpInfo != null && nwd.HttpInfo.HttpNetworkDeviceType != MVNetworkDeviceHTTPDeviceType.Unknown)
						{
							if (nwd.HttpInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge ||
								nwd.HttpInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_MediaReceiverAdapter ||
								nwd.HttpInfo.HttpNetworkDeviceType == MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_RouterAdapter)
							{
								retVal = ImagesEnum.Bridge_32b_w100;
							}
							else
							{
								retVal = ImagesEnum.Computer_12;
							}
						}
						else
						{
							retVal = ImagesEnum.Computer_12;
						}
					}
					else if (nwd.Type == MVNetworkDeviceType.WLanBridge)
					{
						// Any of the three W102 flags picks the bridge image; other WLAN bridges
						// use ModemRouter_14.
						if (nwd.IsSpeedportW102Basis || 
                            nwd.IsSpeedportW102Bridge || 
                            nwd.IsSpeedportW102WLANAdapter)
						{
							retVal = ImagesEnum.Bridge_32_w102;
						}
						else
						{
							retVal = ImagesEnum.ModemRouter_14;
						}
					}
					else if (nwd.Type == MVNetworkDeviceType.HomePlug)
					{
						retVal = ImagesEnum.PowerLan_301;
					}
					else if (nwd.Type == MVNetworkDeviceType.Router)
					{
						retVal = ImagesEnum.ModemRouter_14;
					}
					else if (nwd.Type == MVNetworkDeviceType.TR064Router)
					{
						// A known router subtype is mapped by TR64RouterTypeHelper; Unknown falls
						// back to ModemRouter_14, as for a plain Router.
						if (nwd.TR64RouterType != MVTR064RouterType.Unknown)
						{
							retVal = TR64RouterTypeHelper.GetImagesEnum4TR64RouterType(nwd.TR64RouterType);
						}
						else
						{
							retVal = ImagesEnum.ModemRouter_14;
						}
					}
					else if (nwd.Type == MVNetworkDeviceType.ComputerExtended)
					{
						retVal = ImagesEnum.Eigener_Computer_12a;
					}
					else if (nwd.Type == MVNetworkDeviceType.Unknown)
					{
						retVal = ImagesEnum.UnbekanntesNetzwerkgeraet1_38a;
					}
					else if (unknownDeviceNull == false)
					{
						retVal = ImagesEnum.UnbekanntesNetzwerkgeraet1_38a;
					}
					else
					{
						retVal = null;
					}
				}
			}

            return retVal;
        }
    }
}
