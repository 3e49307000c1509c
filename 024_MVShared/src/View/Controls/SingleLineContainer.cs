/*
 * Groups the bindable cells that make up one line of the connection display: plain image cells,
 * one extended image cell for the network device, text cells and a clickability flag. The
 * constructor creates every cell, so a view can bind to any of them immediately and
 * VMConnectionCtrl can write values without null checks. All cells start collapsed because the
 * image and text cell constructors default to that.
 */
using MVShared.MView.DatabindingHelper;

namespace MVShared.View.Controls
{
	public class SingleLineContainer
	{
		#region public_properties

		public ImageCellContainer ImageFront { get; set; }
		public ImageCellContainer ImageBack { get; set; }
		public ImageCellContainer LineFront { get; set; }
		public ImageCellContainer LineMiddle { get; set; }
		public ImageCellContainer LineBack { get; set; }
		public ImageCellContainer ConnectionType { get; set; }
		/// <summary>
		/// This is the only extended cell, because only the network device image gets alignment and
		/// stretch settings.
		/// </summary>
		public ImageCellContainerEx NetworkDevice { get; set; }
		public ImageCellContainer LineBackStateOverlayX { get; set; }
		public MViewType<bool> LineBackStateOverlayXClickable { get; set; }
		public TextCellContainer TextFront { get; set; }
		public TextCellContainer TextMiddle { get; set; }
		public TextCellContainer TextBack { get; set; }
		public TextCellContainer TextConnectionTypeAndDuration { get; set; }
		public TextCellContainer TextConnTypeBackUpper { get; set; }
		public TextCellContainer TextConnTypeBackLower { get; set; }

		#endregion public_properties

		#region default_constructor

		/// <summary>
		/// Default constructor; creates all the containers
		/// </summary>
		public SingleLineContainer()
		{
			ImageFront = new ImageCellContainer();
			ImageBack = new ImageCellContainer();
			LineFront = new ImageCellContainer();
			LineMiddle = new ImageCellContainer();
			LineBack = new ImageCellContainer();
			ConnectionType = new ImageCellContainer();
			NetworkDevice = new ImageCellContainerEx();
			LineBackStateOverlayX = new ImageCellContainer();
			// Starts false, so the overlay is not clickable until a line description sets it.
			LineBackStateOverlayXClickable = new MViewType<bool>(false);
			TextFront = new TextCellContainer();
			TextMiddle = new TextCellContainer();
			TextBack = new TextCellContainer();
			TextConnectionTypeAndDuration = new TextCellContainer();
			TextConnTypeBackUpper = new TextCellContainer();
			TextConnTypeBackLower = new TextCellContainer();
		}

		#endregion default_constructor
	}
}
