/*
 * Full-screen window that sits behind a child dialog and closes once that dialog returns. The
 * caller's ShowDialog blocks while this window loads, opens the child modally with itself as
 * owner, stores the child's result and closes; that result is then returned to the caller.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using MWindowsFormsHlp;
using Drawing = System.Drawing;
using System.Threading;
using System.Windows.Threading;

namespace MVShared.View.Controls
{
	/// <summary>
	/// Interaction logic for WndGrayBackground.xaml
	/// </summary>
	public partial class WndGrayBackground : Window, IWndGrayBackground
	{
		private IWndGrayBackgroundChild _child;

		public static IWndGrayBackground GetInstance(IWndGrayBackgroundChild child)
		{
			return new WndGrayBackground(child);
		}

		private bool? _childRes = null;

		private WndGrayBackground(IWndGrayBackgroundChild child)
		{
			_child = child;
			// The handlers are attached before InitializeComponent so that Initialized, raised as
			// the XAML finishes loading, reaches FullscreenMode.
			base.Loaded += new RoutedEventHandler(WndGrayBackground_Loaded);
			base.Initialized += new EventHandler(WndGrayBackground_Initialized);

			InitializeComponent();
		}

		private void WndGrayBackground_Loaded(object sender, RoutedEventArgs e)
		{
			// BeginInvoke queues the child dialog behind the Loaded event, so this window finishes
			// showing first. With no child, the window closes at once and the result stays null.
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
				{
					if (_child != null)
					{
						_childRes = _child.ShowDialog(this);
					}
					Close();
				}));
		}

		private void WndGrayBackground_Initialized(object sender, EventArgs e)
		{
			FullscreenMode();
		}

		private void FullscreenMode()
		{
			// init calc variables
			WindowInteropHelper helper = new WindowInteropHelper(this);
			Drawing::Graphics g = Drawing::Graphics.FromHwnd(helper.Handle);
			double dpix = g.DpiX;
			double dpiy = g.DpiY;
			double y = 0;
			double height = 0;
			double x = 0;
			double width = 0;

			ScreenHelper.GetFullScreenValues(dpix, dpiy, ref y, ref x, ref width, ref height);

			// set fullscreen values
			this.Left = x;
			this.Top = y;
			this.Width = width;
			this.Height = height;
		}

		bool? IWndGrayBackground.ShowDialog(Window owner)
		{
			if (owner == null)
				throw new ArgumentException();

			Owner = owner;
			ShowDialog();
			Owner = null;

			return _childRes;
		}
	}
}
