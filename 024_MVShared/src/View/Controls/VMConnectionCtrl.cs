/*
 * View model for the connection control, holding three line containers plus bindable flags for
 * clicking and per-line disconnect overlays. SetSingleLineImagesStrings takes a
 * LineContainerImagesStrings description and pushes each text and image into the matching cells of
 * one line. It derives each cell's visibility from whether its input is present. All images are
 * produced by one reused ImageLoaderExt. The wrapper objects are created once and only their Value
 * is replaced, so bindings to them survive every update.
 */
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
	public class VMConnectionCtrl
	{
#region public_properties

		public SingleLineContainer[] Lines{ get; set; }
		public MViewType<bool> IsClickable { get; set; }
		public MViewType<bool> IsLine2NetworkDeviceClickable { get; set; }
		public MViewType<bool> IsLine0DisconnectOverlayEnabled { get; set; }
		public MViewType<bool> IsLine1DisconnectOverlayEnabled { get; set; }
		public MViewType<bool> IsLine2DisconnectOverlayEnabled { get; set; }
#endregion public_properties


#region default_constructor

		public VMConnectionCtrl()
		{
			// The array size is fixed at three; SetSingleLineImagesStrings accepts only index 0, 1
			// or 2.
			Lines= new SingleLineContainer[3];
			Lines[0] = new SingleLineContainer();
			Lines[1] = new SingleLineContainer();
			Lines[2] = new SingleLineContainer();
			IsClickable = new MViewType<bool>(true);
			IsLine2NetworkDeviceClickable = new MViewType<bool>(true);
			IsLine0DisconnectOverlayEnabled = new MViewType<bool>(false);
			IsLine1DisconnectOverlayEnabled = new MViewType<bool>(false);
			IsLine2DisconnectOverlayEnabled = new MViewType<bool>(false);
		}

#endregion default_constructor


#region methods


		/// <summary>
		/// Sets the images and strings of the specified line container
		/// </summary>
		/// <param name="li">The container with the images and strings</param>
		/// <param name="index">The index of the line</param>
		public bool SetSingleLineImagesStrings(LineContainerImagesStrings li, int index)
		{
			bool ret = false;

			// An index outside 0..2, for example 3 or -1, skips every assignment and leaves all
			// lines as they were. Inside the range, li must be non-null, because its members are
			// read directly.
			if ((Lines != null) && (index >= 0 && index < 3))
			{
				// Each text cell gets the raw string plus a visibility derived from it. For
				// example, "abc" gives Visible, while null or "" gives Collapsed, so an absent
				// field hides its cell instead of leaving blank space.
				Lines[index].TextFront.Text.Value = li.TextFront;
				Lines[index].TextFront.IsVisible.Value = GetStringElementVisiblity(li.TextFront);
				Lines[index].TextBack.Text.Value = li.TextBack;
				Lines[index].TextBack.IsVisible.Value = GetStringElementVisiblity(li.TextBack);
				Lines[index].TextMiddle.Text.Value = li.TextMiddle;
				Lines[index].TextMiddle.IsVisible.Value = GetStringElementVisiblity(li.TextMiddle);
				Lines[index].TextConnectionTypeAndDuration.Text.Value = li.TextConnectionTypeAndDuration;
				Lines[index].TextConnectionTypeAndDuration.IsVisible.Value = GetStringElementVisiblity(li.TextConnectionTypeAndDuration);
				Lines[index].TextConnTypeBackUpper.Text.Value = li.TextConnTypeBackUpper;
				Lines[index].TextConnTypeBackUpper.IsVisible.Value = GetStringElementVisiblity(li.TextConnTypeBackUpper);
				Lines[index].TextConnTypeBackLower.Text.Value = li.TextConnTypeBackLower;
				Lines[index].TextConnTypeBackLower.IsVisible.Value = GetStringElementVisiblity(li.TextConnTypeBackLower);
				
				// One loader serves all eight images. Its Image property is overwritten before
				// each ProvideValue call, so the order assign-then-provide must be kept for every
				// cell.
				ImageLoaderExt loadE = new ImageLoaderExt();

				loadE.Image = li.ImageFront;
				Lines[index].ImageFront.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				// Visibility follows the enum, not the loaded image: a null enum collapses the
				// cell whatever ProvideValue returned.
				Lines[index].ImageFront.IsVisible.Value = GetDrawingImageElementVisiblity(li.ImageFront);

				loadE.Image = li.ImageBack;
				Lines[index].ImageBack.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].ImageBack.IsVisible.Value = GetDrawingImageElementVisiblity(li.ImageBack);

				loadE.Image = li.ConnectionType;
				Lines[index].ConnectionType.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].ConnectionType.IsVisible.Value = GetDrawingImageElementVisiblity(li.ConnectionType);

				loadE.Image = li.LineBackStateOverlayX;
				Lines[index].LineBackStateOverlayX.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].LineBackStateOverlayX.IsVisible.Value = GetDrawingImageElementVisiblity(li.LineBackStateOverlayX);
				// Clickability is copied as given, independent of whether the overlay image is
				// visible.
				Lines[index].LineBackStateOverlayXClickable.Value = li.LineBackStateOverlayXClickable;

				loadE.Image = li.LineBack;
				Lines[index].LineBack.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].LineBack.IsVisible.Value = GetDrawingImageElementVisiblity(li.LineBack);

				loadE.Image = li.LineFront;
				Lines[index].LineFront.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].LineFront.IsVisible.Value = GetDrawingImageElementVisiblity(li.LineFront);
				
				loadE.Image = li.LineMiddle;
				Lines[index].LineMiddle.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].LineMiddle.IsVisible.Value = GetDrawingImageElementVisiblity(li.LineMiddle);
				
				loadE.Image = li.NetworkDevice;
				Lines[index].NetworkDevice.Image.Value = (System.Windows.Media.DrawingImage)(loadE.ProvideValue(null));
				Lines[index].NetworkDevice.IsVisible.Value = GetDrawingImageElementVisiblity(li.NetworkDevice);
				#region Alignment
				// Alignment is only touched when a network device image is given. With null, the
				// cell is hidden and keeps the alignment set by an earlier call.
				if (li.NetworkDevice != null)
				{
					switch (li.NetworkDeviceAlignment)
					{
						// Nothing and StretchAllDirections produce identical values, which match
						// the ImageCellContainerEx constructor defaults: stretch in both
						// directions and fill.
						case ImageAlignment.Nothing:
							{
								Lines[index].NetworkDevice.HoriAlignment.Value = System.Windows.HorizontalAlignment.Stretch;
								Lines[index].NetworkDevice.VertiAlignment.Value = System.Windows.VerticalAlignment.Stretch;
								Lines[index].NetworkDevice.StretchProp.Value = System.Windows.Media.Stretch.Fill;
								break;
							}
						// The NoStretch cases use Stretch.None, so the image keeps its natural
						// size and is pinned to a corner or the centre.
						case ImageAlignment.TopLeftNoStretch:
							{
								Lines[index].NetworkDevice.HoriAlignment.Value = System.Windows.HorizontalAlignment.Left;
								Lines[index].NetworkDevice.StretchProp.Value = System.Windows.Media.Stretch.None;
								Lines[index].NetworkDevice.VertiAlignment.Value = System.Windows.VerticalAlignment.Top;
								break;
							}
						case ImageAlignment.BottomLeftNoStretch:
							{
								Lines[index].NetworkDevice.HoriAlignment.Value = System.Windows.HorizontalAlignment.Left;
								Lines[index].NetworkDevice.StretchProp.Value = System.Windows.Media.Stretch.None;
								Lines[index].NetworkDevice.VertiAlignment.Value = System.Windows.VerticalAlignment.Bottom;
								break;
							}
						case ImageAlignment.StretchAllDirections:
							{
								Lines[index].NetworkDevice.HoriAlignment.Value = System.Windows.HorizontalAlignment.Stretch;
								Lines[index].NetworkDevice.VertiAlignment.Value = System.Windows.VerticalAlignment.Stretch;
								Lines[index].NetworkDevice.StretchProp.Value = System.Windows.Media.Stretch.Fill;
								break;
							}
						case ImageAlignment.CenterNoStretch:
							{
								Lines[index].NetworkDevice.HoriAlignment.Value = System.Windows.HorizontalAlignment.Center;
								Lines[index].NetworkDevice.VertiAlignment.Value = System.Windows.VerticalAlignment.Center;
								Lines[index].NetworkDevice.StretchProp.Value = System.Windows.Media.Stretch.None;
								break;
							}
						// Any other alignment value leaves the settings from an earlier call
						// unchanged.
						default:
							break;
					}
				}
				#endregion		
			}
			ret = true;
			return ret;
		}


		/// <summary>
		/// Returns the value to set the visibility of a text element depending if there is a valid string
		/// </summary>
		/// <param name="str">The string</param>
		private System.Windows.Visibility GetStringElementVisiblity(string str)
		{
			// IsNullOrEmpty treats null and "" alike; whitespace such as " " still counts as text
			// and yields Visible.
			if(string.IsNullOrEmpty(str))
				return System.Windows.Visibility.Collapsed;
			return System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Returns the value to set the visibility of an image depending if there is a valid value in the ImagesEnum
		/// </summary>
		/// <param name="img">The image enum value that informs if there is a valid image to use</param>
		private System.Windows.Visibility GetDrawingImageElementVisiblity(ImagesEnum? img)
		{
			// Any non-null enum value yields Visible, regardless of which image it names.
			if (img == null)
				return System.Windows.Visibility.Collapsed;
			return System.Windows.Visibility.Visible;
		}

#endregion methods

	}
}
