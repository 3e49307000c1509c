using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfWLANWPS": WPS-Einrichtung (TitleWSSID: {0} = SSID).
    /// </summary>
    public class WizConnectionLocPageCnfWLANWPS : ResourceDictionary
    {
        public WizConnectionLocPageCnfWLANWPS()
        {
            this["StackTitle"] = "WPS";
            this["TitleWSSID"] = "WPS-Verbindung mit \"{0}\"";
            this["Error_NotSupported"] = "WPS wird auf diesem Rechner nicht unterstützt.";
            this["Error_WPSAPNotDiscovered"] = "Es wurde kein Router mit aktiviertem WPS gefunden. Bitte drücken Sie die WPS-Taste an Ihrem Router.";
            this["Error_DeviceNotDiscovered"] = "Der Router wurde nicht gefunden.";
            this["Error_DeviceRemoved"] = "Die Verbindung zum Router ist abgebrochen.";
            this["Error_WlanApi"] = "Der WLAN-Adapter meldet einen Fehler.";
            this["Error_TimeOut"] = "Die Zeit für die WPS-Einrichtung ist abgelaufen.";
            this["Error_PushButtonNotPressed"] = "Die WPS-Taste am Router wurde nicht gedrückt.";
            this["Error_ConfigFail"] = "Die WPS-Einrichtung ist fehlgeschlagen.";
            this["ErrorUndef"] = "Ein unbekannter Fehler ist aufgetreten.";
        }
    }
}
