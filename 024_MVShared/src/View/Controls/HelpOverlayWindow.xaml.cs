using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MWindowsFormsHlp;

namespace MVShared.View.Controls
{
	/// <summary>
	/// HelpOverlayWindow besitzt das Gui und die Programmlogik, die für die Darstellung eines Hilfetextes
	/// mit optionalen Links oder Button notwendig sind. Das Fenster ist nicht modal und hat
	/// keine Frames.
	/// </summary>
	public partial class HelpOverlayWindow : Window, IDisposable
	{
		public MViewType<FlowDocument> HelpText { get; set; }
		public CustomCommandTarget CCTCloseButton { get; private set; }
		public CustomCommandTarget CCTMoreInformationButton { get; private set; }

		public MViewType<PointerPosition> PointerPos {get; private set;}
		public MViewType<double> PointerLength {get; private set;}


		#region Beteiligte Objekte
		// ReSharper disable once InconsistentNaming
		private IHelpOverlayAction _helpOverlayActionDelegate;
		/// <summary>Wenn der ActionButton auf der View stört, kann hier gezielt ein URL-Sprungziel
		/// angegeben werden, der beim Klicken geöffnet wird bzw. der HelpTopic-Wert kann angegeben werden,
		/// der dann das entsprechend bestimmte CHM-Dokument öffnet.</summary>
		private string _actionURL;
		private Nullable<HelpTopic> _actionHelpTopic;

		private UIElement _placementTarget;
		private WindowInteropHelper _hwnd;
		#endregion //Beteiligte Objekte


		const double _pointerLength = 20;
		const double _pointerWidthDivisor = 6;


		#region Konstruktor(en)
		/// <summary>
		/// The more-information button is shown only when actionURL or actionHelpTopic is given; a
		/// URL takes precedence over the topic when clicked.
		/// </summary>
		public HelpOverlayWindow(FlowDocument flowdocument, IHelpOverlayAction overlayActionDelegate, string moreInformationButtonText, 
			string actionURL, Nullable<HelpTopic> actionHelpTopic, UIElement placementTarget)
		{
			_helpOverlayActionDelegate = overlayActionDelegate;
			_actionURL = actionURL;
			_actionHelpTopic = actionHelpTopic;
			_placementTarget = placementTarget;

			CCTCloseButton = new CustomCommandTarget(null, null, null);
			CCTCloseButton.Executed += CCTCloseButton_Executed;
			CCTMoreInformationButton = new CustomCommandTarget(moreInformationButtonText, null, null);
			CCTMoreInformationButton.Executed += CCTMoreInformationButton_Executed;

			//Datacontext
			HelpText = new MViewType<FlowDocument>(flowdocument);

			// TopLeft is the default for a window that sits below its target;
			// AdjustWindowPlacement may later switch it.
			PointerPos = new MViewType<PointerPosition>(PointerPosition.TopLeft);
			PointerLength = new MViewType<double>(_pointerLength);

			if (_actionURL == null && !_actionHelpTopic.HasValue)
				CCTMoreInformationButton.Visibility.Value = Visibility.Collapsed;
			else 
				CCTMoreInformationButton.Visibility.Value = Visibility.Visible;

			// Bindings to these properties work at first render because they are created before
			// InitializeComponent and DataContext is set afterwards.
			InitializeComponent();
			DataContext = this;
			// Closing always disposes, so the window cannot be shown again after it closes.
			Closed += HelpOverlayWindow_Closed;
		}
		#endregion //Konstruktor(en)

		#region Overhedings
		/// <summary>
		/// The window has no frame, so clicking anywhere on it lets the user drag it.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			this.DragMove();
			base.OnMouseLeftButtonDown(e);
		}

