using System;

namespace Welvetro.MSystemHlp.UPnP
{
    /// <summary>
    /// Classifies a UPnP device by the standard device type URN (urn:schemas-upnp-org:device:Kind:n).
    /// </summary>
    public static class UPnPDeviceClassification
    {
        public static UPnPDeviceType GetDeviceType(string deviceTypeUri)
        {
            string[] parts = (deviceTypeUri ?? string.Empty).Split(':');
            string kind = parts.Length >= 4 && parts[2] == "device" ? parts[3] : string.Empty;
            switch (kind)
            {
                case "InternetGatewayDevice":
                    return UPnPDeviceType.Router;
                case "Printer":
                    return UPnPDeviceType.Printer;
                case "MediaRenderer":
                    return UPnPDeviceType.MediaRenderer;
                case "MediaServer":
                    return UPnPDeviceType.MediaServer;
                default:
                    return UPnPDeviceType.Unknown;
            }
        }
    }
}
