using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfSELROLIAServicesOverview": Übersicht der Dienste.
    /// </summary>
    public class WizConnectionLocPageCnfSELROLIAServicesOverview : ResourceDictionary
    {
        public WizConnectionLocPageCnfSELROLIAServicesOverview()
        {
            this["StackTitle"] = "Dienste";
        }
    }
}
