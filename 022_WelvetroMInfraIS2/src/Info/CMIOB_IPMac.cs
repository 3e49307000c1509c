/*
 * Represents one network node identified by its MAC address plus an optional unit ID, hashed into
 * MacHash as the identity key that DBEqual compares. Records for the same node are combined with
 * Merge, which folds each field of a source into this instance while threading one change counter
 * through the helpers, then derives Changes from the per-gateway Network_RefList.
 * ChangeLastVisibleState2Detected and ChangeLastVisibleState2NotDetect update one gateway's entry
 * in that list and mirror the transition into the object-level state and timestamps. DBInit
 * repairs the sub-lists after loading, rebuilding Network_RefList from the adapter list when it is
 * missing and running DBInit on each part before the base.
 */
namespace Welvetro.MInfraIS2.Info
{
    using System;
    using System.Net;
    using System.IO;
    using System.Runtime.Serialization;
    using Welvetro.MSystemHlp;
    using Welvetro.MSystemHlp.Container;
    using System.Runtime.InteropServices;

    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The DataMember Order numbers 1 to 35 set the order in which members are serialized.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CMIOB_IPMac : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_IPMac>
    {
        /// <summary>
        /// Init runs first and gives the instance a fresh ID and empty sub-lists; MacHash is then
        /// computed from the two parameters, so it matches what VerifyMd5Hash4 computes for the
        /// same pair.
        /// </summary>
        public CMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            Init();
            MacHash = CMIOB_IPMac.ComputeMD5Hash(MacAddress, MACAddressNBUnitID);
            this.MacAddress = MacAddress;
            this.MACAddressNBUnitID = MACAddressNBUnitID;
        }

        /// <summary>
        /// Leaves MacHash, MacAddress and MACAddressNBUnitID unset; DBEqual reads MacHash, so an
        /// instance built this way needs MacHash assigned before it is compared.
        /// </summary>
        public CMIOB_IPMac()
            : base()
        {
            Init();
        }


        /// <summary>
        /// Lowercase 32-character hex MD5 of the address pair as produced by ComputeMD5Hash;
        /// DBEqual treats two records with equal MacHash as the same node.
        /// </summary>
        [DataMember(Order = 1)]
        public String MacHash { get; set; }


        [DataMember(Order = 2)]
        public MACAddress MacAddress { get; set; }

        [DataMember(Order = 3)]
        public String IPAddress { get; set; }

        [DataMember(Order = 4)]
        public string IPAddressSubnetMask { get; set; }

        /// <summary>
        /// When this reports IsNull, ComputeMD5Hash substitutes MacAddress for it in the hash
        /// input.
        /// </summary>
        [DataMember(Order = 5)]
        public MACAddress MACAddressNBUnitID { get; set; }

        [DataMember(Order = 6)]
        public Int64 RTT { get; set; }

        [DataMember(Order = 7)]
        public IPMacType NodeTyp { get; set; }

        /// <summary>
        /// These three *_LastSeen_Ref values, with LastSeenDateTime and IPAddressSubnetMask, seed
        /// the single adapter entry that DBInit adds when Adapter_RefList has no adapters.
        /// </summary>
        [DataMember(Order = 8)]
        public String DeviceIDAdapterLastSeen_Ref { get; set; }

        [DataMember(Order = 9)]
        public String MacAddressAdapterLastSeen_Ref { get; set; }

        [DataMember(Order = 10)]
        public string IPAdapterLastSeen_Ref { get; set; }

        [DataMember(Order = 11)]
        public String DefaultIPGatewayIPv4 { get; set; }

        [DataMember(Order = 12)]
        public NBShareList NBShareList { get; set; }

        [DataMember(Order = 13)]
        public NBShareList NBPrinter { get; set; }

        [DataMember(Order = 14)]
        public NBServerType NBServerType { get; set; }

        [DataMember(Order = 15)]
        public Boolean IsUnix { get; set; }

        [DataMember(Order = 16)]
        public String OperationSystem { get; set; }

        [DataMember(Order = 17)]
        public Int32 MajorVersion { get; set; }

        [DataMember(Order = 18)]
        public Int32 MinorVersion { get; set; }

        [DataMember(Order = 19)]
        public string NBName { get; set; }

        [DataMember(Order = 20)]
        public String NBWorkGroupOrDomain { get; set; }

