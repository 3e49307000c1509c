using System.Windows;

namespace WizConnectionLocGer
{
    /// <summary>
    /// Dictionary "PageCnfEMail": E-Mail-Einrichtung.
    /// </summary>
    public class WizConnectionLocPageCnfEMail : ResourceDictionary
    {
        public WizConnectionLocPageCnfEMail()
        {
            this["StackTitle"] = "E-Mail";
        }
    }
}
