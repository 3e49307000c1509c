using System.Windows;

namespace MVShared.View.AttachedProperties
{
    /// <summary>
    /// Attached bool flag that marks an input control as having an error; styles and triggers can
    /// bind to it on any element.
    /// </summary>
    public static class InputControlHasErrorAP
    {
        public static bool GetInputControlHasError(DependencyObject obj)
        {
            // An unset flag reads as false, the default for bool in the registration.
            return (bool)obj.GetValue(InputControlHasErrorProperty);
        }

        public static void SetInputControlHasError(DependencyObject obj, bool value)
        {
            obj.SetValue(InputControlHasErrorProperty, value);
        }

        // Using a DependencyProperty as the backing store for InputControlHasError.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InputControlHasErrorProperty =
            DependencyProperty.RegisterAttached("InputControlHasError", typeof(bool), typeof(InputControlHasErrorAP));
    }
}
