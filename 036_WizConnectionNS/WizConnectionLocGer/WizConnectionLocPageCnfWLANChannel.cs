using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfWLANChannel": WLAN-Kanal.
    /// </summary>
    public class WizConnectionLocPageCnfWLANChannel : ResourceDictionary
    {
        public WizConnectionLocPageCnfWLANChannel()
        {
            this["StackTitle"] = "WLAN-Kanal";
        }
    }
}
