using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageWelcome": Startseite des Assistenten.
    /// </summary>
    public class WizConnectionLocPageWelcome : ResourceDictionary
    {
        public WizConnectionLocPageWelcome()
        {
            this["StackTitle"] = "Willkommen";
        }
    }
}
