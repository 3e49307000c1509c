using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace DlgMisc
{
    /// <summary>
    /// Wait dialog: shows a DlgTProgress for a number of seconds, or until an abort check says the
    /// awaited state is reached, or until it is cancelled.
    /// </summary>
    public class DlgTProgressImpl
    {
        private const int PollMilliseconds = 250;

        /// <summary>The dialog of the running wait; Cancel() on it ends the wait from outside.</summary>
        public DlgTProgress DlgTProgress { get; private set; }

        public DlgTProgressImpl()
        {
        }

        public bool WaitShowProgressDlg(Window owner, int seconds)
        {
            return WaitShowProgressDlg(owner, seconds, null, null);
        }

        public bool WaitShowProgressDlg(Window owner, int seconds, string message)
        {
            return WaitShowProgressDlg(owner, seconds, message, null);
        }

        /// <summary>
        /// Returns true when the dialog was cancelled (by the user, or through
        /// DlgTProgress.Cancel(), which also sets CancelledFromExtern); false when the time ran
        /// out or abortWait returned true.
        /// </summary>
        public bool WaitShowProgressDlg(Window owner, int seconds, string message, Func<bool> abortWait)
        {
            DlgTProgress = new DlgTProgress();
            DlgTProgress.SetWndOwnerSafe(owner);
            DlgTProgress.DialogText = message ?? "Bitte warten ...";
            DlgTProgress.CancelAllowed = true;

            DlgProgressSettings settings = new DlgProgressSettings { StartIncValue = 0, EndIncValue = seconds * 1000 };
            DlgTProgress.RunWorkerThread(settings, (sender, e) =>
            {
                BackgroundWorker worker = (BackgroundWorker)sender;
                for (int waited = 0; waited < settings.EndIncValue; waited += PollMilliseconds)
                {
                    if (worker.CancellationPending || (abortWait != null && abortWait()))
                        return;
                    worker.ReportProgress(waited);
                    Thread.Sleep(PollMilliseconds);
                }
            });
            return DlgTProgress.Cancelled;
        }
    }
}
