using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Welvetro.MSystemHlp;

namespace DlgMisc
{
    /// <summary>
    /// Modal progress window: RunWorkerThread runs the work on a BackgroundWorker and blocks until
    /// it has finished or the dialog is cancelled. The worker may report a text (UserState) and a
    /// percentage; a percentage outside the bar's range leaves the bar running.
    /// </summary>
    public class DlgTProgress : Window
    {
        private readonly TextBlock _text;
        private readonly ProgressBar _bar;
        private readonly Button _cancelButton;
        private BackgroundWorker _worker;
        private object _workerArgument;
        private bool _workerDone;
        private bool _cancelAllowed = true;

        /// <summary>Raised when the user clicks Abbrechen.</summary>
        public GenericEventHandlerList<EventArgs> CancelClickedEvent { get; private set; }

        /// <summary>True once the dialog was cancelled, by the user or through Cancel().</summary>
        public bool Cancelled { get; private set; }

        /// <summary>True when the program, not the user, cancelled the dialog (Cancel()).</summary>
        public bool CancelledFromExtern { get; private set; }

        public string DialogText
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        /// <summary>Shows the Abbrechen button and lets the window be closed while working.</summary>
        public bool CancelAllowed
        {
            get { return _cancelAllowed; }
            set
            {
                _cancelAllowed = value;
                _cancelButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public DlgTProgress()
        {
            CancelClickedEvent = new GenericEventHandlerList<EventArgs>();
            Title = "Netzmanager";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
            _bar = new ProgressBar { Height = 18, Margin = new Thickness(10, 0, 10, 10), IsIndeterminate = true };
            _cancelButton = new Button { Content = "Abbrechen", Width = 90, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
            _cancelButton.Click += (sender, e) =>
            {
                CancelClickedEvent.SyncRaiseGenericEvent(this, EventArgs.Empty);
                CancelDialog(false);
            };
            StackPanel panel = new StackPanel();
            panel.Children.Add(_text);
            panel.Children.Add(_bar);
            panel.Children.Add(_cancelButton);
            Content = panel;

            Loaded += (sender, e) => { if (_worker != null) _worker.RunWorkerAsync(_workerArgument); };
            Closing += OnClosingDlg;
        }

        public DlgTProgress(string dialogText)
            : this()
        {
            DialogText = dialogText;
        }

        /// <summary>Sets the owner only when WPF accepts it; false when it was not set.</summary>
        public bool SetWndOwnerSafe(Window owner)
        {
            if (owner == null || owner == this || owner.IsLoaded == false)
                return false;
            try
            {
                Owner = owner;
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public bool RunWorkerThread(DoWorkEventHandler work)
        {
            return RunWorkerThread(null, work);
        }

        /// <summary>
        /// Runs work(argument) on a BackgroundWorker while the dialog is shown modally. Returns
        /// true when the work ran to its end, false when it failed or the dialog was cancelled
        /// (the work may then still be running).
        /// </summary>
        public bool RunWorkerThread(object argument, DoWorkEventHandler work)
        {
            DlgProgressSettings settings = argument as DlgProgressSettings;
            if (settings != null && settings.EndIncValue > settings.StartIncValue)
            {
                _bar.Minimum = settings.StartIncValue;
                _bar.Maximum = settings.EndIncValue;
            }

            bool succeeded = false;
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _workerArgument = argument;
            _worker.DoWork += work;
            _worker.ProgressChanged += (sender, e) =>
            {
                string text = e.UserState as string;
                if (text != null)
                    DialogText = text;
                if (e.ProgressPercentage >= _bar.Minimum && e.ProgressPercentage <= _bar.Maximum)
                {
                    _bar.IsIndeterminate = false;
                    _bar.Value = e.ProgressPercentage;
                }
            };
            _worker.RunWorkerCompleted += (sender, e) =>
            {
                _workerDone = true;
                succeeded = e.Error == null && !e.Cancelled && !Cancelled;
                if (e.Error != null)
                    OutputHelper.WriteLine("DlgTProgress: worker failed: " + e.Error.Message);
                if (IsVisible)
                    Close();
            };

            ShowDialog();
            return succeeded;
        }

        /// <summary>
        /// Cancels the dialog from the program; may be called from any thread.
        /// </summary>
        public void Cancel()
        {
            Dispatcher.BeginInvoke((Action)(() => CancelDialog(true)), DispatcherPriority.Send);
        }

        public object Invoke(Delegate method)
        {
            return Dispatcher.Invoke(method);
        }

        public object Invoke(Delegate method, DispatcherPriority priority)
        {
            return Dispatcher.Invoke(method, priority);
        }

        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority)
        {
            return Dispatcher.BeginInvoke(method, priority);
        }

        private void CancelDialog(bool fromExtern)
        {
            if (_workerDone || Cancelled)
                return;
            Cancelled = true;
            CancelledFromExtern = fromExtern;
            if (_worker != null)
                _worker.CancelAsync();
            if (IsVisible)
                Close();
        }

        /// <summary>
        /// While the work runs, the close box cancels the dialog if cancelling is allowed and is
        /// refused otherwise.
        /// </summary>
        private void OnClosingDlg(object sender, CancelEventArgs e)
        {
            if (_worker == null || _workerDone || Cancelled)
                return;
            if (_cancelAllowed)
            {
                Cancelled = true;
                _worker.CancelAsync();
            }
            else
            {
                e.Cancel = true;
            }
        }
    }
}
