/*
 * Contract for picking devices to update: callers supply the available devices, select one by MAC,
 * ask for the next device and remove each updated one.
 */
using Welvetro.MInfraIS2.Info;

namespace WizFWUpdateNS.Shared.Model
{
    public interface IDevice2UpdateSelector
    {
        UpdateableDeviceTypes GetWorkingDeviceType();

        CMIOB_IPMac GetNextDevice2Update();

        void RemoveUpdatedDevice(Welvetro.MSystemHlp.Container.MACAddress macAddress);

        void SetAvailableUpdateableDevices(System.Collections.Generic.List<CMIOB_IPMac> availableUpdateableDevices);

        bool SetSelectedDevice(Welvetro.MSystemHlp.Container.MACAddress selectedDevice);
    }
}
