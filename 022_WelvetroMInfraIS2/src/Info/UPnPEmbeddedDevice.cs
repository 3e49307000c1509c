/*
 * Describes one UPnP device, root or embedded, as a serializable record whose DeviceTypeURI is the
 * key for matching it against a newer description. Merge copies each scalar field through the
 * CMIOB_BaseOb helpers, then reconciles the icon, service and DLNA document lists through private
 * MergeObject overloads. Each overload either delegates to the list's own Merge or adopts the
 * incoming list. Every step adds to one running count, and a nonzero total tells
 * UPnPEmbeddedDeviceList.Merge that the device changed.
 */
using System;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class UPnPEmbeddedDevice : IDBHelper<UPnPEmbeddedDevice>
    {
        public UPnPEmbeddedDevice()
        {
        }

        [DataMember(Order = 1)]
        public string DeviceTypeURI { get; set; }

        [DataMember(Order = 2)]
        public string FriendlyName { get; set; }

        [DataMember(Order = 3)]
        public bool IsRootDevice { get; set; }


        [DataMember(Order = 4)]
        public bool HasChildren { get; set; }

        [DataMember(Order = 5)]
        public string RootFriendlyName { get; set; }

        [DataMember(Order = 6)]
        public string ParentFriendlyName { get; set; }

        [DataMember(Order = 7)]
        public string ManufacturerName { get; set; }

        [DataMember(Order = 8)]
        public string ManufacturerURL { get; set; }

        [DataMember(Order = 9)]
        public string ModelName { get; set; }

        [DataMember(Order = 10)]
        public string ModelNumber { get; set; }

        [DataMember(Order = 11)]
        public string ModelURL { get; set; }

        [DataMember(Order = 12)]
        public string PresentationURL { get; set; }

        [DataMember(Order = 13)]
        public string SerialNumber { get; set; }

        [DataMember(Order = 14)]
        public string ProductCode { get; set; }

        [DataMember(Order = 15)]
        public string DeviceDescr { get; set; }



        [DataMember(Order = 16)]
        public UPnPIconList IconList { get; set; }

        [DataMember(Order = 17)]
        public UPnPServiceList Services { get; set; }

        [DataMember(Order = 18)]
        public DLNADeviceDocList DLNADeviceDocs { get; set; }

        [DataMember(Order = 19)]
        public String[] DLNACapabilities { get; set; }

        /// <summary>
        /// Not a DataMember, so data contract serialization writes this text only once, under
        /// DeviceDescr; both accessors go straight to that property.
        /// </summary>
        public String ModelDescription
        {
            get { return DeviceDescr; }
            set { DeviceDescr = value; }
        }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();

            // Services and DLNADeviceDocs are expanded through their own ToString, while
            // DLNACapabilities is reduced to its length, e.g. "size=3"; null string fields print
            // as nothing between the brackets.
            data.Append("Device Class [" + this.DeviceTypeURI + "]" + System.Environment.NewLine)
                .Append("friendly name [" + this.FriendlyName + "], " +
                    "is root device [" + this.IsRootDevice.ToString() + "], " +
                    "has children [" + this.HasChildren.ToString() + "], " +
                    "root device name [" + this.RootFriendlyName + "], " +
                    "parent device name [" + this.ParentFriendlyName + "], " +
                    "manufacturer name [" + this.ManufacturerName + "]," +
                    "manufacturer url [" + this.ManufacturerURL + "]" + System.Environment.NewLine)

                .Append("model name [" + this.ModelName + "], " +
                    "model number [" + this.ModelNumber + "]," +
                    " model url [" + this.ModelURL + "]," +
                    " presentation url [" + this.PresentationURL + "]," +
                    " serial number [" + this.SerialNumber + "]," +
                    " product code [" + this.ProductCode + "]," +
                    " model description [" + this.DeviceDescr + "]; " +
                    " services [" + (this.Services != null ? this.Services.ToString() : "null") + "]" +
                    " dlnaDeviceDocs [" + (this.DLNADeviceDocs != null ? this.DLNADeviceDocs.ToString() : "null") + "]" +
                    " dlnaCaps [" + (this.DLNACapabilities != null ? ("size=" + this.DLNACapabilities.Length) : "null"));

            return data.ToString();
        }

        /// <summary>
        /// Matches on DeviceTypeURI alone, ignoring case, with two nulls counting as equal, so
        /// devices that share a type URI cannot be told apart by the list merge; source must not be
        /// null.
        /// </summary>
        public bool DBEqual(UPnPEmbeddedDevice source)
        {
            if (DeviceTypeURI == null && source.DeviceTypeURI == null)
                return true;

            if (DeviceTypeURI != null && source.DeviceTypeURI == null)
                return false;

            if (DeviceTypeURI == null && source.DeviceTypeURI != null)
                return false;

            return DeviceTypeURI.Equals(source.DeviceTypeURI, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// DeviceTypeURI is left untouched because it is the match key. ret_val collects the scalar
        /// helpers' results by reference and gains one for each nested list that changed, so
        /// callers should test it for nonzero rather than read it as a count of fields.
        /// </summary>
        public int Merge(UPnPEmbeddedDevice source)
        {
            int ret_val = 0;

            FriendlyName = CMIOB_BaseOb.MergeValue(FriendlyName, source.FriendlyName, ref ret_val);
            IsRootDevice = CMIOB_BaseOb.MergeAnyValue<bool>(IsRootDevice, source.IsRootDevice, ref ret_val);
            HasChildren = CMIOB_BaseOb.MergeAnyValue<bool>(HasChildren, source.HasChildren, ref ret_val);
            RootFriendlyName = CMIOB_BaseOb.MergeValue(RootFriendlyName, source.RootFriendlyName, ref ret_val);
            ParentFriendlyName = CMIOB_BaseOb.MergeValue(ParentFriendlyName, source.ParentFriendlyName, ref ret_val);
            ManufacturerName = CMIOB_BaseOb.MergeValue(ManufacturerName, source.ManufacturerName, ref ret_val);
            ManufacturerURL = CMIOB_BaseOb.MergeValue(ManufacturerURL, source.ManufacturerURL, ref ret_val);
            ModelName = CMIOB_BaseOb.MergeValue(ModelName, source.ModelName, ref ret_val);
            ModelNumber = CMIOB_BaseOb.MergeValue(ModelNumber, source.ModelNumber, ref ret_val);
            ModelURL = CMIOB_BaseOb.MergeValue(ModelURL, source.ModelURL, ref ret_val);
            PresentationURL = CMIOB_BaseOb.MergeValue(PresentationURL, source.PresentationURL, ref ret_val);
            SerialNumber = CMIOB_BaseOb.MergeValue(SerialNumber, source.SerialNumber, ref ret_val);
            ProductCode = CMIOB_BaseOb.MergeValue(ProductCode, source.ProductCode, ref ret_val);
            DeviceDescr = CMIOB_BaseOb.MergeValue(DeviceDescr, source.DeviceDescr, ref ret_val);

            // The nested lists go through the MergeObject overloads, so their entries are matched
            // and merged one by one by each list's own Merge.
            IconList = MergeObject(IconList, source.IconList, ref ret_val);
            Services = MergeObject(Services, source.Services, ref ret_val);
            DLNADeviceDocs = MergeObject(DLNADeviceDocs, source.DLNADeviceDocs, ref ret_val);
            DLNACapabilities = CMIOB_BaseOb.MergeValue(DLNACapabilities, source.DLNACapabilities, ref ret_val);

            return ret_val;
        }

        /// <summary>
        /// With an existing list, defers to its Merge, which also handles a null source by clearing
        /// the list's array while keeping the list object. With no existing list, a non-null source
        /// is adopted by reference and counted. Example: a null target and a source holding 2
        /// services give target == source and merge_res up by 1, while two nulls leave merge_res
        /// unchanged.
        /// </summary>
        private UPnPServiceList MergeObject(UPnPServiceList target, UPnPServiceList source, ref int merge_res)
        {
            if (target != null)
            {
                if (target.Merge(source))
                    merge_res += 1;
            }
            else
            {
                if (source != null)
                {
                    target = source;
                    merge_res += 1;
                }
            }
            return target;
        }

        /// <summary>
        /// Same rules as the service overload, applied to the icon list.
        /// </summary>
        private UPnPIconList MergeObject(UPnPIconList target, UPnPIconList source, ref int merge_res)
        {
            if (target != null)
            {
                if (target.Merge(source))
                    merge_res += 1;
            }
            else
            {
                if (source != null)
                {
                    target = source;
                    merge_res += 1;
                }
            }
            return target;
        }

        /// <summary>
        /// Same rules again for the DLNA document list, whose Merge returns true on any dropped,
        /// added or updated document.
        /// </summary>
        private DLNADeviceDocList MergeObject(DLNADeviceDocList target, DLNADeviceDocList source, ref int merge_res)
        {
            if (target != null)
            {
                if (target.Merge(source))
                    merge_res += 1;
            }
            else
            {
                if (source != null)
                {
                    target = source;
                    merge_res += 1;
                }
            }
            return target;
        }
    }
}
