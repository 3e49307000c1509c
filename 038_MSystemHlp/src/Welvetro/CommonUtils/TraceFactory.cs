using System;
using System.Diagnostics;

namespace Welvetro.CommonUtils
{
    /// <summary>
    /// Makes tracers that write through a given output delegate.
    /// </summary>
    public static class TraceFactory
    {
        public static ITraceFactory Create(DebugOutHandler output)
        {
            return new Factory(output);
        }

        private sealed class Factory : ITraceFactory
        {
            private readonly DebugOutHandler _output;

            public Factory(DebugOutHandler output)
            {
                _output = output;
            }

            public ITrace GetDebugTracer()
            {
                return new Tracer(_output);
            }
        }

        private sealed class Tracer : ITrace
        {
            private readonly DebugOutHandler _output;

            public Tracer(DebugOutHandler output)
            {
                _output = output;
            }

            public void Writeline(string format, params object[] args)
            {
                if (_output != null)
                    _output(format, args ?? new object[0]);
            }

            public void AssertAndWriteLine(string format, params object[] args)
            {
                Writeline(format, args);
                Debug.Fail(format);
            }

            public void TraceException(Exception ex)
            {
                Writeline("Exception: {0}", ex);
            }
        }
    }
}
