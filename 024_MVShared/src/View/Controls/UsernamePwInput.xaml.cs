/*
 * Implements a templated WPF control for entering either a plain user name and password or split
 * ID, number, suffix and Kennwort fields, chosen by IsTelekomStyle. Every value is a dependency
 * property, most of them strings paired as *Input and *Txt, so the control template and its
 * bindings supply and consume them. The template must contain a TextBox named PART_tbxUserName.
 * Keyboard focus that lands on the control itself is passed on: forward by default, or backward
 * when OnKeyDown has recorded a Shift+Tab that OnGotFocus or OnLostFocus has not yet cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Welvetro.MSystemHlp.Ras;
using MVShared.MView;
using System.Windows.Automation.Peers;

using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
    /// <summary>
    /// Eingabecontrol für Benutzername und Passwort.
    /// </summary>
    [TemplatePart(Name = TextBoxUserNameTemplateName, Type = typeof(TextBox))]
    public class UsernamePwInput : Control
    {
        #region DependencyProperties

        /// <summary>Allgemeiner DP UserNameInput - Einstellungen </summary>
        public static readonly DependencyProperty UserNameInputProperty =
            DependencyProperty.Register("UserNameInput", typeof(string), typeof(UsernamePwInput));

        /// <summary>
        /// Registered without metadata, so, like the other string properties here, it reads null
        /// until set, and the as cast returns that null.
        /// </summary>
        public string UserNameInput
        {
            get
            {
                return this.GetValue(UserNameInputProperty) as string;
            }
            set
            {
                this.SetValue(UserNameInputProperty, value);
            }
        }

        public static readonly DependencyProperty UserNameTxtProperty =
            DependencyProperty.Register("UserNameTxt", typeof(string), typeof(UsernamePwInput));

        public string UserNameTxt
        {
            get
            {
                return this.GetValue(UserNameTxtProperty) as string;
            }
            set
            {
                this.SetValue(UserNameTxtProperty, value);
            }
        }

        /// <summary>Allgemeiner DP TOnlNrInput - Einstellungen </summary>
        public static readonly DependencyProperty TOnlNrInputProperty =
            DependencyProperty.Register("TOnlNrInput", typeof(string), typeof(UsernamePwInput));

        public string TOnlNrInput
        {
            get
            {
                return this.GetValue(TOnlNrInputProperty) as string;
            }
            set
            {
                this.SetValue(TOnlNrInputProperty, value);
            }
        }

        public static readonly DependencyProperty TOnlNrTxtProperty =
            DependencyProperty.Register("TOnlNrTxt", typeof(string), typeof(UsernamePwInput));

        public string TOnlNrTxt
        {
            get
            {
                return this.GetValue(TOnlNrTxtProperty) as string;
            }
            set
            {
                this.SetValue(TOnlNrTxtProperty, value);
            }
        }

        /// <summary>Allgemeiner DP KennwortInput - Einstellungen </summary>
        public static readonly DependencyProperty KennwortInputProperty =
            DependencyProperty.Register("KennwortInput", typeof(string), typeof(UsernamePwInput));

        public string KennwortInput
        {
            get
            {
                return this.GetValue(KennwortInputProperty) as string;
            }
            set
            {
                this.SetValue(KennwortInputProperty, value);
            }
        }

        public static readonly DependencyProperty KennwortTxtProperty =
            DependencyProperty.Register("KennwortTxt", typeof(string), typeof(UsernamePwInput));

        public string KennwortTxt
        {
            get
            {
                return this.GetValue(KennwortTxtProperty) as string;
            }
            set
            {
                this.SetValue(KennwortTxtProperty, value);
            }
        }

        // PasswdTxt
        public static readonly DependencyProperty PasswdTxtProperty =
            DependencyProperty.Register("PasswdTxt", typeof(string), typeof(UsernamePwInput));

        public string PasswdTxt
        {
            get
            {
                return this.GetValue(PasswdTxtProperty) as string;
            }
            set
            {
                this.SetValue(PasswdTxtProperty, value);
            }
        }

        // PasswdInput
        public static readonly DependencyProperty PasswdInputProperty =
            DependencyProperty.Register("PasswdInput", typeof(string), typeof(UsernamePwInput));

        public string PasswdInput
        {
            get
            {
                return this.GetValue(PasswdInputProperty) as string;
            }
            set
            {
                this.SetValue(PasswdInputProperty, value);
            }
        }

        /// <summary>Allgemeines Dp KennungTxt - Einstellungen</summary>
        public static readonly DependencyProperty KennungTxtProperty =
            DependencyProperty.Register("KennungTxt", typeof(string), typeof(UsernamePwInput));
        public string KennungTxt
        {
            get
            {
                return this.GetValue(KennungTxtProperty) as string;
            }
            set
            {
                this.SetValue(KennungTxtProperty, value);
            }
        }

        /// <summary>Allgemeines Dp KennungInput - Einstellungen</summary>
        public static readonly DependencyProperty KennungInputProperty =
            DependencyProperty.Register("KennungInput", typeof(string), typeof(UsernamePwInput));
        public string KennungInput
        {
            get
            {
                return this.GetValue(KennungInputProperty) as string;
            }
            set
            {
                this.SetValue(KennungInputProperty, value);
            }
        }

        /// <summary>Allgemeines Dp SuffixTxt - Einstellungen</summary>
        public static readonly DependencyProperty SuffixTxtProperty =
            DependencyProperty.Register("SuffixTxt", typeof(string), typeof(UsernamePwInput));

        public string SuffixTxt
        {
            get
            {
                return this.GetValue(SuffixTxtProperty) as string;
            }
            set
            {
                this.SetValue(SuffixTxtProperty, value);
            }
        }

        /// <summary>Allgemeines Dp SuffixInput - Einstellungen</summary>
        public static readonly DependencyProperty SuffixInputProperty =
            DependencyProperty.Register("SuffixInput", typeof(string), typeof(UsernamePwInput));

        public string SuffixInput
        {
            get
            {
                return this.GetValue(SuffixInputProperty) as string;
            }
            set
            {
                this.SetValue(SuffixInputProperty, value);
            }
        }

        /// <summary>Allgemeiner DP IsTelekomStyle - Einstellungen</summary>
        public static readonly DependencyProperty IsTelekomStyleProperty =
            DependencyProperty.Register("IsTelekomStyle", typeof(bool?), typeof(UsernamePwInput));

        /// <summary>
        /// Sets IsTelekomStyle as a local value, which outranks style setters; a binding or XAML
        /// attribute on the instance replaces it.
        /// </summary>
        public UsernamePwInput()
        {
            this.IsTelekomStyle = true;
        }

        /// <summary>
        /// A boxed bool unboxes to bool? through as; the registered default is null.
        /// </summary>
        public bool? IsTelekomStyle
        {
            get
            {
                return this.GetValue(IsTelekomStyleProperty) as bool?;
            }
            set
            {
                this.SetValue(IsTelekomStyleProperty, value);
            }
        }

        /// <summary>Allgemeiner DP IsPlainTextVisibleTxtProperty - Einstellungen</summary>
        public static readonly DependencyProperty IsPlainTextVisibleTxtProperty =
            DependencyProperty.Register("IsPlainTextVisibleTxt", typeof(string), typeof(UsernamePwInput));

        public string IsPlainTextVisibleTxt
        {
            get
            {
                return this.GetValue(IsPlainTextVisibleTxtProperty) as string;
            }
            set
            {
                this.SetValue(IsPlainTextVisibleTxtProperty, value);
            }
        }

        /// <summary>Allgemeiner DP PasswordExistsInfoTxtProperty - Einstellungen</summary>
        public static readonly DependencyProperty PasswordExistsInfoTxtProperty =
            DependencyProperty.Register("PasswordExistsInfoTxt", typeof(string), typeof(UsernamePwInput));

        public string PasswordExistsInfoTxt
        {
            get
            {
                return this.GetValue(PasswordExistsInfoTxtProperty) as string;
            }
            set
            {
                this.SetValue(PasswordExistsInfoTxtProperty, value);
            }
        }

        /// <summary>
        /// Three states: null until set, then true or false. BuildRasCredentials treats null like
        /// false.
        /// </summary>
        public static readonly DependencyProperty PasswordExistsProperty =
            DependencyProperty.Register("PasswordExists", typeof(bool?), typeof(UsernamePwInput));

        public bool? PasswordExists
        {
            get
            {
                return this.GetValue(PasswordExistsProperty) as bool?;
            }
            set
            {
                this.SetValue(PasswordExistsProperty, value);
            }
        }

        /// <summary>
        /// Registered as bool, so the default is false and the cast in the getter never sees null.
        /// </summary>
        public static readonly DependencyProperty ExistingPasswdWasChangedProperty =
            DependencyProperty.Register("ExistingPasswdWasChanged", typeof(bool), typeof(UsernamePwInput));

        public bool ExistingPasswdWasChanged
        {
            get
            {
                return (bool)this.GetValue(ExistingPasswdWasChangedProperty);
            }
            set
            {
                this.SetValue(ExistingPasswdWasChangedProperty, value);
            }
        }

        /// <summary>
        /// Counterpart of ExistingPasswdWasChanged for the Kennwort field.
        /// </summary>
        public static readonly DependencyProperty ExistingKennwortWasChangedProperty =
            DependencyProperty.Register("ExistingKennwortWasChanged", typeof(bool), typeof(UsernamePwInput));

        public bool ExistingKennwortWasChanged
        {
            get
            {
                return (bool)this.GetValue(ExistingKennwortWasChangedProperty);
            }
            set
            {
                this.SetValue(ExistingKennwortWasChangedProperty, value);
            }
        }
        #endregion

        #region Template

        /// <summary>
        /// Must match the TemplatePart attribute and the element name used in the control template.
        /// </summary>
        private const string TextBoxUserNameTemplateName = "PART_tbxUserName";

        private TextBox _templateTextBoxUserName;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one that is not a TextBox, makes this method throw, so any
            // replacement template has to provide it.
            this._templateTextBoxUserName = this.GetTemplateChild(TextBoxUserNameTemplateName) as TextBox;

            if (this._templateTextBoxUserName == null)
            {
                throw new NullReferenceException("_templateTextBoxUserName is null");
            }
        }

        #endregion

        #region Für TabSequenz

        static UsernamePwInput()
        {
            // Makes WPF look up the default style keyed by this type, so the control gets a
            // template without one being set explicitly.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(UsernamePwInput),
                new FrameworkPropertyMetadata(typeof(UsernamePwInput)));
        }

        /// <summary>
        /// Set by a Shift+Tab key-down and cleared by the next GotFocus or by any LostFocus that
        /// reaches this control.
        /// </summary>
        private volatile Boolean _place_focus_outside = false;
        /// <summary>
        /// Created once and reused for every forwarded focus move.
        /// </summary>
        private TraversalRequest _dirNext =
            new TraversalRequest(FocusNavigationDirection.Next);
        private TraversalRequest _dirPrev =
            new TraversalRequest(FocusNavigationDirection.Previous);

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // GotFocus bubbles, so this runs for inner fields as well; only focus on the control
            // itself is forwarded.
            base.OnGotFocus(e);

            // Focus that lands on an inner field stays there; it only uses up a pending Shift+Tab.
            if (e.OriginalSource != this) { _place_focus_outside = false; return; }

            // Here the focused element is the control itself; with no UIElement focused, nothing
            // moves.
            UIElement el = Keyboard.FocusedElement as UIElement;
            if (el == null) { return; }
            // A pending Shift+Tab moves focus to the previous element, clearing the flag first, so
            // a backward tab passes over the control instead of stopping on it. Otherwise focus
            // moves on to the next element, such as a field inside the control.
            if (_place_focus_outside)
            {
                _place_focus_outside = false;
                el.MoveFocus(_dirPrev);
            }
            else
            {
                el.MoveFocus(_dirNext);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyDown bubbles, so a Shift+Tab pressed in any inner field also sets the flag.
            if (e.Key == Key.Tab &&
                    (Keyboard.Modifiers & ModifierKeys.Shift)
                    == ModifierKeys.Shift)
            {
                _place_focus_outside = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // LostFocus also bubbles from inner fields, so any such loss cancels a pending
            // backward move.
            _place_focus_outside = false;
            base.OnLostFocus(e);
        }
        #endregion
    }
}
