/*
 * Masked text box that reports, for each typed character, whether the base control moved the
 * caret. OnKeyDown marks ordinary keys as input and clears the mark for Tab, Enter and focus loss.
 * OnTextInput then compares the caret before and after base handling: an unmoved caret after a
 * marked key raises WrongInput, and anything else raises MatchingInput. Every text change also
 * raises MatchingInput and pushes the Text binding to its source, and Enter additionally raises
 * OnEnter.
 */
using System;
using System.Windows;
using System.Diagnostics.Contracts;
using ActiproSoftware.Windows.Controls.Editors;
using System.Windows.Input;
using ActiproSoftware.Windows;
using System.Windows.Data;

namespace MVShared.View.Controls
{
    #region API

    public class MMaskedTextInput : MaskedTextBox
    {
        #region Properties

        public bool HasError
        {
            get
            {
                return (bool)GetValue(HasErrorProperty);
            }
            set
            {
                SetValue(HasErrorProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so HasError defaults to false; nothing in this class sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError", typeof(bool), typeof(MMaskedTextInput));

        #endregion
        #region Events

         public delegate void WrongTextInputEventHandler();
        public event WrongTextInputEventHandler WrongInput;

        public delegate void MatchingTextInputEventHandler();
        public event MatchingTextInputEventHandler MatchingInput;
        #endregion

        private void RaiseMatchingInput()
        {
            if (MatchingInput != null)
            {
                MatchingInput();
            }
        }
        private void RaiseWrongInput()
        {
            if (WrongInput != null)
            {
                WrongInput();
            }
        }

        #region Fields

        /// <summary>
        /// Set for every key except Tab and Enter and cleared on losing focus; it decides whether
        /// an unmoved caret counts as wrong input.
        /// </summary>
        private bool _gotInput;
        /// <summary>
        /// Caret index captured just before base text handling in OnTextInput.
        /// </summary>
        private int _lastCaretIndex;

        #endregion

        #region Events

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Tab: 
                    // Clearing the flag here means text input that follows Tab or Enter is not
                    // judged by caret movement.
                    _gotInput = false;
                    break;

                case Key.Enter:
                    _gotInput = false;
                    if (null != OnEnter)
                        OnEnter();
                    break;

                default:
                    _gotInput = true;
                    break;
            }                        

            // The flag is updated before the base handler runs, so it is already current when
            // OnTextInput fires for this key.
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            _gotInput = false;
            base.OnLostFocus(e);
        }

        #endregion

        #region API
        public MMaskedTextInput()
        {
        }

        public delegate void OnEnterEvent();
        public event OnEnterEvent OnEnter;

        #endregion

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // Example: the caret is at 3 before typing. If base handling leaves it at 3 while
            // _gotInput is set, WrongInput fires; if it moves to 4, MatchingInput fires.
            _lastCaretIndex = CaretIndex;

            base.OnTextInput(e);

            if (_gotInput == true && _lastCaretIndex == CaretIndex)
            {
                RaiseWrongInput();
            }
            else
            {
                RaiseMatchingInput();
            }
        }

        protected override void OnTextChanged(StringPropertyChangedRoutedEventArgs e)
        {
            try
            {
                RaiseMatchingInput();
                // Updating the source here pushes every text change immediately rather than
                // waiting for the binding's own update trigger.
                BindingExpression be = this.GetBindingExpression(TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from handlers or the source update are logged and swallowed, so
                // base.OnTextChanged still runs.
                Welvetro.MSystemHlp.OutputHelper.WriteLine("Exception while tyring to handle text change event: {0}", ex.Message);
            }
            base.OnTextChanged(e);
        }
    }

    #endregion
}
