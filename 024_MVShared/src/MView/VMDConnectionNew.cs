/*
 * Carries the data for one network connection shown in the view (name, gateway address, router
 * type, WLAN and WPS details) and sorts by Name.
 */
using MVShared.View.Helper;
using System;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;

namespace MVShared.MView
{
    public class VMDConnectionNew : IComparable
    {
        /// <summary>
        /// Strings start empty and TR64RouterType null for not yet known; WlansWithWPSCount and
        /// WlanWithWPS keep their defaults of 0 and null.
        /// </summary>
        public VMDConnectionNew()
        {
            Name = string.Empty;
            Description = string.Empty;
            Type = VMConnectionNewType.undefined;
            UnkownDefaultGWIP = string.Empty;
            TR64RouterType = null;
            UnkownDefaultGWIsFritzBox = false;
            RouterConnectedViaWLAN = false;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public VMConnectionNewType Type { get; set; }
        public string UnkownDefaultGWIP { get; set; }
        public TR64RouterType? TR64RouterType { get; set; }
        public Boolean UnkownDefaultGWIsFritzBox { get; set; }
        public Boolean RouterConnectedViaWLAN { get; set; }
        public uint WlansWithWPSCount { get; set; }
        public WPSDeviceParameter WlanWithWPS { get; set; }
        /// <summary>
        /// Compares the other Name to this one, which reverses the usual order, so a sort yields
        /// descending names; a null or non-matching object makes this instance sort after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            VMDConnectionNew connectionToCompare = obj as VMDConnectionNew;
            if (connectionToCompare == null)
            {
                return 1;
            }
            return string.Compare(connectionToCompare.Name, Name);
        }
    }
}
