using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterMode": Router-Einrichtung.
    /// </summary>
    public class WizConnectionLocPageCnfRouterMode : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterMode()
        {
            this["StackTitle"] = "Router einrichten";
        }
    }
}
