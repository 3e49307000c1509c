using MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the dial-up (modem or ISDN) entry page.
    /// </summary>
    public class VMDPageCnfDialUp : VMDPageCnfRAS
    {
        public MViewType<string> DialNumber { get; set; }

        public VMDPageCnfDialUp()
        {
            DialNumber = new MViewType<string>(string.Empty);
        }
    }
}
