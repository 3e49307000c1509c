using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfWLANProfileManual": WLAN-Profil (Schlüsselprüfung VMLWlanHelper).
    /// </summary>
    public class WizConnectionLocPageCnfWLANProfileManual : ResourceDictionary
    {
        public WizConnectionLocPageCnfWLANProfileManual()
        {
            this["StackTitle"] = "WLAN-Profil";
            this["StackTitleCreate"] = "WLAN-Profil anlegen";
            this["StackTitleEdit"] = "WLAN-Profil bearbeiten";
            this["Title"] = "WLAN-Profil";
            this["Error_NoSSID"] = "Bitte geben Sie den Namen des Funknetzwerks (SSID) ein.";
            this["Error_WrongSSIDInput"] = "Der Name des Funknetzwerks (SSID) enthält ungültige Zeichen.";
            this["SSIDMaxChars"] = "Der Name des Funknetzwerks (SSID) darf höchstens 32 Zeichen lang sein.";
            this["Error_SSIDNotFound"] = "Das Funknetzwerk mit diesem Namen (SSID) wurde nicht gefunden.";
            this["Error_RouterWrongEncryption"] = "Die gewählte Verschlüsselung passt nicht zu der des Funknetzwerks.";
            this["Error_NoKey"] = "Bitte geben Sie den WLAN-Schlüssel ein.";
            this["Error_WEPWrongKeyLength"] = "Der WLAN-Schlüssel hat eine falsche Länge. Für WEP sind 5 oder 13 Zeichen oder 10 oder 26 hexadezimale Zeichen (0-9, A-F) erforderlich.";
            this["Error_WPA_WPA2KeyLengthTooShort"] = "Der WLAN-Schlüssel ist zu kurz. Für WPA oder WPA2 sind mindestens 8 Zeichen erforderlich.";
            this["Error_WPA_WPA2KeyLengthTooLong"] = "Der WLAN-Schlüssel ist zu lang. Für WPA oder WPA2 sind höchstens 63 Zeichen oder 64 hexadezimale Zeichen erlaubt.";
            this["Error_WPA_WPA2InvalidPassphrase"] = "Der WLAN-Schlüssel enthält ungültige Zeichen.";
            this["Error_WPA_WPA2InvalidNetworkKey"] = "Ein Schlüssel aus 64 Zeichen darf nur hexadezimale Zeichen (0-9, A-F) enthalten.";
        }
    }
}
