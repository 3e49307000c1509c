using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageConnNew": Verbindungsvorschläge.
    /// </summary>
    public class WizConnectionLocPageConnNew : ResourceDictionary
    {
        public WizConnectionLocPageConnNew()
        {
            this["StackTitle"] = "Neue Verbindung";
        }
    }
}
