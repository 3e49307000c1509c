using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageWLANHSList": Liste der Funknetzwerke.
    /// </summary>
    public class WizConnectionLocPageWLANHSList : ResourceDictionary
    {
        public WizConnectionLocPageWLANHSList()
        {
            this["StackTitle"] = "Funknetzwerke (WLAN)";
        }
    }
}