		/// <summary>
		/// Losing focus closes the popup. Close can throw if the window is already closing, which
		/// is why exceptions here are caught.
		/// </summary>
		protected override void OnDeactivated(EventArgs e)
		{
			try
			{
				Close();
				base.OnDeactivated(e);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Placement needs the window handle and the presentation source, and neither exists before
		/// this point.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			InitializeWindowHandler();

			AdjustWindowPlacement();

			base.OnSourceInitialized(e);
		}

		#endregion Overheadings


		/// <summary>
		/// Creates the helper only once, even if the method is called again.
		/// </summary>
		void InitializeWindowHandler()
		{
			if (_hwnd != null)
				return;

			_hwnd = new WindowInteropHelper(this);
		}

		/// <summary>
		/// Legt die Standardplatzierung des Fensters fest
		/// 
		/// Windows arbeiten mit DIPs, also Koordinaten mit in Bruchteilen Pixel.  Der Wert ergibt sich aus 96dpi/freiedichte.
		/// Gleichzeitig sind die Units aber in Units,d.h. 96*Freiedichte angegeben, welches dann wie erwartet verdichtet angzeigt wird.
		/// </summary>
		void AdjustWindowPlacement()
		{
			try
			{
				// The result is not used further.
				var root = GetRootVisual(_placementTarget);

				//Position OnScreen berechnen
				var posControl = _placementTarget.PointToScreen(new Point(0, 0));    //liefert Koordinaten in Device-Units

				//Position OnDevice
				var helpfensterHandle = PresentationSource.FromVisual(this);
				// PointToScreen returns device pixels; this transform converts them to DIPs so
				// they match Left and Top. For example, at 144 dpi, 300 px becomes 200 DIP.
				var compositionTargetFromDevice = helpfensterHandle.CompositionTarget.TransformFromDevice;
				var posControlInDestMetric = compositionTargetFromDevice.Transform(posControl);

				//ScreenParmaetr abfragen
				double dpiX, dpiY;

				// Takes DPI from this window's handle so the nearest-screen lookup uses the same
				// scale.
				var screengrpx = System.Drawing.Graphics.FromHwnd(_hwnd.Handle);
				dpiX = screengrpx.DpiX;
				dpiY = screengrpx.DpiY;

				//Positionsparameter ergänzen
				double sx = posControlInDestMetric.X;
				// The initial position puts the window directly below the target, aligned with its
				// left edge.
				double sy = posControlInDestMetric.Y + _placementTarget.RenderSize.Height;

				//Neues Rect für das eigentliche Fenster im DIP-Modus für den target-DeviceContext...
				var wndrect = new Rect(sx, sy, ActualWidth, ActualHeight);

				//An den nearesten AvailableScreen (wäre ja eigentlich sowieso der benutze Monitor) orientieren
				System.Windows.Rect scrd = new Rect();
				MWindowsFormsHlp.ScreenHelper.GetNearestScreenDIP(wndrect, dpiX, dpiY, ref scrd);

				// Stays null unless a placement step flips the pointer, so the default TopLeft is
				// kept.
				PointerPosition? pointerPos = null;
				// Flipping above the target has to happen before clamping, so the clamp can still
				// correct a flip that would cross the top edge.
				wndrect = AdjustWindowPlacementToPlacementTarget(wndrect, scrd, posControlInDestMetric, ref pointerPos);
				wndrect = AdjustWindowPlacementToScreenBorders(wndrect, scrd, ref pointerPos);

				if (pointerPos != null)
					PointerPos.Value = (PointerPosition)(pointerPos);

				//rechts über den Schieberegler hinausgehen, dann PointerPos über der rechte Eckpunkt legen
				if (wndrect.Left + this.ActualWidth / _pointerWidthDivisor < posControlInDestMetric.X)
				{
					// Pointer at the top means the window is below the target; the pointer only
					// moves to the right side here.
					if ((PointerPosition)PointerPos.Value == PointerPosition.TopLeft)
						PointerPos.Value = PointerPosition.TopRight;
					else
						PointerPos.Value = PointerPosition.BottomRight;
				}

				//Verschiebung zum entsprechender Position
				Left = wndrect.Left;
				// ActualWidth and ActualHeight are used throughout this method, so placement
				// assumes the layout has already been measured.
				Top = wndrect.Top;

			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// If the window would run past the bottom of the screen, it moves above the target, ending
		/// at the target's top edge.
		/// </summary>
		Rect AdjustWindowPlacementToPlacementTarget(Rect windowRectDIP, Rect screenRectDIP,
			Point placementTargetScreenDIP, ref PointerPosition? pointerPos)
		{
			//Wenn das Fenster unter den Bildschirmrandanzeige gehen würde, Fenster weiter hoch schieben und Pointer auf Ecke LeftBottom
			if (windowRectDIP.Bottom > screenRectDIP.Bottom)
			{
				// Uses the target's top, not its bottom, so the window sits fully above the
				// control.
				windowRectDIP.Y = placementTargetScreenDIP.Y - this.ActualHeight;
				pointerPos = PointerPosition.BottomLeft;
			}

			return windowRectDIP;
		}

		/// <summary>
		/// The order matters: the right-edge check comes last, so a window wider than the screen
		/// ends up aligned to the right edge.
		/// </summary>
		Rect AdjustWindowPlacementToScreenBorders(Rect windowRectDIP, Rect screenRectDIP, ref PointerPosition? pointerPos)
		{
			//Wenn Fenster außerhalb des Bildrandes geht, limitieren
			if (windowRectDIP.Top < screenRectDIP.Top)
			{
				windowRectDIP.Y = screenRectDIP.Top;
				// Once the window is forced to the top edge it no longer meets the target, so the
				// pointer is hidden.
				PointerLength.Value = 0d;
			}

			if (windowRectDIP.Left < screenRectDIP.Left)
				windowRectDIP.X = screenRectDIP.Left;

			if (windowRectDIP.Right > screenRectDIP.Right)
				windowRectDIP.X = screenRectDIP.Right - this.ActualWidth;

			return windowRectDIP;
		}

		/// <summary>
		/// Climbs to the top of the visual tree; with a null child, GetParent throws.
		/// </summary>
		static Visual GetRootVisual(Visual child)
		{
			DependencyObject current = child;
			DependencyObject parent;
			while ((parent = VisualTreeHelper.GetParent(current)) != null)
				current = parent;

			return current as Visual;
		}

		#region EventBehandlung
		private void HelpOverlayWindow_Closed(object sender, EventArgs e)
		{
			Dispose();
		}

		private void CCTMoreInformationButton_Executed(object sender, object parameter)
		{
			// A URL takes precedence over a help topic. The delegate is called without a null
			// check, so it must be given whenever a URL or topic is.
			if (_actionURL != null)
				_helpOverlayActionDelegate.OverlayHelpActionOpenURL(_actionURL);
			else
				if (_actionHelpTopic != null)
				_helpOverlayActionDelegate.OverlayHelpActionOpenCHM((HelpTopic)_actionHelpTopic);

			Close();
		}

		private void CCTCloseButton_Executed(object sender, object parameter)
		{
			Close();
		}
		#endregion //EventBehandlung


		#region IDisposable

		/// <summary>
		/// Only drops references; the window itself is not closed. It runs on Closed, so calling it
		/// earlier breaks the binding to HelpText.
		/// </summary>
		public void Dispose()
		{

			_helpOverlayActionDelegate = null;
			HelpText.Value = null;
			_placementTarget = null;
			_hwnd = null;
		}

		#endregion IDisposable
	
} //HelpOverlayWindow
} //MVShared.View.Controls