        [DataMember(Order = 21)]
        public String NetBiosComment { get; set; }

        [DataMember(Order = 22)]
        public String SystemType { get; set; }

        [DataMember(Order = 23)]
        public String CompType { get; set; }

        [DataMember(Order = 24)]
        public String DNSName { get; set; }

        [DataMember(Order = 25)]
        public HttpInfo HttpInfo { get; set; }

        [DataMember(Order = 26)]
        public HomePlugInfo HomePlugInfo { get; set; }

        /// <summary>
        /// Stamped with local time by the Visibility setter whenever Detected is assigned.
        /// </summary>
        [DataMember(Order = 27)]
        public DateTime LastSeenDateTime { get; set; }

        [DataMember(Order = 28)]
        public Adapter_RefList Adapter_RefList { get; set; }

        [DataMember(Order = 29)]
        public IPMacUpdateInfo UpdateInfo { get; set; }

        [DataMember(Order = 30)]
        public UPnP_RefList UPnP_RefList { get; set; }

        /// <summary>
        /// Set to the transition time by ChangeLastVisibleState2Detected, or copied from the
        /// gateway entry by ChangeLastVisibleState2NotDetect.
        /// </summary>
        [DataMember(Order = 31)]
        public DateTime LastChangeToDetected { get; set; }

        [DataMember(Order = 32)]
        public DateTime LastActiveChangeToNotDetected { get; set; }

        /// <summary>
        /// Recomputed from Network_RefList by Intern_Calc_Changes near the end of each Merge.
        /// </summary>
        [DataMember(Order = 33)]
        public IPMacChangeFlags Changes { get; set; }

        [DataMember(Order = 34)]
        public Visibility LastVisibleState { get; set; }

        /// <summary>
        /// Entries are keyed by gateway MAC text; the ChangeLastVisibleState2* methods use
        /// MACAddress.Null's text as key when no gateway is given.
        /// </summary>
        [DataMember(Order = 35)]
        public Network_RefList Network_RefList { get; set; }

        /// <summary>
        /// Shared by both constructors: a new random ID on every call, the IPMac type tag, and
        /// empty sub-lists so a new instance never holds null lists.
        /// </summary>
        private void Init()
        {
            this.ID = Guid.NewGuid();
            this.Typ = CMIOBObjectType.IPMac;
            this.Description = "Init";
            this.isSignaled = false;
            this.NBShareList = new NBShareList();
            this.NBPrinter = new NBShareList();
            this.Adapter_RefList = new Adapter_RefList();
            this.UpdateInfo = new IPMacUpdateInfo();
            this.UPnP_RefList = new UPnP_RefList();
            this.Network_RefList = new Network_RefList();
        }

        /// <summary>
        /// Builds "&lt;mac&gt; &lt;ip&gt; PC:&lt;unit&gt; &lt;NodeTyp&gt; &lt;visibility&gt;",
        /// using NULL-MAC and NULL-IP placeholders and leaving the unit part empty when no unit ID
        /// is set.
        /// </summary>
        public override string ToString()
        {
            return String.Concat((this.MacAddress == null) ? "NULL-MAC" : MacAddress.ToString(),
                " ",
                (this.IPAddress == null) ? "NULL-IP" : IPAddress.ToString(),
                " PC:",
                this.MACAddressNBUnitID != null ? this.MACAddressNBUnitID.ToString() : string.Empty,
                " ",
                NodeTyp.ToString(),
                " ",
                _Visibility.ToString());
        }

        public override string ToExtString()
        {
            return ToString();
        }

        /// <summary>
        /// Recomputes the hash from the given pair and compares it with the stored MacHash without
        /// regard to case.
        /// </summary>
        public bool VerifyMd5Hash4(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return CMIOB_IPMac.VerifyMd5Hash(MacAddress, MACAddressNBUnitID, this.MacHash);
        }

        /// <summary>
        /// Joins the two addresses with a percent sign and hashes the result; when the unit ID
        /// IsNull, the MAC is used on both sides, so a node without unit ID hashes as
        /// "&lt;mac&gt;%&lt;mac&gt;".
        /// </summary>
        public static string ComputeMD5Hash(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            string InputString = MacAddress + "%" + MACAddressNBUnitID;

            if (MACAddressNBUnitID.IsNull())
            {
                InputString = MacAddress + "%" + MacAddress;
            }

            return CMIOB_IPMac.ComputeMD5Hash(InputString);
        }

