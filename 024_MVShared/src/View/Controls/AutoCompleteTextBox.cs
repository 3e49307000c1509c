using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace MVShared.View.Controls
{
    /// <summary>
    /// Text box that raises CMDTextChangedDelayed (parameter: the text) once the user has stopped
    /// typing for DelayMilliseconds, so a page can search while the user types.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        public static readonly RoutedCommand CMDTextChangedDelayed = new RoutedCommand("CMDTextChangedDelayed", typeof(AutoCompleteTextBox));

        private readonly DispatcherTimer _delayTimer;

        public int DelayMilliseconds
        {
            get { return (int)_delayTimer.Interval.TotalMilliseconds; }
            set { _delayTimer.Interval = TimeSpan.FromMilliseconds(value); }
        }

        public AutoCompleteTextBox()
        {
            _delayTimer = new DispatcherTimer();
            _delayTimer.Interval = TimeSpan.FromMilliseconds(500);
            _delayTimer.Tick += new EventHandler(DelayTimer_Tick);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            _delayTimer.Stop();
            _delayTimer.Start();
        }

        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            _delayTimer.Stop();
            if (CMDTextChangedDelayed.CanExecute(this.Text, this))
            {
                CMDTextChangedDelayed.Execute(this.Text, this);
            }
        }
    }
}
