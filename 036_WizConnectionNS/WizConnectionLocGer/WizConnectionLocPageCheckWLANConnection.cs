using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCheckWLANConnection": Prüfung der WLAN-Verbindung.
    /// </summary>
    public class WizConnectionLocPageCheckWLANConnection : ResourceDictionary
    {
        public WizConnectionLocPageCheckWLANConnection()
        {
            this["StackTitle"] = "WLAN-Verbindung prüfen";
        }
    }
}