        static bool VerifyMd5Hash(MACAddress MacAddress, MACAddress MACAddressNBUnitID, string md5Hash)
        {
            // Hash the input.
            string hashOfInput = ComputeMD5Hash(MacAddress, MACAddressNBUnitID);
            // Ordinal case-insensitive comparison, so a stored hash in uppercase hex still matches
            // the lowercase output of ComputeMD5Hash.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (0 == comparer.Compare(hashOfInput, md5Hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uppercases the input with the invariant culture before hashing its UTF-8 bytes, so
        /// "ab%cd" and "AB%CD" give the same hash; each of the 16 digest bytes becomes two
        /// lowercase hex digits, 32 characters in all.
        /// </summary>
        public static string ComputeMD5Hash(string Input)
        {
            StringBuilder sb = new StringBuilder();

            using (MD5 md5Hash = MD5.Create())
            {
                string InputToUpper = Input.ToUpper(CultureInfo.InvariantCulture);
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(InputToUpper));
                for (int i = 0; i < data.Length; i++)
                {
                    sb.Append(data[i].ToString("x2"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uppercases and concatenates the parts with no separator before hashing, so {"ab","c"}
        /// and {"a","bc"} produce the same hash; a null element throws.
        /// </summary>
        public static string ComputeMD5Hash(string[] InputArray)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string a in InputArray)
            {
                sb.Append(a.ToUpper(CultureInfo.InvariantCulture));
            }
            return ComputeMD5Hash(sb.ToString());
        }

        public override Visibility Visibility
        {
            get
            {
                return base.Visibility;
            }
            // Assigning Detected stamps LastSeenDateTime with local time on every such assignment,
            // even when the state was already Detected; other states leave it unchanged.
            set
            {
                if (value.Equals(Visibility.Detected))
                {
                    this.LastSeenDateTime = System.DateTime.Now;
                }

                base.Visibility = value;
            }
        }

        /// <summary>
        /// Compares MacHash with ordinal, case-sensitive equality; a null MacHash on either side
        /// throws.
        /// </summary>
        public bool DBEqual(CMIOB_IPMac source)
        {
            return (this.MacHash.ToString().Equals(source.MacHash.ToString()));
        }

        /// <summary>
        /// Folds each field of source into this instance in turn, passing one counter by reference
        /// through every helper and returning the sum they added, starting from 0. MacHash and
        /// MacAddress are not assigned here, so the target keeps its identity.
        /// </summary>
        public int Merge(CMIOB_IPMac source)
        {
            int ChangesBitMask = 0;

            this.IPAddress = CMIOB_BaseOb.MergeValue(this.IPAddress, source.IPAddress, ref ChangesBitMask);
            this.IPAddressSubnetMask = CMIOB_BaseOb.MergeValue(this.IPAddressSubnetMask, source.IPAddressSubnetMask, ref ChangesBitMask);
            if (this.MACAddressNBUnitID.IsNull())
            {
                if (!source.MACAddressNBUnitID.IsNull())
                {
                    OutputHelper.WriteLine("Merge: MACAddressNBUnitID changed from> " + this.MACAddressNBUnitID.ToString());
                }
            }


            this.RTT = CMIOB_BaseOb.MergeValue(this.RTT, source.RTT, ref ChangesBitMask);
            this.NodeTyp = CMIOB_BaseOb.MergeValue(this.NodeTyp, source.NodeTyp, ref ChangesBitMask);
            this.DeviceIDAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(this.DeviceIDAdapterLastSeen_Ref, source.DeviceIDAdapterLastSeen_Ref, ref ChangesBitMask);
            this.MacAddressAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(this.MacAddressAdapterLastSeen_Ref, source.MacAddressAdapterLastSeen_Ref, ref ChangesBitMask);
            this.IPAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(this.IPAdapterLastSeen_Ref, source.IPAdapterLastSeen_Ref, ref ChangesBitMask);
            this.DefaultIPGatewayIPv4 = CMIOB_BaseOb.MergeValue(this.DefaultIPGatewayIPv4, source.DefaultIPGatewayIPv4, ref ChangesBitMask);
            this.NBShareList = NBShareList.MergeNBShareList(this.NBShareList, source.NBShareList, ref ChangesBitMask);
            this.NBPrinter = NBShareList.MergeNBPrinter(this.NBPrinter, source.NBPrinter, ref ChangesBitMask);
            this.NBServerType = CMIOB_BaseOb.MergeValue(this.NBServerType, source.NBServerType, ref ChangesBitMask);
            this.IsUnix = CMIOB_BaseOb.MergeValue(this.IsUnix, source.IsUnix, ref ChangesBitMask);
            this.OperationSystem = CMIOB_BaseOb.MergeValue(this.OperationSystem, source.OperationSystem, ref ChangesBitMask);
            this.MajorVersion = CMIOB_BaseOb.MergeValue(this.MajorVersion, source.MajorVersion, ref ChangesBitMask);
            this.MinorVersion = CMIOB_BaseOb.MergeValue(this.MinorVersion, source.MinorVersion, ref ChangesBitMask);
            this.NBName = CMIOB_BaseOb.MergeValue(this.NBName, source.NBName, ref ChangesBitMask);
            this.NBWorkGroupOrDomain = CMIOB_BaseOb.MergeValue(this.NBWorkGroupOrDomain, source.NBWorkGroupOrDomain, ref ChangesBitMask);
            this.NetBiosComment = CMIOB_BaseOb.MergeValue(this.NetBiosComment, source.NetBiosComment, ref ChangesBitMask);
            this.SystemType = CMIOB_BaseOb.MergeValue(this.SystemType, source.SystemType, ref ChangesBitMask);
            this.CompType = CMIOB_BaseOb.MergeValue(this.CompType, source.CompType, ref ChangesBitMask);
            this.DNSName = CMIOB_BaseOb.MergeValue(this.DNSName, source.DNSName, ref ChangesBitMask);
            // HttpInfo, HomePlugInfo and UpdateInfo go through the private Merge overloads below,
            // which handle null on either side before merging in place.
            this.HttpInfo = this.Merge(this.HttpInfo, source.HttpInfo, ref ChangesBitMask);
            this.HomePlugInfo = this.Merge(this.HomePlugInfo, source.HomePlugInfo, ref ChangesBitMask);
            this.LastSeenDateTime = CMIOB_BaseOb.MergeValue(this.LastSeenDateTime, source.LastSeenDateTime, ref ChangesBitMask);
            this.Adapter_RefList = Adapter_RefList.MergeAdapter_RefList(this.Adapter_RefList, source.Adapter_RefList, ref ChangesBitMask);
            this.UpdateInfo = this.Merge(this.UpdateInfo, source.UpdateInfo, ref ChangesBitMask);
            this.UPnP_RefList = UPnP_RefList.MergeUPnP_RefList(this.UPnP_RefList, source.UPnP_RefList, ref ChangesBitMask);
            this.LastChangeToDetected = CMIOB_BaseOb.MergeValue(this.LastChangeToDetected, source.LastChangeToDetected, ref ChangesBitMask);
            this.LastActiveChangeToNotDetected = CMIOB_BaseOb.MergeValue(this.LastActiveChangeToNotDetected, source.LastActiveChangeToNotDetected, ref ChangesBitMask);
            this.LastVisibleState = CMIOB_BaseOb.MergeValue(this.LastVisibleState, source.LastVisibleState, ref ChangesBitMask);
            this.Network_RefList = Network_RefList.MergeNetwork_RefList(this.Network_RefList, source.Network_RefList, ref ChangesBitMask);

            // Must follow the Network_RefList merge above, because the flags are derived from the
            // merged per-gateway entries.
            this.Changes = this.Intern_Calc_Changes();

            // Additional Entries
            base.Merge(source, ref ChangesBitMask);

            return ChangesBitMask;
        }

        /// <summary>
        /// Returns the Changes flags of a gateway entry that is initially processed, currently
        /// Detected and carries LastChangeToDetected; if several qualify, the last one enumerated
        /// wins. Example: one detected network with the flag gives its flags; three detected
        /// networks of which one is flagged give none; two detected networks, both flagged, give
        /// the last one's flags.
        /// </summary>
        private IPMacChangeFlags Intern_Calc_Changes()
        {
            IPMacChangeFlags CalcChanges = IPMacChangeFlags.none;
            int WasInitialDetectProcessedNetworkCount = 0;
            int LastChangeToDetectedNetworkCount = 0;

            // The enumeration and the final check both run while holding the list's SyncRoot lock.
            lock (this.Network_RefList.SyncRoot)
            {
                // Limit Enumerator scope
                var Enumerator = this.Network_RefList.GetRunTimeDictionaryEnumarator();
                while (Enumerator.MoveNext())
                {
                    var KVP = Enumerator.Current;
                    if (!KVP.Value.WasInitialDetectProcessed)
                    { continue; }

                    var Value = KVP.Value;

                    // Start only if vis errectly
                    if (Value.VisibleState != Visibility.Detected)
                    { continue; }

                    // Counts only entries that are both processed and Detected; entries failing
                    // either test are skipped entirely.
                    ++WasInitialDetectProcessedNetworkCount;

                    if (!((Value.Changes & IPMacChangeFlags.LastChangeToDetected) == IPMacChangeFlags.LastChangeToDetected))
                    { continue; }

                    ++LastChangeToDetectedNetworkCount;

                    CalcChanges = Value.Changes;
                }

                // With more than one detected network, a flagged result is discarded unless every
                // detected network carries the flag; a single detected network passes its flags
                // through.
                if (
                    (1 < WasInitialDetectProcessedNetworkCount)
                    && (LastChangeToDetectedNetworkCount < WasInitialDetectProcessedNetworkCount)
                    && (CalcChanges != IPMacChangeFlags.none)
                    )
                {
                    CalcChanges = IPMacChangeFlags.none;
                }
            }

            return CalcChanges;
        }

        /// <summary>
        /// ConditionalAttribute removes calls to this method unless NETWORKLIST_DEBUGOUT is defined
        /// where they are compiled.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("NETWORKLIST_DEBUGOUT")]
        private void NetworkListDbgOutX(string text)
        {
            OutputHelper.WriteLine("NetworkList :" + text);
        }

        /// <summary>
        /// Rebuilds Network_RefList from the adapters when it is missing, seeds an adapter from the
        /// flat *_LastSeen_Ref fields when there are none, then runs DBInit on each sub-list and
        /// finally on the base. The network rebuild runs before the adapter seeding, so when both
        /// are missing the rebuilt network list stays empty.
        /// </summary>
        public override void DBInit()
        {
            if (this.Network_RefList == null)
            {
                this.Network_RefList = new Network_RefList();
                try
                {
                    if (this.Adapter_RefList != null)
                    {
                        if (this.Adapter_RefList.adapters != null)
                        {
                            if (this.Adapter_RefList.adapters.Length > 0)
                            {
                                foreach (Adapter_Ref v in this.Adapter_RefList.adapters)
                                {
                                    // Each adapter contributes its gateway MAC as the network key
                                    // with its visibility and last-seen time; an exception thrown
                                    // in this loop ends the rebuild with only the entries added so
                                    // far.
                                    this.Network_RefList.AddOrUpdate(
                                        # region Adapter_Ref
                                        v.GatewayMacAddressLastSeen_Ref,
                                        v.IPMacVisibilityOnAdapter,
                                        v.LastSeenDateTime
                                        , false
                                        # endregion
                                        );
                                }
                            }
                        }
                    }
                }
                catch (Exception Ex)
                { }
            }

            this.Network_RefList.DBInit();

            if (this.Adapter_RefList == null)
            {
                this.Adapter_RefList = new Adapter_RefList();
            }

            if ((this.Adapter_RefList.adapters == null) || (this.Adapter_RefList.adapters.Length == 0))
            {
                // Seeds one adapter from the flat fields and the current Visibility, with an empty
                // string and false for the two middle arguments.
                this.Adapter_RefList.Add(
                    # region Adapter_Ref
                    DeviceIDAdapterLastSeen_Ref,
                    LastSeenDateTime,
                    this.Visibility,
                    string.Empty
                    , false
                    , MacAddressAdapterLastSeen_Ref
                    , IPAdapterLastSeen_Ref
                    , IPAddressSubnetMask);
                # endregion
            }

            this.Adapter_RefList.DBInit();
            // Resets every UpdateInfo field to its default, so values loaded for it do not survive
            // this call.
            this.UpdateInfo.DBInit();

            this.NBShareList.DBInit();
            this.NBPrinter.DBInit();

            if (this.UPnP_RefList == null)
            {
                this.UPnP_RefList = new UPnP_RefList();
            }
            this.UPnP_RefList.DBInit();

            base.DBInit();
        }

        /// <summary>
        /// The three private Merge overloads share one rule: a non-null source replaces a null
        /// local value and a null source clears a non-null one, each adding 1 to the counter; both
        /// null leave the counter alone; both non-null merge into the local object, which is
        /// returned.
        /// </summary>
        private IPMacUpdateInfo Merge(
            IPMacUpdateInfo UpdateInfo_local
            , IPMacUpdateInfo UpdateInfo_source, ref Int32 ChangesBitMask)
        {
            if (UpdateInfo_local == null)
            {
                if (UpdateInfo_source != null)
                {
                    UpdateInfo_local = UpdateInfo_source;
                    ChangesBitMask = ChangesBitMask + 1;
                }
            }
            else if (UpdateInfo_source == null)
            {
                UpdateInfo_local = UpdateInfo_source;
                ChangesBitMask = ChangesBitMask + 1;
            }
            else
            {
                // IPMacUpdateInfo.Merge adds to the counter only when one of its four fields
                // changed.
                UpdateInfo_local.Merge(UpdateInfo_source, ref ChangesBitMask);
            }

            return UpdateInfo_local;
        }

        /// <summary>
        /// Same null handling as the IPMacUpdateInfo overload, merging non-null pairs through
        /// merge_HttpInfo.
        /// </summary>
        private HttpInfo Merge(
            HttpInfo HttpInfo_local
            , HttpInfo HttpInfo_source, ref int ChangesBitMask)
        {
            if (HttpInfo_local == null)
            {
                if (HttpInfo_source != null)
                {
                    HttpInfo_local = HttpInfo_source;
                    ChangesBitMask = ChangesBitMask + 1;
                }
            }
            else if (HttpInfo_source == null)
            {
                HttpInfo_local = HttpInfo_source;
                ChangesBitMask = ChangesBitMask + 1;
            }
            else
            {
                HttpInfo_local.merge_HttpInfo(HttpInfo_source, ref ChangesBitMask);
            }

            return HttpInfo_local;
        }

        /// <summary>
        /// Same null handling as the IPMacUpdateInfo overload, merging non-null pairs through
        /// HomePlugInfo.Merge.
        /// </summary>
        private HomePlugInfo Merge(
            HomePlugInfo HomePlugInfo_local
            , HomePlugInfo HomePlugInfo_source, ref int ChangesBitMask)
        {
            if (HomePlugInfo_local == null)
            {
                if (HomePlugInfo_source != null)
                {
                    HomePlugInfo_local = HomePlugInfo_source;
                    ChangesBitMask = ChangesBitMask + 1;
                }
            }
            else if (HomePlugInfo_source == null)
            {
                HomePlugInfo_local = HomePlugInfo_source;
                ChangesBitMask = ChangesBitMask + 1;
            }
            else
            {
                HomePlugInfo_local.Merge(HomePlugInfo_source, ref ChangesBitMask);
            }

            return HomePlugInfo_local;
        }

        /// <summary>
        /// ConditionalAttribute drops calls to these three methods unless SHOWMERGEREASON is
        /// defined.
        /// </summary>
        [System.Diagnostics.ConditionalAttribute("SHOWMERGEREASON")]
        private void WriteMergeReason()
        {
        }

        [System.Diagnostics.ConditionalAttribute("SHOWMERGEREASON")]
        private void WriteMergeReason(int Reason, string Text)
        {
        }

        [System.Diagnostics.ConditionalAttribute("SHOWMERGEREASON")]
        private void WriteEndMergeReason()
        {
        }


        /// <summary>
        /// Marks the node as not detected on one gateway's network and returns whether an entry was
        /// updated or added; with an unknown gateway and addEntry false it changes nothing and
        /// returns false. A null or empty gateway maps to MACAddress.Null's text, so all such calls
        /// share one entry.
        /// </summary>
        public bool ChangeLastVisibleState2NotDetect(System.DateTime timestamp, string gatewayMacAddress, bool addEntry)
        {
            bool RetValue = false;

            if (string.IsNullOrEmpty(gatewayMacAddress))
            {
                gatewayMacAddress = Welvetro.MSystemHlp.Container.MACAddress.Null.ToString();
            }

            Network_Ref networkRef = this.Network_RefList.GetNetwork(gatewayMacAddress);
            if (networkRef != null)
            {
                // The old state is read before AddOrUpdate so a Detected-to-NotDetected transition
                // can be recognised; only that transition updates LastVisibleState and the two
                // object-level timestamps.
                Visibility OldVisible = networkRef.VisibleState;

                this.Network_RefList.AddOrUpdate(gatewayMacAddress, Visibility.NotDetected, timestamp, true);

                if (OldVisible == Visibility.Detected)
                {
                    this.LastVisibleState = Visibility.NotDetected;
                    this.LastActiveChangeToNotDetected = timestamp;
                    // The object takes LastChangeToDetected from this gateway's entry, keeping
                    // both detection timestamps consistent with that network.
                    this.LastChangeToDetected = networkRef.LastChangeToDetected;
                }

                RetValue = true;
            }
            else if (addEntry)
            {
                // An unknown gateway is added as a NotDetected entry and the call reports true.
                RetValue = true;

                Visibility OldVisible = Visibility.NotInit;

                this.Network_RefList.AddOrUpdate(gatewayMacAddress, Visibility.NotDetected, timestamp, true);

                if (OldVisible == Visibility.Detected)
                {
                    this.LastVisibleState = Visibility.NotDetected;
                    this.LastActiveChangeToNotDetected = timestamp;

                    networkRef = this.Network_RefList.GetNetwork(gatewayMacAddress);
                    if (networkRef != null)
                    {
                        this.LastChangeToDetected = networkRef.LastChangeToDetected;
                    }
                    else
                    {
                        this.LastChangeToDetected = System.DateTime.MinValue;
                    }
                }
            }

            return RetValue;
        }

        /// <summary>
        /// Records Detected on one gateway's entry; when that entry existed and was not already
        /// Detected, LastVisibleState and LastChangeToDetected are set from the timestamp and
        /// LastActiveChangeToNotDetected is copied from the entry.
        /// </summary>
        public void ChangeLastVisibleState2Detected(
            System.DateTime timestamp, string gatewayMacAddress, bool addEntry)
        {
            if (string.IsNullOrEmpty(gatewayMacAddress))
            {
                gatewayMacAddress = Welvetro.MSystemHlp.Container.MACAddress.Null.ToString();
            }

            Network_Ref networkRef = this.Network_RefList.GetNetwork(gatewayMacAddress);
            if (networkRef != null)
            {
                Visibility OldVisible = networkRef.VisibleState;

                this.Network_RefList.AddOrUpdate(gatewayMacAddress, Visibility.Detected, timestamp, true);

                if (OldVisible != Visibility.Detected)
                {
                    this.LastVisibleState = Visibility.Detected;
                    this.LastChangeToDetected = timestamp;
                    this.LastActiveChangeToNotDetected = networkRef.LastActiveChangeToNotDetected;
                }
            }
            else if (addEntry)
            {
                // A newly added entry counts as a transition, so the object-level fields are
                // always updated on this path; LastActiveChangeToNotDetected is copied from the
                // new entry, or set to MinValue if the lookup finds none.
                Visibility OldVisible = Visibility.NotInit;

                this.Network_RefList.AddOrUpdate(gatewayMacAddress, Visibility.Detected, timestamp, true);

                if (OldVisible != Visibility.Detected)
                {
                    this.LastVisibleState = Visibility.Detected;
                    this.LastChangeToDetected = timestamp;

                    networkRef = this.Network_RefList.GetNetwork(gatewayMacAddress);
                    if (networkRef != null)
                    {
                        this.LastActiveChangeToNotDetected = networkRef.LastActiveChangeToNotDetected;
                    }
                    else
                    {
                        this.LastActiveChangeToNotDetected = System.DateTime.MinValue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new wrapper on each read, and only when HttpInfo exists and is flagged
        /// IsSpecialDetect; otherwise null.
        /// </summary>
        public HttpInfoSpecial HttpInfoSpecial
        {
            get
            {
                if (
                    (this.HttpInfo != null)
                    && (this.HttpInfo.IsSpecialDetect)
                    )
                {

                    return new HttpInfoSpecial(this.HttpInfo);
                }

                return null;
            }
        }

        /// <summary>
        /// Wraps the given HttpInfo without checking it for null or IsSpecialDetect.
        /// </summary>
        public static HttpInfoSpecial HttpInfoAsSpecial(HttpInfo info)
        {
            return new HttpInfoSpecial(info);
        }
    }
}
