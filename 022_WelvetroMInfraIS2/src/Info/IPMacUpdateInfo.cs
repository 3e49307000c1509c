/*
 * Holds one node's firmware update state, current and new version text and last read time, and
 * merges a source copy field by field, adding to the caller's counter only when something changed.
 */
using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class IPMacUpdateInfo
    {
        public IPMacUpdateInfo()
        {

        }

        [DataMember(Order = 1)]
        public FWUpdateState FWUpdateState { get; set; }

        [DataMember(Order = 2)]
        public String FWUpdateDeviceActVersion { get; set; }

        [DataMember(Order = 3)]
        public String FWUpdateDeviceNewVersion { get; set; }

        [DataMember(Order = 4)]
        public DateTime LastRead { get; set; }

        public override string ToString()
        {
            return FWUpdateState.ToString()
                + " "
                + this.FWUpdateDeviceActVersion
                + " "
                + this.FWUpdateDeviceNewVersion;
        }

        /// <summary>
        /// Counts into a local counter first so the return value tells whether this merge changed
        /// anything; the caller's counter grows by that count only when it is above zero. A null
        /// source throws.
        /// </summary>
        public bool Merge(IPMacUpdateInfo source, ref Int32 ChangesBitMask)
        {
            bool RetValue = false;
            Int32 TmpChangesBitMask = 0;

            this.FWUpdateState = CMIOB_BaseOb.MergeValue(this.FWUpdateState, source.FWUpdateState, ref TmpChangesBitMask);
            this.FWUpdateDeviceActVersion = CMIOB_BaseOb.MergeValue(this.FWUpdateDeviceActVersion, source.FWUpdateDeviceActVersion, ref TmpChangesBitMask);
            this.FWUpdateDeviceNewVersion = CMIOB_BaseOb.MergeValue(this.FWUpdateDeviceNewVersion, source.FWUpdateDeviceNewVersion, ref TmpChangesBitMask);
            this.LastRead = CMIOB_BaseOb.MergeValue(this.LastRead, source.LastRead, ref TmpChangesBitMask);

            if (TmpChangesBitMask > 0)
            {
                ChangesBitMask += TmpChangesBitMask;
                RetValue = true;
            }

            return RetValue;
        }

        /// <summary>
        /// Resets every field to its empty default, discarding whatever was loaded;
        /// CMIOB_IPMac.DBInit calls this for its UpdateInfo.
        /// </summary>
        public void DBInit()
        {
            this.FWUpdateState = FWUpdateState.None;
            this.FWUpdateDeviceActVersion = string.Empty;
            this.FWUpdateDeviceNewVersion = string.Empty;
            this.LastRead = DateTime.MinValue;
        }
    }
}
