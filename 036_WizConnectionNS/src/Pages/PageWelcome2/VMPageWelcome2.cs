using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;


namespace WizConnectionNS.Pages.PageWelcome2
{
    /// <summary>
    /// Willkomen-Seite für WizConnection
    /// </summary>
    public class VMPageWelcome2 : VMPageBaseEx<VMLPageWelcome2, WizConnectionParameter> {
        /// <summary>
        /// Konstruktor für den Designer
        /// </summary>
        public VMPageWelcome2() : base() {
        }

    }
}
