/*
 * A WPF Selector that checks its items and reports whether it holds one item or several. Whenever
 * ItemsSource or Items changes, UpdateElements checks the list. With one item, it copies the
 * item's text to FirstItemString, selects the item and sets IsMoreThanOneAdapter to false;
 * otherwise it sets IsMoreThanOneAdapter to true. An empty list, or a single null item, raises an
 * exception inside UpdateElements that is swallowed, so the previous values stay as they were.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Collections.Specialized;

namespace MVShared.View.Controls
{
    public class ToTextBoxRelapsingComboBox : Selector
    {
        /// <summary>
        /// Both properties are registered without metadata, so they start as null; the constructor
        /// then sets IsMoreThanOneAdapter to false.
        /// </summary>
        public static readonly DependencyProperty FirstItemStringProperty = DependencyProperty.Register("FirstItemString", typeof(string), typeof(ToTextBoxRelapsingComboBox));

        public static readonly DependencyProperty IsMoreThanOneAdapterProperty = DependencyProperty.Register("IsMoreThanOneAdapter", typeof(bool?), typeof(ToTextBoxRelapsingComboBox));
        
        static ToTextBoxRelapsingComboBox()
        {
            // Points the default style key at this type, so WPF looks for a style keyed by
            // ToTextBoxRelapsingComboBox instead of the Selector one. Without a matching style,
            // the control has no template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToTextBoxRelapsingComboBox), new FrameworkPropertyMetadata(typeof(ToTextBoxRelapsingComboBox)));
        }
        public ToTextBoxRelapsingComboBox()
        {
            // The control itself takes no focus. It starts in the one-item state until items
            // arrive.
            this.Focusable = false;
            this.IsMoreThanOneAdapter = false;
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Resets the enumerator, requires at least one element (otherwise it throws
        /// ApplicationException) and returns that first element through first. The result is true
        /// when there is no second element or the second is null: [a] gives true, [a, null, b]
        /// gives true, [a, b] gives false. Enumerators from C# iterator methods throw
        /// NotSupportedException on Reset, which the catch in UpdateElements also absorbs.
        /// </summary>
        private static bool IsExactlyOneObject(IEnumerator  numerator, ref object first)
        {
            numerator.Reset();
            if (!numerator.MoveNext())
            {
                throw new ApplicationException();
            }
            first = numerator.Current;

            return !numerator.MoveNext() || numerator.Current == null;
        }
        
        public string FirstItemString
        {
            get
            {
                return ((string)(base.GetValue(ToTextBoxRelapsingComboBox.FirstItemStringProperty)));
            }
            set
            {
                base.SetValue(ToTextBoxRelapsingComboBox.FirstItemStringProperty, value);
            }
        }

        /// <summary>
        /// This class writes only true or false here. The getter's as bool? still yields null when
        /// nothing is stored.
        /// </summary>
        public bool? IsMoreThanOneAdapter
        {
            get
            {
                return base.GetValue(ToTextBoxRelapsingComboBox.IsMoreThanOneAdapterProperty) as bool?;
            }
            set
            {
                base.SetValue(ToTextBoxRelapsingComboBox.IsMoreThanOneAdapterProperty, value);
            }
        }


        /// <summary>
        /// A null ItemsSource is ignored, so the last FirstItemString and flag remain in place.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (newValue!=null)
                UpdateElements(newValue);
        } 
        
        /// <summary>
        /// Runs after the base has processed the change, so Items already reflects it. Every add,
        /// remove or reset re-evaluates the whole list.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if(base.Items==null)
                return;
            UpdateElements(base.Items);
        }

       
        private void UpdateElements(IEnumerable list)
        {
            try
            {
                object item = null;
                if (IsExactlyOneObject(list.GetEnumerator(),ref item))
                {
                    // The text is set before the item is selected. If the first item is null,
                    // ToString throws before anything changes, and the catch below leaves the
                    // selection and flag untouched.
                    FirstItemString = item.ToString();
                    SelectedItem = item;
                    IsMoreThanOneAdapter = false;
                }
                else 
                {
                    IsMoreThanOneAdapter = true;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
