using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterWLAN2": WLAN-Daten des Routers (Title: {0} = Routermodell).
    /// </summary>
    public class WizConnectionLocPageCnfRouterWLAN2 : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterWLAN2()
        {
            this["StackTitle"] = "WLAN-Daten";
            this["Title"] = "WLAN-Daten Ihres {0}";
            this["Error_NoSSID"] = "Bitte geben Sie den Namen des Funknetzwerks (SSID) ein.";
            this["Error_WrongSSIDInput"] = "Der Name des Funknetzwerks (SSID) enthält ungültige Zeichen.";
            this["Error_NoKey"] = "Bitte geben Sie den WLAN-Schlüssel ein.";
            this["Error_KeyTooShort"] = "Der WLAN-Schlüssel ist zu kurz. Für WPA oder WPA2 sind mindestens 8 Zeichen erforderlich.";
            this["Error_KeyTooLong"] = "Der WLAN-Schlüssel ist zu lang. Für WPA oder WPA2 sind höchstens 63 Zeichen erlaubt.";
            this["Error_InvalidKey"] = "Der WLAN-Schlüssel enthält ungültige Zeichen.";
            this["Error_InvalidWEPKey"] = "Der WLAN-Schlüssel hat eine falsche Länge. Für WEP sind 5 oder 13 Zeichen oder 10 oder 26 hexadezimale Zeichen (0-9, A-F) erforderlich.";
        }
    }
}
