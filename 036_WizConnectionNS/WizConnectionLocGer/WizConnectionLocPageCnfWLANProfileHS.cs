using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfWLANProfileHS": Hotspot-Profil (Title: {0} = SSID; Schlüsselprüfung VMLWlanHelper).
    /// </summary>
    public class WizConnectionLocPageCnfWLANProfileHS : ResourceDictionary
    {
        public WizConnectionLocPageCnfWLANProfileHS()
        {
            this["StackTitle"] = "Hotspot-Profil";
            this["StackTitleCreate"] = "Hotspot-Profil anlegen";
            this["StackTitleEdit"] = "Hotspot-Profil bearbeiten";
            this["Title"] = "Zugangsdaten für das Funknetzwerk \"{0}\"";
            this["Error_NoKey"] = "Bitte geben Sie den WLAN-Schlüssel ein.";
            this["Error_WEPWrongKeyLength"] = "Der WLAN-Schlüssel hat eine falsche Länge. Für WEP sind 5 oder 13 Zeichen oder 10 oder 26 hexadezimale Zeichen (0-9, A-F) erforderlich.";
            this["Error_WPA_WPA2KeyLengthTooShort"] = "Der WLAN-Schlüssel ist zu kurz. Für WPA oder WPA2 sind mindestens 8 Zeichen erforderlich.";
            this["Error_WPA_WPA2KeyLengthTooLong"] = "Der WLAN-Schlüssel ist zu lang. Für WPA oder WPA2 sind höchstens 63 Zeichen oder 64 hexadezimale Zeichen erlaubt.";
            this["Error_WPA_WPA2InvalidPassphrase"] = "Der WLAN-Schlüssel enthält ungültige Zeichen.";
            this["Error_WPA_WPA2InvalidNetworkKey"] = "Ein Schlüssel aus 64 Zeichen darf nur hexadezimale Zeichen (0-9, A-F) enthalten.";
        }
    }
}
