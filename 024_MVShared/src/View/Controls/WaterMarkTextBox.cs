/*
 * TextBox with a WaterMark string dependency property that defaults to the empty string, for
 * styles and bindings to use; the class adds no behaviour of its own.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace MVShared.View.Controls
{
    public class WaterMarkTextBox : TextBox
    {
        public static readonly DependencyProperty WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string), typeof(WaterMarkTextBox), new PropertyMetadata(String.Empty));
        public string WaterMark { get { return (string)GetValue(WaterMarkProperty); } set { SetValue(WaterMarkProperty, value); } }
    }
}
