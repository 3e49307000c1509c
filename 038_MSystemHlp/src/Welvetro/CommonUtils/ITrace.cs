using System;

namespace Welvetro.CommonUtils
{
    public interface ITrace
    {
        void Writeline(string format, params object[] args);
        void AssertAndWriteLine(string format, params object[] args);
        void TraceException(Exception ex);
    }
}
