using System.Collections.Generic;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.Shared.Model
{
    /// <summary>
    /// Picks the next powerline adapter to update, as Repeater2UpdateSelector does for repeaters:
    /// first the adapters of the selected adapter's model, then those of the first one left.
    /// </summary>
    public class HomePlug2UpdateSelector : IDevice2UpdateSelector
    {
        /// <summary>
        /// The caller's own list; RemoveUpdatedDevice removes from it.
        /// </summary>
        private List<CMIOB_IPMac> _availableUpdateableHomePlugs;
        private CMIOB_IPMac _selectedHomePlug;

        public UpdateableDeviceTypes GetWorkingDeviceType()
        {
            return UpdateableDeviceTypes.Homeplug;
        }

        public CMIOB_IPMac GetNextDevice2Update()
        {
            if (_availableUpdateableHomePlugs == null || _availableUpdateableHomePlugs.Count == 0) return null;
            if (_selectedHomePlug == null) return null;

            List<CMIOB_IPMac> sameModel = GetHomePlugsOfSelectedModel();
            if (sameModel.Count == 0)
            {
                SetSelectedDevice(_availableUpdateableHomePlugs[0].MacAddress);
                sameModel = GetHomePlugsOfSelectedModel();
            }
            return sameModel.Count == 0 ? null : sameModel[0];
        }

        public void RemoveUpdatedDevice(MACAddress macAddress)
        {
            if (_availableUpdateableHomePlugs == null) return;
            CMIOB_IPMac updated = _availableUpdateableHomePlugs.Find(ipMac => object.Equals(ipMac.MacAddress, macAddress));
            if (updated != null) _availableUpdateableHomePlugs.Remove(updated);
        }

        public void SetAvailableUpdateableDevices(List<CMIOB_IPMac> availableUpdateableDevices)
        {
            _availableUpdateableHomePlugs = availableUpdateableDevices;
        }

        public bool SetSelectedDevice(MACAddress selectedDevice)
        {
            if (selectedDevice == null || _availableUpdateableHomePlugs == null) return false;
            CMIOB_IPMac found = _availableUpdateableHomePlugs.Find(ipMac => object.Equals(ipMac.MacAddress, selectedDevice));
            if (found != null) _selectedHomePlug = found;
            return found != null;
        }

        private List<CMIOB_IPMac> GetHomePlugsOfSelectedModel()
        {
            string model = ModelOf(_selectedHomePlug);
            return _availableUpdateableHomePlugs.FindAll(ipMac => ModelOf(ipMac) == model);
        }

        private static string ModelOf(CMIOB_IPMac homePlug)
        {
            return homePlug.HomePlugInfo == null ? null : ((IFirmwareDescriptor)homePlug.HomePlugInfo).ModelName;
        }
    }
}
