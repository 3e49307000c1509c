using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterResult": Ergebnis der Router-Einrichtung.
    /// </summary>
    public class WizConnectionLocPageCnfRouterResult : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterResult()
        {
            this["StackTitle"] = "Ergebnis";
        }
    }
}
