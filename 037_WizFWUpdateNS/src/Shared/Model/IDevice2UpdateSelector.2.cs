/*
 * Contract the wizard pages use to pick devices to update: the success page removes a finished
 * device by MAC and asks for the next one, where null means none remain.
 */
using System.Collections.Generic;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace WizFWUpdateNS.Shared.Model
{
    public interface IDevice2UpdateSelector
    {
        UpdateableDeviceTypes GetWorkingDeviceType();

        CMIOB_IPMac GetNextDevice2Update();

        void RemoveUpdatedDevice(MACAddress macAddress);

        void SetAvailableUpdateableDevices(List<CMIOB_IPMac> availableUpdateableDevices);

        bool SetSelectedDevice(MACAddress selectedDevice);
    }
}
