/*
 * Plain data items for an image combo box: a drawing, caption, size and ID, plus a subclass that
 * adds a user-info icon index.
 */
using System.Windows.Media;

namespace MVShared.View.Controls
{
    public class ComboBoxImageItem
    {
        public DrawingImage Image { get; set; }
        public string Text { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public int ID { get; set;}
    }

    public class ComboBoxImageItemWithNetworkDeviceUserInfoIcon : ComboBoxImageItem
    {
        public int UserInfoIconIndex { get; set; }
    }
}
