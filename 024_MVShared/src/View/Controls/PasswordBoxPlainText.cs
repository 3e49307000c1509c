using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.Controls
{
    /// <summary>
    /// Password input that hands the typed password in plain text to a
    /// PasswordBoxPlainTextDatabinding (PasswordDatabinding, by default the data context's
    /// PasswordBoxDB): the box shows the bound password, and typing sets Passwd and marks a stored
    /// password as changed.
    /// </summary>
    public class PasswordBoxPlainText : UserControl
    {
        public static readonly DependencyProperty PasswordDatabindingProperty =
            DependencyProperty.Register("PasswordDatabinding", typeof(PasswordBoxPlainTextDatabinding), typeof(PasswordBoxPlainText),
                new PropertyMetadata(null, OnPasswordDatabindingChanged));

        private readonly PasswordBox _passwordBox;
        private bool _updating;

        public PasswordBoxPlainTextDatabinding PasswordDatabinding
        {
            get { return (PasswordBoxPlainTextDatabinding)GetValue(PasswordDatabindingProperty); }
            set { SetValue(PasswordDatabindingProperty, value); }
        }

        public PasswordBoxPlainText()
        {
            _passwordBox = new PasswordBox();
            _passwordBox.PasswordChanged += new RoutedEventHandler(PasswordBox_PasswordChanged);
            this.Content = _passwordBox;
            this.SetBinding(PasswordDatabindingProperty, "PasswordBoxDB");
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
            {
                _passwordBox.Focus();
            }
        }

        private static void OnPasswordDatabindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBoxPlainText control = (PasswordBoxPlainText)d;
            PasswordBoxPlainTextDatabinding db = e.NewValue as PasswordBoxPlainTextDatabinding;
            control._updating = true;
            control._passwordBox.Password = (db == null || db.Passwd.Value == null) ? "" : db.Passwd.Value;
            control._updating = false;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBoxPlainTextDatabinding db = PasswordDatabinding;
            if (_updating || db == null)
            {
                return;
            }
            db.Passwd.Value = _passwordBox.Password;
            if (db.PasswordExists.Value == true)
            {
                db.ExistingPasswdWasChanged.Value = true;
            }
        }
    }
}
