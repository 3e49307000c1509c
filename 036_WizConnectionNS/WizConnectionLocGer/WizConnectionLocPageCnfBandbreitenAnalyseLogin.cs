using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfBandbreitenAnalyseLogin": Anmeldung Bandbreitenanalyse.
    /// </summary>
    public class WizConnectionLocPageCnfBandbreitenAnalyseLogin : ResourceDictionary
    {
        public WizConnectionLocPageCnfBandbreitenAnalyseLogin()
        {
            this["StackTitle"] = "Bandbreitenanalyse";
            this["NoError"] = "Bitte geben Sie Ihre E-Mail-Adresse und Ihr Passwort ein.";
            this["InvalidLoginNotBooked"] = "Für diese Zugangsdaten ist die Bandbreitenanalyse nicht gebucht.";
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
