using System.Collections.Generic;

namespace BELVOLIA
{
    /// <summary>Texts of the application object (tray icon, shutdown questions, service log-in hints), read by key.</summary>
    internal static class AppString
    {
        private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "appname", "Netzmanager" },
            { "appname_inetok", "Netzmanager - Internet verfügbar" },
            { "appname_inetnotok", "Netzmanager - kein Internet" },
            { "UNKNOWN_IP", "unbekannt" },
            { "SHUTDOWN_DISCONNECT_HOTSPOT", "Sie sind mit dem HotSpot \"{0}\" verbunden." },
            { "SHUTDOWN_DISCONNECT_RAS", "Die Verbindung \"{0}\" ist aufgebaut." },
            { "SHUTDOWN_DISCONNECT_QUESTION", "{0}Möchten Sie die Verbindung beim Beenden des Netzmanagers trennen?" },
            { "SHUTDOWN_DISCONNECT_MULTIPLE", "Es sind mehrere Verbindungen aufgebaut." },
            { "SHUTDOWN_DISCONNECT_MULTIPLE_QUESTION", "{0}Möchten Sie die Verbindungen beim Beenden des Netzmanagers trennen?" },
            { "SHUTDOWN_DISCONNECT_HOTSPOT_FAILED", "Die HotSpot-Verbindung konnte nicht getrennt werden." },
            { "SHUTDOWN_DISCONNECT_RAS_FAILED", "Die Verbindung \"{0}\" konnte nicht getrennt werden." },
            { "SHUTDOWN_DISCONNECT_FAILED_HINT", "{0}Der Netzmanager wird nicht beendet." },
            { "MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGWARING_AUTHENTIFIZIERUNGSFEHLER", "Die Anmeldung an einem Online-Dienst ist fehlgeschlagen." },
            { "MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGSHINWEIS", "Bitte prüfen Sie Ihre Zugangsdaten für die Online-Dienste." },
            { "MEDIENCENTERDIENSTEN_MEINEDIENSTEN_AUTHENTIFIZIERUNGSHINWEIS", "Bitte prüfen Sie Ihre Zugangsdaten für \"Meine Dienste\"." },
            { "MEDIENCENTERDIENSTEN_MEDIENCENTER_AUTHENTIFIZIERUNGSHINWEIS", "Bitte prüfen Sie Ihre Zugangsdaten für das MedienCenter." },
            { "MEDIENCENTERDIENSTEN_BANDBREITENANALYSEDATEN_AUTHENTIFIZIERUNGSHINWEIS", "Bitte prüfen Sie Ihre Zugangsdaten für die Bandbreitenanalyse." },
            { "MESSAGE_DTAGSERVICEAUTHENTIFZIERUNGSFEHLER_WINDOWFEHLER", "Bitte schließen Sie zuerst alle anderen Fenster des Netzmanagers." },
            { "MESSAGE_DTAGSERVICEAUTHENTIFIZIERUNGSFEHLER_WELCHESFENSTERZEIGEN", "Möchten Sie die Zugangsdaten jetzt in den Einstellungen ändern?" },
        };

        /// <summary>The text of the key; the key itself when there is none.</summary>
        public static string GetString(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>Short name of the program, used as prefix of its debug output.</summary>
        public static string GetShortApplicationName()
        {
            return "NM";
        }
    }
}
