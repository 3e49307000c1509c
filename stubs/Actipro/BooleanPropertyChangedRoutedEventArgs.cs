// Stand-in for the third-party editors library: event arguments of a boolean property change
// (old and new value), written from the program's callers.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public delegate void BooleanPropertyChangedRoutedEventHandler(object sender, BooleanPropertyChangedRoutedEventArgs e);

    public class BooleanPropertyChangedRoutedEventArgs : RoutedEventArgs
    {
        public bool OldValue { get; private set; }
        public bool NewValue { get; private set; }

        public BooleanPropertyChangedRoutedEventArgs(bool oldValue, bool newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
