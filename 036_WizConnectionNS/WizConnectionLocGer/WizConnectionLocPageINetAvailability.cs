using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageINetAvailability": Prüfung der Internetverbindung.
    /// </summary>
    public class WizConnectionLocPageINetAvailability : ResourceDictionary
    {
        public WizConnectionLocPageINetAvailability()
        {
            this["StackTitle"] = "Internetverbindung prüfen";
        }
    }
}
