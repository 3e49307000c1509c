using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>Keeps the last successful result and the state of the last login.</summary>
    public interface IDataPersistence
    {
        IAnalysisResultVector LoadLastResult();
        void StoreResult(IAnalysisResultVector result);
        void StoreLoginRefused();
        bool WasLastLoginRefused();
    }
}
