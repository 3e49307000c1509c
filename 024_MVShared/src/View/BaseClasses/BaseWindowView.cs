using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using MVShared.Model;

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

        private FrameworkElement _glasControl;

        /// <summary>
        /// The control at the window's top that shows the glass frame (Vista and later, with desktop
        /// composition): the frame is extended over its height. Without composition the window keeps
        /// its normal background.
        /// </summary>
        protected void SetGlasControl(FrameworkElement control)
        {
            _glasControl = control;
            if (control == null) return;
            control.SizeChanged += (s, e) => ApplyGlas();
            if (_hwnd.Handle != IntPtr.Zero) ApplyGlas();
            else SourceInitialized += (s, e) => ApplyGlas();
        }

        private void ApplyGlas()
        {
            if (_glasControl == null || _hwnd.Handle == IntPtr.Zero) return;
            try
            {
                if (!MVShared.View.Helper.Win32ApiAeroGlass.DwmIsCompositionEnabled())
                {
                    RestoreNormalBackground();
                    return;
                }
                var margins = new MVShared.View.Helper.Win32ApiAeroGlass.MARGINS
                {
                    Top = (int)(_glasControl.ActualHeight * GetDpiY() / 96.0)
                };
                MVShared.View.Helper.Win32ApiAeroGlass.DwmExtendFrameIntoClientArea(_hwnd.Handle, ref margins);
                HwndSource source = HwndSource.FromHwnd(_hwnd.Handle);
                if (source != null && source.CompositionTarget != null)
                {
                    source.CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;
                }
                RestoreTransparentBackground();
            }
            catch (DllNotFoundException)
            {
                RestoreNormalBackground();
            }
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
