using System;

namespace Welvetro.BookedBandwidth
{
    /// <summary>The provider's bandwidth service after a login.</summary>
    public interface ITelekomBandwidthService
    {
        IAnalysisResultVector CollectBandwidthInformationFromTelekomService();
    }
}
