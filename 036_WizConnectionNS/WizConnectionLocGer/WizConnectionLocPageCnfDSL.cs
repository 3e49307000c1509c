using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfDSL": DSL-Verbindung.
    /// </summary>
    public class WizConnectionLocPageCnfDSL : ResourceDictionary
    {
        public WizConnectionLocPageCnfDSL()
        {
            this["StackTitle"] = "DSL-Verbindung";
            this["StackTitleCreate"] = "DSL-Verbindung anlegen";
            this["StackTitleEdit"] = "DSL-Verbindung bearbeiten";
            this["Title"] = "DSL-Verbindung";
        }
    }
}
