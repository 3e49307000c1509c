using System;
using Welvetro.CommonUtils;

namespace Welvetro.Transferrate
{
    /// <summary>
    /// Source of the current transfer rates of the internet connection. A registered handler gets
    /// (upload, download) per second, each passed through its norm function first (e.g. bytes to
    /// kBit); errors go to onException.
    /// </summary>
    public interface IRegisterForTransferRate
    {
        void RegisterWithSource(Action<double, double> handler, ITrace tracer, Func<double, double> normUpload,
            Func<double, double> normDownload, Action<Exception> onException, string name);

        void UnregisterFromSource(Action<double, double> handler);
    }
}
