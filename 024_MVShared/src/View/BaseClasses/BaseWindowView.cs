using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using MVShared.Model;
using MVShared.View.Helper;

namespace MVShared.View.BaseClasses
{
    /// <summary>
    /// Window base of the main windows: hooks the window procedure for the registered remote-command
    /// message (wParam = NMRemoteCommand, lParam = its argument, the result goes back to the sender)
    /// and the taskbar's "TaskbarButtonCreated" message, and gives the DPI of the window.
    /// </summary>
    public class BaseWindowView : Window
    {
        /// <summary>Name of the registered remote-command message; it carries the API version.</summary>
        public static readonly string NMRemoteCommandMessageName = "NMRemoteCommand" + RemoteCommandHelper.NMRemoteCommandAPIVersion;

        protected WindowInteropHelper _hwnd;

        private uint _wmRemoteCommand;
        private uint _wmTaskbarButtonCreated;
        private const int WM_DWMCOMPOSITIONCHANGED = 0x031E;

        private FrameworkElement _glasControl;
        private HelperAeroGlass _aeroGlass;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        public BaseWindowView()
        {
            _hwnd = new WindowInteropHelper(this);
        }

        public virtual bool Init()
        {
            return true;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            _wmRemoteCommand = RegisterWindowMessage(NMRemoteCommandMessageName);
            _wmTaskbarButtonCreated = RegisterWindowMessage("TaskbarButtonCreated");
            HwndSource source = HwndSource.FromHwnd(_hwnd.Handle);
            if (source != null)
            {
                source.AddHook(WndProc);
            }
            ApplyGlas();
        }

        /// <summary>
        /// Extends the glass frame of the window from the top edge down to the bottom of the given
        /// control (the window's top area). With desktop composition the control's background is
        /// made transparent, without it the normal background is kept; this is repeated when
        /// composition is switched.
        /// </summary>
        protected void SetGlasControl(FrameworkElement glasControl)
        {
            _glasControl = glasControl;
            if (_glasControl != null)
            {
                _glasControl.SizeChanged += (s, e) => ApplyGlas();
            }
            ApplyGlas();
        }

        private void ApplyGlas()
        {
            if (_glasControl == null || _hwnd.Handle == IntPtr.Zero)
            {
                return;
            }
            if (_aeroGlass == null)
            {
                _aeroGlass = new HelperAeroGlass(this, _hwnd);
            }
            if (Win32ApiAeroGlass.DwmIsCompositionEnabled())
            {
                double bottom = _glasControl.IsLoaded
                    ? _glasControl.TranslatePoint(new Point(0, _glasControl.ActualHeight), this).Y
                    : _glasControl.ActualHeight;
                double scale = GetDpiY() / 96.0;
                _aeroGlass.ExtendAeroGlassFrame(new Thickness(0, bottom * scale, 0, 0));
                RestoreTransparentBackground();
            }
            else
            {
                _aeroGlass.ExtendAeroGlassFrame(new Thickness(0));
                RestoreNormalBackground();
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (_wmRemoteCommand != 0 && (uint)msg == _wmRemoteCommand)
            {
                handled = true;
                return new IntPtr(ReceivedNMRemoteCommand(wParam, lParam));
            }
            if (_wmTaskbarButtonCreated != 0 && (uint)msg == _wmTaskbarButtonCreated)
            {
                ReceivedWMTaskbarButtonCreated();
            }
            if (msg == WM_DWMCOMPOSITIONCHANGED)
            {
                ApplyGlas();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// A remote command for this window; the base has no handler for it.
        /// </summary>
        protected virtual int ReceivedNMRemoteCommand(IntPtr wParam, IntPtr lParam)
        {
            return (int)NMRemoteCommandErrorCode.Error_RemoteCommandChannelNotImplemented;
        }

        /// <summary>The taskbar button of the window has been (re)created.</summary>
        protected virtual void ReceivedWMTaskbarButtonCreated()
        {
        }

        public virtual float GetDpiX()
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source != null && source.CompositionTarget != null)
            {
                return (float)(96.0 * source.CompositionTarget.TransformToDevice.M11);
            }
            return 96f;
        }

        public virtual float GetDpiY()
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source != null && source.CompositionTarget != null)
            {
                return (float)(96.0 * source.CompositionTarget.TransformToDevice.M22);
            }
            return 96f;
        }

        /// <summary>The glass area is not available: the window shows its normal background.</summary>
        public virtual void RestoreNormalBackground()
        {
        }

        /// <summary>The glass area is shown: the glass control's background is made transparent.</summary>
        public virtual void RestoreTransparentBackground()
        {
        }
    }
}
