/*
 * Holds a device's embedded devices and reconciles them with a newer list by DeviceTypeURI, using
 * UPnPEmbeddedDevice.DBEqual to pair entries and UPnPEmbeddedDevice.Merge to update the kept
 * entries in place. Merge returns true when any device was updated, dropped or added, or when the
 * array was cleared or adopted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class UPnPEmbeddedDeviceList
    {
        public UPnPEmbeddedDeviceList()
        {
            Devices = null;
        }

        [DataMember(Order = 1)]
        public UPnPEmbeddedDevice[] Devices { get; set; }

        public override string ToString()
        {
            // Reports only the count; the individual devices are not printed.
            if (Devices != null)
                return "embedded device count = " + Devices.Length.ToString() + "; ";
            return "no embedded devices";
        }

        public bool Merge(UPnPEmbeddedDeviceList source)
        {
            bool ret_val = false;

            if (source != null)
            {
                if (source.Devices == null && Devices == null)
                {
                    //...nothing to do
                }
                else if (source.Devices == null && Devices != null)
                {
                    // source.Devices is null here, so the existing array is cleared.
                    Devices = source.Devices;
                    ret_val = true;
                }
                else if (source.Devices != null && Devices == null)
                {
                    // The source's array is taken as is, so both lists then share it.
                    Devices = source.Devices;
                    ret_val = true;
                }
                else
                {
                    List<UPnPEmbeddedDevice> devices = new List<UPnPEmbeddedDevice>();

                    int rc = 0;

                    // Existing devices with no match in the source are not copied into the result,
                    // so they are dropped here, which counts as a change.
                    foreach (UPnPEmbeddedDevice existingDevice in Devices)
                    {
                        // Only the first source device with a matching type URI is merged; later
                        // duplicates in the source are neither merged nor appended.
                        foreach (UPnPEmbeddedDevice sourceDevice in source.Devices)
                        {
                            if (existingDevice.DBEqual(sourceDevice))
                            {
                                rc = existingDevice.Merge(sourceDevice);

                                if (rc != 0)
                                    ret_val = true;

                                devices.Add(existingDevice);

                                break;
                            }
                        }
                    }

                    // devices holds at most one entry per existing device, so any shortfall means
                    // drops. Example: existing [X, Y] and source [x] keep X and return true
                    // because Y was dropped.
                    if (devices.Count != Devices.Length)
                        ret_val = true;

                    // Appends source devices whose type URI matched no original device; matching
                    // runs against the original array, so appended devices are not compared with
                    // each other.
                    foreach (UPnPEmbeddedDevice sourceDevice in source.Devices)
                    {
                        bool found = false;

                        foreach (UPnPEmbeddedDevice existingDevice in Devices)
                        {
                            if (sourceDevice.DBEqual(existingDevice))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            devices.Add(sourceDevice);
                            ret_val = true;
                        }
                    }

                    Devices = devices.ToArray();
                }
            }
            else if (Devices != null)
            {
                Devices = null;
                ret_val = true;
            }

            return ret_val;
        }
    }
}
