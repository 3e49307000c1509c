// Stand-in for the third-party editors library: event arguments of a string property change
// (old and new value), written from the program's callers.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public delegate void StringPropertyChangedRoutedEventHandler(object sender, StringPropertyChangedRoutedEventArgs e);

    public class StringPropertyChangedRoutedEventArgs : RoutedEventArgs
    {
        public string OldValue { get; private set; }
        public string NewValue { get; private set; }

        public StringPropertyChangedRoutedEventArgs(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
