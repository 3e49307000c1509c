/*
 * Picks repeaters to update one group at a time, where a group is the devices sharing the selected
 * repeater's HttpInfoSpecial.SpecialType. SetAvailableUpdateableDevices must come first and
 * SetSelectedDevice next; until both are done GetNextDevice2Update returns null. The list and the
 * selected entry are the shared state: RemoveUpdatedDevice shrinks the list, and once the selected
 * group is empty the first remaining device is selected in its place.
 */
using System.Collections.Generic;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace WizFWUpdateNS.Shared.Model
{
    public class Repeater2UpdateSelector : IDevice2UpdateSelector
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy, so removals here also change the caller's
        /// list.
        /// </summary>
        private List<CMIOB_IPMac> _availableUpdateableRepeaters;
        private CMIOB_IPMac _selectedRepeater;

        #region IDevice2UpdateSelector Members
        public UpdateableDeviceTypes GetWorkingDeviceType()
        {
            return UpdateableDeviceTypes.Repeater;
        }

        public CMIOB_IPMac GetNextDevice2Update()
        {
            if (_availableUpdateableRepeaters == null || _availableUpdateableRepeaters.Count == 0) return null;
            if (_selectedRepeater == null) return null;

            List<CMIOB_IPMac> RepeatersInSameGroupAsSelected = GetRepeatersInSameGroupAsSelected();
            // Example: list [A type X, B type Y] with A selected; after A is removed no X entries
            // remain, so B becomes selected and is returned.
            if (RepeatersInSameGroupAsSelected.Count == 0)
            {
                // The list is non-empty here, as checked at the top, so index 0 exists.
                SetSelectedDevice(_availableUpdateableRepeaters[0].MacAddress);
                RepeatersInSameGroupAsSelected = GetRepeatersInSameGroupAsSelected();
            }

            if (RepeatersInSameGroupAsSelected.Count == 0) return null;

            // Returns the first group member in list order.
            CMIOB_IPMac NextRepeater = GetRemoteThenLocalRepeater(RepeatersInSameGroupAsSelected);
            return NextRepeater;
        }

        public void RemoveUpdatedDevice(MACAddress macAddress)
        {
            if (_availableUpdateableRepeaters == null) return;
            CMIOB_IPMac temp = null;
            foreach (CMIOB_IPMac ipMac in _availableUpdateableRepeaters)
            {
                // Only the first entry with an equal MAC is removed; any duplicates stay.
                if (object.Equals(ipMac.MacAddress, macAddress))
                {
                    temp = ipMac;
                    break;
                }
            }
            if (temp != null) _availableUpdateableRepeaters.Remove(temp);
        }

        public void SetAvailableUpdateableDevices(List<CMIOB_IPMac> availableUpdateableDevices)
        {
            _availableUpdateableRepeaters = availableUpdateableDevices;
        }

        public bool SetSelectedDevice(MACAddress selectedDevice)
        {
            if (selectedDevice == null) return false;
            if (_availableUpdateableRepeaters == null) return false;
            // On a miss the previous selection is kept and false is returned.
            bool isRepeaterFound = false;
            foreach (CMIOB_IPMac ipMac in _availableUpdateableRepeaters)
            {
                if (object.Equals(ipMac.MacAddress, selectedDevice))
                {
                    isRepeaterFound = true;
                    _selectedRepeater = ipMac;
                    break;
                }
            }
            return isRepeaterFound;
        }
        #endregion

        #region Private Methods
        private CMIOB_IPMac GetRemoteThenLocalRepeater(List<CMIOB_IPMac> RepeatersInSameGroupAsSelected)
        {
            // Yields the first entry in list order, or null for an empty list.
            CMIOB_IPMac NextRepeater = null;
            foreach (CMIOB_IPMac rep in RepeatersInSameGroupAsSelected)
            {
                NextRepeater = rep;
                break;
            }

            return NextRepeater;
        }

        private List<CMIOB_IPMac> GetRepeatersInSameGroupAsSelected()
        {
            List<CMIOB_IPMac> RepeatersInSameGroupAsSelected = new List<CMIOB_IPMac>();
            foreach (CMIOB_IPMac ipMac in _availableUpdateableRepeaters)
            {
                // object.Equals also treats two null SpecialType values as the same group.
                if (object.Equals(ipMac.HttpInfoSpecial.SpecialType, _selectedRepeater.HttpInfoSpecial.SpecialType))
                {
                    RepeatersInSameGroupAsSelected.Add(ipMac);
                }
            }

            return RepeatersInSameGroupAsSelected;
        }

        #endregion
    }
}
