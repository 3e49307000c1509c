using MVShared.MView;
using Welvetro.MInfraIS2.Info;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// What the share list shows of a device in its group header: the device's kind, name and
    /// model flags, worked out from its CMIOB_IPMac, its TR-64 router object and its UPnP devices.
    /// </summary>
    public class VMDNetworkDeviceImageNameContainer : VMDNetworkDevice
    {
        public string TR64RouterModelName { get; set; }

        public VMDNetworkDeviceHttpInfo HTTPInfo
        {
            get { return HttpInfo; }
        }

        public string HomePlugDescription
        {
            get { return HomePlugInfo == null ? null : HomePlugInfo.Description; }
        }

        public string HomePlugManufacturer
        {
            get { return HomePlugInfo == null ? null : HomePlugInfo.Manufacturer; }
        }

        public void Fill(CMIOB_IPMac ipmac, CMIOB_TR64Router tr64Router, CMIOB_UPnPDevice[] upnpDevices)
        {
            FillFromCMIOB_IPMac(ipmac, null);
            if (tr64Router != null)
            {
                FillFromCMIOB_TR64Router(tr64Router);
                TR64RouterModelName = tr64Router.Modelname;
            }
            if (upnpDevices != null)
            {
                foreach (CMIOB_UPnPDevice upnp in upnpDevices) FillFromCMIOB_UPnPDevice(upnp);
            }
        }
    }
}
