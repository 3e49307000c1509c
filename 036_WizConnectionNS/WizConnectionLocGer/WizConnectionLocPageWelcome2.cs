using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageWelcome2": zweite Startseite.
    /// </summary>
    public class WizConnectionLocPageWelcome2 : ResourceDictionary
    {
        public WizConnectionLocPageWelcome2()
        {
            this["StackTitle"] = "Willkommen";
        }
    }
}
