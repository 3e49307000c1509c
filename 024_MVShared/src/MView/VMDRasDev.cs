/*
 * Holds a RAS device's name and type as bindable MViewType<string> values filled from a
 * RasDevInfo. Ordering and equality both compare the ToString text, so devices with the same name
 * and type are equal and sort by name first.
 */
using MVShared.MView.DatabindingHelper;
using Welvetro.MSystemHlp.Ras;
using System;

namespace MVShared.MView
{
    public class VMDRasDev
        : IComparable<VMDRasDev>
        , IEquatable<VMDRasDev>
    {
        public MViewType<String> DeviceType { get; set; }
        public MViewType<String> DeviceName { get; set; }
      

        public VMDRasDev()
        {
            DeviceName = new MViewType<string>(String.Empty);
            DeviceType = new MViewType<string>(String.Empty);
        }
        public void FillFromRasDevInfo(RasDevInfo rasdev)
        {
            DeviceName.Value = rasdev.szDeviceName;
            DeviceType.Value = rasdev.szDeviceType;
        }

        public override string ToString()
        {
            // Example: name COM1 and type modem give "COM1 : modem".
            return DeviceName.Value.ToString() + " : " + DeviceType.Value.ToString();
        }

        int IComparable<VMDRasDev>.CompareTo(VMDRasDev other)
        {
            if (other == null)
                return -1;
            return ToString().CompareTo(other.ToString());
        }

        /// <summary>
        /// This explicit implementation is reached only through an IEquatable&lt;VMDRasDev&gt;
        /// reference, such as one used by generic collections.
        /// </summary>
        bool IEquatable<VMDRasDev>.Equals(VMDRasDev other)
        {
            if (other == null)
                return false;
            return ToString().Equals(other.ToString());
        }
    }
}
