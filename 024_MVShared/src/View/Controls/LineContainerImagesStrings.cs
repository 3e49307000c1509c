/*
 * Plain input description of one line of the connection display. When
 * VMConnectionCtrl.SetSingleLineImagesStrings copies it into a SingleLineContainer, a null image
 * enum hides that image and a null or empty string hides that text.
 */
using MVShared.View.Helper;

namespace MVShared.View.Controls
{
	public class LineContainerImagesStrings
	{
		public ImagesEnum? ImageFront { get; set; }
		public string TextFront { get; set; }

		public ImagesEnum? LineFront { get; set; }
		public ImagesEnum? ConnectionType { get; set; }
		public string TextConnectionTypeAndDuration { get; set; }


		public ImagesEnum? LineMiddle { get; set; }
		public ImagesEnum? NetworkDevice { get; set; }
		/// <summary>
		/// Read only when NetworkDevice is non-null; otherwise it has no effect.
		/// </summary>
		public ImageAlignment NetworkDeviceAlignment { get; set; }
		public string TextMiddle { get; set; }


		public ImagesEnum? LineBack { get; set; }
		public ImagesEnum? LineBackStateOverlayX { get; set; }
		public bool LineBackStateOverlayXClickable { get; set; } //indicates whether the LineBackStateOverlayX is clickable to remove e.g. a locked connection
		public ImagesEnum? ImageBack { get; set; }
		public string TextConnTypeBackUpper { get; set; }
		public string TextConnTypeBackLower { get; set; }
		public string TextBack { get; set; }
	}
}
