/*
 * Declares a templated control with two dependency properties, a tooltip text and a three-state
 * State. Its look comes from the theme style keyed by its type.
 */
using System.Windows.Controls;
using System.Windows;

namespace MVShared.View.Controls
{
    public class TrafficLightLed : Control
    {

        #region ToolTipText

        public static readonly DependencyProperty ToolTipTextProperty =
                   DependencyProperty.Register("ToolTipText", typeof(string),typeof(TrafficLightLed));

        public string ToolTipText {
            get { return GetValue(ToolTipTextProperty) as string; }
            set { SetValue(ToolTipTextProperty, value); }
        }
        #endregion ToolTipText


        #region State

        public static readonly DependencyProperty StateProperty =
                   DependencyProperty.Register("State", typeof(bool?), typeof(TrafficLightLed));

        public bool? State
        {
            // GetValue returns null for an unset State, since the registration gives no default
            // value and bool? defaults to null.
            get { return GetValue(StateProperty) as bool?; }
            set { SetValue(StateProperty, value); }
        }
        #endregion State

        static TrafficLightLed()
        {
            // This override makes WPF use the style keyed by TrafficLightLed instead of the base
            // Control style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TrafficLightLed), 
                new FrameworkPropertyMetadata(typeof(TrafficLightLed)));
        }
    }
}
