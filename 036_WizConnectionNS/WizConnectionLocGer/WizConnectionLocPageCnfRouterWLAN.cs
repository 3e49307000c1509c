using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterWLAN": WLAN des Routers (Title: {0} = Routermodell).
    /// </summary>
    public class WizConnectionLocPageCnfRouterWLAN : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterWLAN()
        {
            this["StackTitle"] = "WLAN des Routers";
            this["Title"] = "WLAN-Einstellungen Ihres {0}";
        }
    }
}
