using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageConnNewManual": manuelle Wahl der Verbindungsart.
    /// </summary>
    public class WizConnectionLocPageConnNewManual : ResourceDictionary
    {
        public WizConnectionLocPageConnNewManual()
        {
            this["StackTitle"] = "Verbindungsart";
        }
    }
}
