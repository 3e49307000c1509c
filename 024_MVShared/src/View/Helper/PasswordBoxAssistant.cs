using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Attached properties that let a PasswordBox's Password, which is not a dependency property,
    /// be bound through BoundPassword. BindPassword must be true for the binding to take effect.
    /// </summary>
    public static class PasswordBoxAssistant
    {

        /// <summary>
        /// Defaults to an empty string. Its change callback writes the value into the box.
        /// </summary>
        public static readonly DependencyProperty BoundPassword =
            DependencyProperty.RegisterAttached("BoundPassword", typeof(string), typeof(PasswordBoxAssistant), new FrameworkPropertyMetadata(string.Empty, OnBoundPasswordChanged));


        public static readonly DependencyProperty BindPassword = DependencyProperty.RegisterAttached("BindPassword", typeof(bool), typeof(PasswordBoxAssistant), new PropertyMetadata(false, OnBindPasswordChanged));

        /// <summary>
        /// Private flag, set only while a value is being copied from the box into BoundPassword.
        /// </summary>
        private static readonly DependencyProperty UpdatingPassword =
            DependencyProperty.RegisterAttached("UpdatingPassword", typeof(bool), typeof(PasswordBoxAssistant));

        static void OnBoundPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox box = d as PasswordBox;

            // only handle this event when the property is attached to a PasswordBox
            // and when the BindPassword attached property has been set to true
            if (box == null || !GetBindPassword(d))
            {
                return;
            }

            // avoid recursive updating by ignoring the box's changed event
            box.PasswordChanged -= HandlePasswordChanged;

            string newPassword = (string)e.NewValue;

            // While the box itself is updating BoundPassword, the value is not written back into
            // the box. The handler is detached around this step, so setting Password cannot
            // re-enter HandlePasswordChanged.
            if (!GetUpdatingPassword(box))
            {
                box.Password = newPassword;
            }

            // update the box's changed event handler to the current one
            box.PasswordChanged += HandlePasswordChanged;
        }

        static void OnBindPasswordChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {

            // when the BindPassword attached property is set on a PasswordBox,
            // start listening to its PasswordChanged event

            PasswordBox box = dp as PasswordBox;

            if (box == null)
            {
                return;
            }

            // Detaching on true→false and attaching on false→true keeps at most one subscription
            // per box.
            bool wasBound = (bool)(e.OldValue);
            bool needToBind = (bool)(e.NewValue);

            if (wasBound)
            {
                box.PasswordChanged -= HandlePasswordChanged;
            }

            if (needToBind)
            {
                box.PasswordChanged += HandlePasswordChanged;
            }


        }

        /// <summary>
        /// The flag is set around SetBoundPassword so that OnBoundPasswordChanged skips copying the
        /// value back into the same box.
        /// </summary>
        static void HandlePasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox box = sender as PasswordBox;

            // set a flag to indicate that we're updating the password
            SetUpdatingPassword(box, true);

            // push the new password into the BoundPassword property

            SetBoundPassword(box, box.Password);
            SetUpdatingPassword(box, false);

        }

        /// <summary>
        ///  Indicates whether or not to bind the PasswordBox password 
        ///  to the property specified by the BoundPassword property.
        /// </summary>
        public static void SetBindPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(BindPassword, value);
        }

        public static bool GetBindPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(BindPassword);
        }

        /// <summary>
        ///  Holds the password of the PasswordBox as a string, so that
        ///  a view model property can be bound to it.
        ///  
        ///  When the PasswordBox is changed by the user, the password
        ///  is copied to BoundPassword.
        /// </summary>
        public static string GetBoundPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(BoundPassword);
        }

        public static void SetBoundPassword(DependencyObject dp, string value)
        {
            dp.SetValue(BoundPassword, value);
        }

        private static bool GetUpdatingPassword(DependencyObject dp)
        {
            return (bool)dp.GetValue(UpdatingPassword);
        }

        private static void SetUpdatingPassword(DependencyObject dp, bool value)
        {
            dp.SetValue(UpdatingPassword, value);
        }
    }
}
