// Stand-in for the third-party editors library: a text box whose text is checked against a mask
// (a regular expression that the whole text must match). Written from the program's callers:
// Mask, IsMatched, IsMatchedTerminally, and the TextChanged, IsMatchedChanged and
// IsMatchedTerminallyChanged events. Without a mask every text matches. A matching text is also
// taken as terminally matched, since a regular expression does not tell whether more input
// could follow.
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Editors
{
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox), new PropertyMetadata(null, OnMaskChanged));

        private string _lastText = "";
        private bool _isMatched = true;
        private bool _isMatchedTerminally = true;

        /// <summary>Raised after the text changed, with the old and the new text.</summary>
        public new event StringPropertyChangedRoutedEventHandler TextChanged;
        public event BooleanPropertyChangedRoutedEventHandler IsMatchedChanged;
        public event BooleanPropertyChangedRoutedEventHandler IsMatchedTerminallyChanged;

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public bool IsMatched
        {
            get { return _isMatched; }
        }

        public bool IsMatchedTerminally
        {
            get { return _isMatchedTerminally; }
        }

        private static void OnMaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MaskedTextBox)d).UpdateMatch();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            string oldText = _lastText;
            _lastText = this.Text ?? "";
            OnTextChanged(new StringPropertyChangedRoutedEventArgs(oldText, _lastText));
            UpdateMatch();
        }

        protected virtual void OnTextChanged(StringPropertyChangedRoutedEventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        private void UpdateMatch()
        {
            string mask = Mask;
            string text = this.Text ?? "";
            bool matched = string.IsNullOrEmpty(mask) || Regex.IsMatch(text, "^(?:" + mask + ")$");
            if (matched != _isMatched)
            {
                _isMatched = matched;
                if (IsMatchedChanged != null)
                {
                    IsMatchedChanged(this, new BooleanPropertyChangedRoutedEventArgs(!matched, matched));
                }
            }
            if (matched != _isMatchedTerminally)
            {
                _isMatchedTerminally = matched;
                if (IsMatchedTerminallyChanged != null)
                {
                    IsMatchedTerminallyChanged(this, new BooleanPropertyChangedRoutedEventArgs(!matched, matched));
                }
            }
        }
    }
}
