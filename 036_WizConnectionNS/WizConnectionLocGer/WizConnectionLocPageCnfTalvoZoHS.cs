using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfTalvoZoHS": Hotspot-Zugang.
    /// </summary>
    public class WizConnectionLocPageCnfTalvoZoHS : ResourceDictionary
    {
        public WizConnectionLocPageCnfTalvoZoHS()
        {
            this["StackTitle"] = "Hotspot-Zugang";
            this["StackTitleCreate"] = "Hotspot-Zugang einrichten";
            this["StackTitleEdit"] = "Hotspot-Zugang bearbeiten";
            this["Title"] = "Zugangsdaten für den Hotspot";
            this["InvalidPassWrongLength"] = "Das Passwort hat eine ungültige Länge.";
            this["EMailNonMatching"] = "Bitte geben Sie eine vollständige E-Mail-Adresse ein.";
            this["EMailWrongCharacterInput"] = "Die E-Mail-Adresse enthält ungültige Zeichen.";
            this["InvalidEmptyLogin"] = "Bitte geben Sie Ihre E-Mail-Adresse und Ihr Passwort ein.";
            this["InvalidLogin"] = "Die Anmeldung ist fehlgeschlagen. Bitte überprüfen Sie E-Mail-Adresse und Passwort.";
            this["InvalidLoginEmptyPassword"] = "Bitte geben Sie Ihr Passwort ein.";
            this["UnknownError"] = "Die Anmeldedaten konnten nicht überprüft werden. Bitte versuchen Sie es später erneut.";
            this["VerificationCanceled"] = "Die Überprüfung der Anmeldedaten wurde abgebrochen.";
        }
    }
}
