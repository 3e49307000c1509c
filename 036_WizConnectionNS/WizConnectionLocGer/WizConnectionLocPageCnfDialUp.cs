using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfDialUp": Einwahlverbindung (Modem/ISDN).
    /// </summary>
    public class WizConnectionLocPageCnfDialUp : ResourceDictionary
    {
        public WizConnectionLocPageCnfDialUp()
        {
            this["StackTitle"] = "Einwahlverbindung";
            this["StackTitleCreate"] = "Einwahlverbindung anlegen";
            this["StackTitleEdit"] = "Einwahlverbindung bearbeiten";
            this["Title"] = "Einwahlverbindung";
        }
    }
}
