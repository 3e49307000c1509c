/*
 * WPF control whose look comes from a theme style keyed by its own type. It exposes command,
 * search text, items, selected item and watermark as dependency properties for the template to
 * bind. When the template supplies a watermark text box named PART_waterMarkTextBox, pressing
 * Enter in it executes Command.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MVShared.View.Controls
{
    public class SearchComboBox : Control
    {
        /// <summary>
        /// All five properties are registered without metadata, so each defaults to null and has no
        /// change callback.
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        public static readonly DependencyProperty SearchTextProperty;
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty WaterMarkProperty;

        private const string WaterMarkTextBoxTemplateName = "PART_waterMarkTextBox";
        private WaterMarkTextBox _templateWaterMarkTextBox;
        
        static SearchComboBox()
        {
            CommandProperty = DependencyProperty.Register("Command",
                typeof(RoutedCommand),
                typeof(SearchComboBox));

            SearchTextProperty = DependencyProperty.Register("SearchText",
                typeof(string),
                typeof(SearchComboBox));

            ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
                typeof(System.Collections.IEnumerable),
                typeof(SearchComboBox));

            SelectedItemProperty = DependencyProperty.Register("SelectedItem",
                typeof(object),
                typeof(SearchComboBox));

            WaterMarkProperty = DependencyProperty.Register("WaterMark",
                typeof(object),
                typeof(SearchComboBox));

            // Makes WPF look up the default style by this type instead of by Control; without a
            // matching style, the control shows no template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchComboBox),
                new FrameworkPropertyMetadata(typeof(SearchComboBox)));
        }

        public SearchComboBox()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A missing part, or one of another type, yields null, and Enter then does nothing.
            this._templateWaterMarkTextBox = this.GetTemplateChild(SearchComboBox.WaterMarkTextBoxTemplateName) as WaterMarkTextBox;

            if (this._templateWaterMarkTextBox != null)
            {
                this._templateWaterMarkTextBox.KeyDown += new KeyEventHandler(_templateWaterMarkTextBox_KeyDown);
            }
        }

        /// <summary>
        /// Runs the command with a null parameter and a null target, so WPF routes it from the
        /// element holding keyboard focus. The handler gets no search text through the parameter
        /// and has to read it elsewhere, for example from the SearchText binding.
        /// </summary>
        private void _templateWaterMarkTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e != null && e.Key == Key.Return && this.Command != null)
            {
                this.Command.Execute(null, null);
            }
        }

        #region Public properties

        public RoutedCommand Command
        {
            // A value of another type comes back as null because of the as cast.
            get { return GetValue(CommandProperty) as RoutedCommand; }
            set { SetValue(CommandProperty, value); }
        }

        public string SearchText
        {
            get { return GetValue(SearchTextProperty) as string; }
            set { SetValue(SearchTextProperty, value); }
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public object WaterMark
        {
            get { return this.GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }

        #endregion
    }
}
