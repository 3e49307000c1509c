using Welvetro.MSystemHlp.WLAN;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Error state of a WLAN set-up page's data: why the page could not be used.
    /// </summary>
    public class CnfWLANErrorHelper
    {
        public enum CnfWLANErrorCode
        {
            NoError = 0,
            WLAN_NotAvailable,
            NoDeviceFound,
        }

        public CnfWLANErrorCode Error { get; set; }

        /// <summary>
        /// The error for an availability of the WLAN API: none while it is available (or not
        /// known), else the given one.
        /// </summary>
        public CnfWLANErrorCode Match4(WlanApiAvailability availability, CnfWLANErrorCode notAvailable)
        {
            if (availability == WlanApiAvailability.Available || availability == WlanApiAvailability.Unknown)
            {
                return CnfWLANErrorCode.NoError;
            }
            return notAvailable;
        }
    }
}
