using System.ComponentModel;
using System.Windows;
using Welvetro.MSystemHlp;

namespace DlgMisc
{
    /// <summary>Wait dialog while the automatic router configuration (AAK) server is asked; a cancel gives AutomaticAskFailed.</summary>
    public class DlgTProgressAAK
    {
        private const int TimeoutMs = 30000;

        public AakHelper.AakAvailabilityResult WaitShowDlgTProgresAAK(Window owner)
        {
            AakHelper.AakAvailabilityResult result = AakHelper.AakAvailabilityResult.AutomaticAskFailed;
            var dlg = new DlgTProgress();
            dlg.SetWndOwnerSafe(owner);
            dlg.DialogText = "Die automatische Einrichtung des Routers wird geprüft. Bitte warten ...";
            dlg.CancelAllowed = true;
            bool finished = dlg.RunWorkerThread(new DoWorkEventHandler((sender, e) =>
            {
                result = AakHelper.CheckAakAvailability(TimeoutMs);
            }));
            return finished ? result : AakHelper.AakAvailabilityResult.AutomaticAskFailed;
        }
    }
}
