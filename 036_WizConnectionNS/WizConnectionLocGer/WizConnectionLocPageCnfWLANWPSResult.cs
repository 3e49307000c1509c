using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfWLANWPSResult": Ergebnis der WPS-Einrichtung.
    /// </summary>
    public class WizConnectionLocPageCnfWLANWPSResult : ResourceDictionary
    {
        public WizConnectionLocPageCnfWLANWPSResult()
        {
            this["StackTitle"] = "WPS-Ergebnis";
        }
    }
}
