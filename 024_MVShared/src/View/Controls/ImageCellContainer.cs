using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
	/// <summary>
	/// Each value is wrapped in an MViewType so the view binds to it and picks up later changes.
	/// </summary>
	public class ImageCellContainer
	{
#region public_properties

		public MViewType<System.Windows.Media.DrawingImage> Image { get; set; }
		public MViewType<System.Windows.Visibility> IsVisible { get; set; }

#endregion public_properties

#region default_constructor

		/// <summary>
		/// Constructor; creates new image and visiblity containers, sets the initial image to null and the initial visibility to collapsed
		/// </summary>
		public ImageCellContainer()
		{
			// Starts with no image and collapsed until a line is set.
			Image = new MViewType<System.Windows.Media.DrawingImage>(null);
			IsVisible = new MViewType<System.Windows.Visibility>(System.Windows.Visibility.Collapsed);
		}

#endregion default_constructor

	}
}
