using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfRouterHint": Hinweis zur Router-Einrichtung.
    /// </summary>
    public class WizConnectionLocPageCnfRouterHint : ResourceDictionary
    {
        public WizConnectionLocPageCnfRouterHint()
        {
            this["StackTitle"] = "Hinweis";
        }
    }
}
