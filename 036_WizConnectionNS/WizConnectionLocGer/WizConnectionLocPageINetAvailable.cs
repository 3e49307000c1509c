using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageINetAvailable": Seite &quot;Internetverbindung vorhanden&quot;.
    /// </summary>
    public class WizConnectionLocPageINetAvailable : ResourceDictionary
    {
        public WizConnectionLocPageINetAvailable()
        {
            this["StackTitle"] = "Internetverbindung";
        }
    }
}
