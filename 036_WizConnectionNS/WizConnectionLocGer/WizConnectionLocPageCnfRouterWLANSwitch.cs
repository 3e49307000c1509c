using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterWLANSwitch": WLAN des Routers einschalten.
    /// </summary>
    public class WizConnectionLocPageCnfRouterWLANSwitch : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterWLANSwitch()
        {
            this["StackTitle"] = "WLAN einschalten";
        }
    }
}
