using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterPwd": Gerätepasswort des Routers.
    /// </summary>
    public class WizConnectionLocPageCnfRouterPwd : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterPwd()
        {
            this["StackTitle"] = "Gerätepasswort";
            this["WrongPassword"] = "Das Gerätepasswort ist falsch. Bitte überprüfen Sie Ihre Eingabe.";
            this["WrongCharacterInput"] = "Das Gerätepasswort enthält ungültige Zeichen.";
            this["OtherWebConfigurationActive"] = "Der Router wird gerade über seine Konfigurationsseite eingerichtet. Bitte beenden Sie diese Sitzung und versuchen Sie es erneut.";
            this["AAKConfigurationActive"] = "Der Router wird gerade automatisch eingerichtet. Bitte warten Sie, bis die Einrichtung abgeschlossen ist.";
            this["OtherTR64ConfigurationActive"] = "Der Router wird gerade von einem anderen Programm eingerichtet. Bitte versuchen Sie es später erneut.";
            this["TR64RouterNotAvailable"] = "Der Router ist nicht erreichbar.";
            this["TR64RouterUnknownError"] = "Bei der Verbindung zum Router ist ein unbekannter Fehler aufgetreten.";
        }
    }
}
