using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfSELROLIAServiceMeineDiensteLogin": Anmeldung Meine Dienste.
    /// </summary>
    public class WizConnectionLocPageCnfSELROLIAServiceMeineDiensteLogin : ResourceDictionary
    {
        public WizConnectionLocPageCnfSELROLIAServiceMeineDiensteLogin()
        {
            this["StackTitle"] = "Meine Dienste";
        }
    }
}
