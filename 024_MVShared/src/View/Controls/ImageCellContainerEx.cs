/*
 * Extends the image cell with bindable horizontal alignment, vertical alignment and stretch
 * values, so a view can position an image within its cell. The defaults stretch the image both
 * ways and fill the cell.
 */
using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
	public class ImageCellContainerEx : ImageCellContainer
	{
		public MViewType<System.Windows.HorizontalAlignment> HoriAlignment { get; set; }
		public MViewType<System.Windows.VerticalAlignment> VertiAlignment { get; set; }
		public MViewType<System.Windows.Media.Stretch> StretchProp { get; set; }

		public ImageCellContainerEx()
			: base()
		{
			HoriAlignment = new MViewType<System.Windows.HorizontalAlignment>(System.Windows.HorizontalAlignment.Stretch);
			VertiAlignment = new MViewType<System.Windows.VerticalAlignment>(System.Windows.VerticalAlignment.Stretch);
			StretchProp = new MViewType<System.Windows.Media.Stretch>(System.Windows.Media.Stretch.Fill);
		}
	}
}
