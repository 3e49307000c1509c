namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the portal service login pages: where the login page was opened from.
    /// </summary>
    public class VMDPageCnfSELROLIALoginServices
    {
        public enum SELROLIALoginServicesEntryFrom
        {
            Nonspecified = 0,
            Nowhere,
            ServicesOverviewDialogue,
        }

        public SELROLIALoginServicesEntryFrom EntryPoint { get; set; }
    }
}
