/*
 * Usage reporting. SendNow transmits a URI with a label at once and returns success. The other
 * methods only enqueue events; one of them takes internet availability as a nullable flag.
 */
namespace MVShared.Model
{
    public interface IInPixReporting
    {
        void EnqueueInPixFollowRedirects(string uri, string category);

        bool SendNow(string uri, string label);

        void EnqueueFAQFachglossar(bool? inetAvailability);
        void EnqueueInPixCnfWLANChannelCalled();
        void EnqueueInPixCnfWLANChannelSuccess();
        void EnqueueInPixBandwidthTestCalled();
        void EnqueueInPixReepaterW100FirmwareupgradeSuccess();
    }
}
