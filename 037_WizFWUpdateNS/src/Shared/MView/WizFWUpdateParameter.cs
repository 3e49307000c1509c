/*
 * Holds the state shared by the firmware update wizard's pages. This includes the device selector,
 * the device being updated, firmware data, the update manager and handler, the flash result code
 * and the download error details. The download error page reads FWDownloadErrorInformation from
 * it.
 */
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.Model;

namespace WizFWUpdateNS.Shared.MView
{
    public class WizFWUpdateParameter : MVShared.MView.BaseClasses.ParameterBase
    {
        public WizFWUpdateParameter()
        {
            // The result stays undefined until a page assigns one.
            this.WizFWUpdateResult = WizFWUpdateResult.undefined;
        }

        public WizFWUpdateResult WizFWUpdateResult { get; set; }

        /// <summary>
        /// Returns unknown while no selector is assigned, so reading this early does not throw.
        /// </summary>
        public UpdateableDeviceTypes WorkingDeviceType
        {
            get
            {
                if(Device2UpdateSelector == null)
                {
                    return UpdateableDeviceTypes.unknown;
                }
                return this.Device2UpdateSelector.GetWorkingDeviceType();
            }
        }


        public IDevice2UpdateSelector Device2UpdateSelector { get; set; }
        public CMIOB_IPMac CurrentUpdatingDevice { get; set; }
        public FlashResultCodes? FlashResultCode { get; set; }
        public Manager FWUpdateManager { get; set; }
        public IUpdateHandler FWUpdateHandler { get; set; }
        public Firmware FWInformationForSelectedDevice { get; set; }

        public FWDownloadErrorInformation FWDownloadErrorInformation { get; set; }
    }
}
