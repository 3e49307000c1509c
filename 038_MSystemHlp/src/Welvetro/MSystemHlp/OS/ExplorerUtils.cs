using System;
using System.Runtime.InteropServices;
using Welvetro.CommonUtils;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>The Windows Explorer's taskbar: bringing it to the front (e.g. after a deskband was shown).</summary>
    public class ExplorerUtils
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private readonly ITrace _tracer;

        private ExplorerUtils(ITraceFactory traceFactory)
        {
            _tracer = traceFactory.GetDebugTracer();
        }

        public static ExplorerUtils Create(ITraceFactory traceFactory)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory);
            return new ExplorerUtils(traceFactory);
        }

        public bool BringExplorerToFront()
        {
            try
            {
                IntPtr taskbar = FindWindow("Shell_TrayWnd", null);
                return taskbar != IntPtr.Zero && SetForegroundWindow(taskbar);
            }
            catch (Exception e)
            {
                _tracer.TraceException(e);
                return false;
            }
        }
    }
}
