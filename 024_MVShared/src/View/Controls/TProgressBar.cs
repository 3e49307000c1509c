/*
 * Adds three dependency properties to the standard ProgressBar, ValueText, Description and
 * UseGrayIndicator, for a style or template to bind to; the control adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.Controls
{
    public class TProgressBar : ProgressBar
    {
        /// <summary>
        /// Registered without metadata, so the string properties default to null and the getters
        /// return null until a value is set.
        /// </summary>
        public static readonly DependencyProperty ValueTextProperty = DependencyProperty.Register("ValueText", typeof(string), typeof(TProgressBar));
        public string ValueText
        {
            get { return GetValue(ValueTextProperty) as string; }
            set { SetValue(ValueTextProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
                    DependencyProperty.Register("Description", typeof(string), typeof(TProgressBar));

        public string Description
        {
            get
            {
                return GetValue(DescriptionProperty) as string;
            }
            set
            {
                SetValue(DescriptionProperty, value);

            }
        }

        /// <summary>
        /// Without metadata the default is false, which is why the unguarded bool cast in the
        /// getter works before any value is set.
        /// </summary>
        public static readonly DependencyProperty UseGrayIndicatorProperty =
                    DependencyProperty.Register("UseGrayIndicator", typeof(bool), typeof(TProgressBar));

        public bool UseGrayIndicator
        {
            get
            {
                return (bool)(GetValue(UseGrayIndicatorProperty));
            }
            set
            {
                SetValue(UseGrayIndicatorProperty, value);
            }
        }
    }
}
