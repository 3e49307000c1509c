using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Threading;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp.OS;

namespace WindowMessages
{
    /// <summary>
    /// An invisible message-only window that receives registered window messages from other
    /// processes and hands each to its handlers.
    /// </summary>
    public class HiddenWindow : NativeWindow, IDisposable
    {
        private static readonly IntPtr HWND_MESSAGE = new IntPtr(-3);

        /// <summary>A handler of one message, run on the dispatcher it was created for.</summary>
        public class MsgHandler
        {
            private readonly Dispatcher _dispatcher;
            private readonly Action<IntPtr, IntPtr> _handler;

            private MsgHandler(Dispatcher dispatcher, Action<IntPtr, IntPtr> handler)
            {
                _dispatcher = dispatcher;
                _handler = handler;
            }

            /// <summary>The handler gets (lParam, wParam) and runs on the calling thread's dispatcher.</summary>
            public static MsgHandler CreateForCurrentDispatcher(Action<IntPtr, IntPtr> handler)
            {
                return new MsgHandler(Dispatcher.CurrentDispatcher, handler);
            }

            internal void Handle(IntPtr lParam, IntPtr wParam)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.Normal, _handler, lParam, wParam);
            }
        }

        private readonly Dictionary<uint, List<MsgHandler>> _handlers = new Dictionary<uint, List<MsgHandler>>();
        private readonly ITrace _tracer;

        public HiddenWindow(ITraceFactory traceFactory, Dictionary<WndMsg, List<MsgHandler>> handlers)
        {
            _tracer = traceFactory.GetDebugTracer();
            foreach (var pair in handlers)
            {
                if (pair.Key.Id != 0) _handlers[pair.Key.Id] = pair.Value;
            }
            try
            {
                CreateHandle(new CreateParams { Caption = "NMHiddenWindow", Parent = HWND_MESSAGE });
            }
            catch (Exception e)
            {
                _tracer.TraceException(e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            List<MsgHandler> list;
            if (_handlers.TryGetValue((uint)m.Msg, out list))
            {
                foreach (MsgHandler h in list) h.Handle(m.LParam, m.WParam);
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        public void Dispose()
        {
            if (Handle != IntPtr.Zero) DestroyHandle();
        }
    }
}
