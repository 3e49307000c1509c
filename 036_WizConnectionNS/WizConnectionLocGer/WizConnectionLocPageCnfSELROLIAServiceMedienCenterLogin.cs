using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfSELROLIAServiceMedienCenterLogin": Anmeldung MedienCenter.
    /// </summary>
    public class WizConnectionLocPageCnfSELROLIAServiceMedienCenterLogin : ResourceDictionary
    {
        public WizConnectionLocPageCnfSELROLIAServiceMedienCenterLogin()
        {
            this["StackTitle"] = "MedienCenter";
            this["DialogTitle"] = "Anmeldung am MedienCenter";
            this["WindowsXPDialogTitle"] = "Anmeldung am MedienCenter (Windows XP)";
        }
    }
}
