namespace Welvetro.MInfraIS2.Info
{
    using System;
    using System.Runtime.Serialization;
    using System.Text;

    using static Welvetro.MInfraIS2.Info.CMIOB_BaseOb;

    // #################################################################

    /// <summary>
    /// Smallish adapter holder
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class Adapter_Ref : IDBHelper<Adapter_Ref>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Adapter_Ref"/> class.
        /// </summary>
        /// <param name="adapterID">The self-generated adapter-id.</param>
        /// <param name="dateTime">The date-time.</param>
        /// <param name="visibility">The visibility on adapter of this adapter.</param>
        /// <param name="gatewayMacAddress">The Mac-Address of the owning adapter.</param>
        /// <param name="wasInitialDetectProcessed">The ScanAllDevices-All for an adapter.</param>
        /// <param name="macAddressAdapter">For informational reasons the Mac-Address of this adapter.</param>
        /// <param name="iPAdapter">For informational reasons the IPv4-Addr of this adapter.</param>
        /// <param name="subnetAdapter">For informational reasons the IPv4-subnet mask of this adapter.</param>
        public Adapter_Ref(
                            string adapterID,
                            DateTime dateTime,
                            Visibility visibility,
                            string gatewayMacAddress,
                            bool wasInitialDetectProcessed,
                            string macAddressAdapter,
                            string iPAdapter,
                            string subnetAdapter)
        {
            // No argument is checked. Null strings are stored as given and later print as nothing
            // in ToString.
            this.DeviceIDAdapterLastSeen_Ref = adapterID;
            this.LastSeenDateTime = dateTime;
            this.IPMacVisibilityOnAdapter = visibility;
            this.GatewayMacAddressLastSeen_Ref = gatewayMacAddress;
            //
            this.WasInitialDetectProcessed = wasInitialDetectProcessed;
            //
            this.MacAddressAdapterLastSeen_Ref = macAddressAdapter;
            this.IPAdapterLastSeen_Ref = iPAdapter;
            this.SubnetAdapterLastSeen_Ref = subnetAdapter;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Adapter_Ref"/> class.
        /// Used by DataContractSerializer.ReadObject(System.Xml.XmlDictionaryReader, Boolean, DataContractResolver) 
        /// </summary>
        public Adapter_Ref()
        {
            // An empty id rather than null, so DBEqual treats an instance built this way as
            // differing from one whose id is null. The DataContractSerializer does not call
            // constructors, so this default does not apply to deserialized instances.
            this.DeviceIDAdapterLastSeen_Ref = string.Empty;
        }

        /// <summary>
        /// Gets or sets the reference to the adapter on which the device was scanned.
        /// </summary>
        /// <value>
        /// The id of the adapter which is build-in and not loaded from the MAC of the device.
        /// </value>
        [DataMember(Order = 1)]
        public string DeviceIDAdapterLastSeen_Ref { get; set; }

        /// <summary>
        /// Gets or sets the scanned Visibility of the device on the adapter.
        /// </summary>
        /// <value>
        /// Visibility, i.e. Detected, NotDetected, NotInit, Error.
        /// </value>
        [DataMember(Order = 2)]
        public Visibility IPMacVisibilityOnAdapter { get; set; }

        /// <summary>
        /// Gets or sets the last-seen date-time,
        /// </summary>
        /// <value>
        /// Date-time of last-seen.
        /// </value>
        [DataMember(Order = 3)]
        public DateTime LastSeenDateTime { get; set; }

        /// <summary>
        /// Gets or sets the Mac-Address of the adapter.
        /// </summary>
        /// <value>
        /// The resolved Mac-Address of the adapter.
        /// </value>
        [DataMember(Order = 4)]
        public string GatewayMacAddressLastSeen_Ref { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the adapter-scan was a complete one in an explicit scan-all.
        /// </summary>
        /// <value>
        /// <c>true</c> if [was initial detect processed]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Order = 5)]
        public bool WasInitialDetectProcessed { get; set; }

        /// <summary>
        /// Gets or sets the informational reference Mac-Address of this adapter.
        /// </summary>
        /// <value>
        /// The Mac-Address of the adapter.
        /// </value>
        [DataMember(Order = 6)]
        public string MacAddressAdapterLastSeen_Ref { get; set; }

        /// <summary>
        /// Gets or sets the informational reference IP4v-Address of this adapter.
        /// </summary>
        /// <value>
        /// The IP4v-Address of the adapter.
        /// </value>
        [DataMember(Order = 7)]
        public string IPAdapterLastSeen_Ref { get; set; }

        /// <summary>
        /// Gets or sets the informational reference IP4v-subnet of this adapter.
        /// </summary>
        /// <value>
        /// The IP4v-subnet of the adapter.
        /// </value>
        [DataMember(Order = 8)]
        public string SubnetAdapterLastSeen_Ref { get; set; }

        #region Strings from class
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var b = new StringBuilder();
            //
            b.Append(this.DeviceIDAdapterLastSeen_Ref);
            b.Append(":");
            b.Append(this.IPMacVisibilityOnAdapter.ToString());
            b.Append(" ");
            DateTime dN = DateTime.Today;
            // Only the day of the year is compared, not the year. A time seen on the same calendar
            // day in an earlier year prints as a time of day, not a date.
            if (dN.DayOfYear == this.LastSeenDateTime.DayOfYear)
            {
                b.Append(this.LastSeenDateTime.ToShortTimeString());
            }
            else
            {
                b.Append(this.LastSeenDateTime.ToShortDateString());
            }
            //
            b.Append("/");
            b.Append(this.GatewayMacAddressLastSeen_Ref);
            b.Append(this.WasInitialDetectProcessed ? "/WIDP" : "/WIDU");
            //
            b.Append(this.IPAdapterLastSeen_Ref);
            b.Append("/");
            b.Append(this.SubnetAdapterLastSeen_Ref);
            b.Append("/");
            //
            b.Append(this.MacAddressAdapterLastSeen_Ref);
            //
            return b.ToString();
        }

        /// <summary>
        /// Strings from class but full with names.
        /// </summary>
        /// <returns>String from class with full names.</returns>
        public string ToFullString()
        {
            var b = new StringBuilder("AdpRef:[");
            //
            b.Append(this.DeviceIDAdapterLastSeen_Ref);
            // "/WIDU" is always printed here, whatever WasInitialDetectProcessed holds. The real
            // flag appears later after "/wasIDS=".
            b.Append("/WIDU");
            b.Append(this.IPMacVisibilityOnAdapter.ToString());
            b.Append(" ");
            DateTime dN = DateTime.Today;
            // Same day-of-year check as ToString, with the same result across years.
            if (dN.DayOfYear == this.LastSeenDateTime.DayOfYear)
            {
                b.Append(this.LastSeenDateTime.ToShortTimeString());
            }
            else
            {
                b.Append(this.LastSeenDateTime.ToShortDateString());
            }
            //
            b.Append("/");
            b.Append(this.GatewayMacAddressLastSeen_Ref);
            b.Append("/wasIDS=");
            b.Append(this.WasInitialDetectProcessed ? "/WIDP" : "/WIDU");
            //
            b.Append(this.IPAdapterLastSeen_Ref);
            b.Append("/");
            b.Append(this.SubnetAdapterLastSeen_Ref);
            b.Append("/");
            //
            b.Append(this.MacAddressAdapterLastSeen_Ref);
            // The closing text repeats the opening marker instead of a closing bracket.
            b.Append("AdpRef:[");
            return b.ToString();
        }
        #endregion

        /// <summary>
        /// Check if both DeviceIDAdapterLastSeen_Ref are euqal.
        /// </summary>
        /// <param name="source">Object to compare</param>
        /// <returns>True if equal.</returns>
        public bool DBEqual(Adapter_Ref source) // 16.3.2015: rather simplistic
        {
            if (source == null)
            {
                return false;
            }
            // Two null ids count as equal. Equality looks only at the adapter id; every other
            // field is ignored.
            if (this.DeviceIDAdapterLastSeen_Ref == null && source.DeviceIDAdapterLastSeen_Ref == null)
            {
                return true;
            }
            if (this.DeviceIDAdapterLastSeen_Ref == null && source.DeviceIDAdapterLastSeen_Ref != null)
            {
                return false;
            }
            if (this.DeviceIDAdapterLastSeen_Ref != null && source.DeviceIDAdapterLastSeen_Ref == null)
            {
                return false;
            }
            // Strings are compared by value and with case.
            return this.DeviceIDAdapterLastSeen_Ref == source.DeviceIDAdapterLastSeen_Ref;
        }

        /// <summary>
        /// Merge a source in this adapter.
        /// </summary>
        /// <param name="source">Source to merge.</param>
        /// <returns>Merge changes.</returns>
        public int Merge(Adapter_Ref source)
        {
            // The MergePropValue calls each add to this value as they run. Zero means no field
            // differed.
            int ChangesBitMask = 0;
            //
            if (source == null)
            {
                // A null source leaves every field as it is and reports 0, meaning no change.
                return 0;
            }
            //
            this.IPMacVisibilityOnAdapter = MergePropValue<Visibility>(this.IPMacVisibilityOnAdapter, source.IPMacVisibilityOnAdapter, ref ChangesBitMask);
            // DateTime is compared with its ticks, so any later scan time counts as a change even
            // when nothing else moved.
            this.LastSeenDateTime = MergePropValue<DateTime>(this.LastSeenDateTime, source.LastSeenDateTime, ref ChangesBitMask);
            this.GatewayMacAddressLastSeen_Ref = MergePropValue(this.GatewayMacAddressLastSeen_Ref, source.GatewayMacAddressLastSeen_Ref, ref ChangesBitMask);
            //
            this.WasInitialDetectProcessed = MergePropValue<bool>(this.WasInitialDetectProcessed, source.WasInitialDetectProcessed, ref ChangesBitMask);
            //
            this.MacAddressAdapterLastSeen_Ref = MergePropValue(this.MacAddressAdapterLastSeen_Ref, source.MacAddressAdapterLastSeen_Ref, ref ChangesBitMask);
            this.IPAdapterLastSeen_Ref = MergePropValue(this.IPAdapterLastSeen_Ref, source.IPAdapterLastSeen_Ref, ref ChangesBitMask);
            this.SubnetAdapterLastSeen_Ref = MergePropValue(this.SubnetAdapterLastSeen_Ref, source.SubnetAdapterLastSeen_Ref, ref ChangesBitMask);
            //
            return ChangesBitMask;
        }
    }
}
