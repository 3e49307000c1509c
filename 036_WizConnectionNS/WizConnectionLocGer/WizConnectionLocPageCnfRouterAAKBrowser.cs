using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterAAKBrowser": automatische Konfiguration im Browser.
    /// </summary>
    public class WizConnectionLocPageCnfRouterAAKBrowser : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterAAKBrowser()
        {
            this["StackTitle"] = "Automatische Konfiguration";
        }
    }
}
