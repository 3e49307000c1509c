/*
 * Describes one router: its identity, WAN and link status, device info, an adapter list and
 * optional LTE, tunnel and TR64_I2 parts. Merge folds a newer reading into a stored object. It
 * walks the fields in a fixed order, passes each current and incoming value through
 * CMIOB_BaseOb.MergeOther or a private Merge helper, and adds every reported change to one running
 * count that it returns. The nested parts share one rule: adopt the incoming object, drop the
 * current one, or merge them field by field. DBInit clears the volatile status before storage, and
 * the serial number serves as the identity key for DBEqual.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using System.Linq;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Instances rebuilt by DataContractSerializer skip both constructors, so InitMembers does not
    /// run and Adapter_RefList holds whatever the data supplies, which may be null; DBInit covers
    /// that case.
    /// </summary>
    [DataContract]
    [Serializable]
    public sealed class CMIOB_TR64Router : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_TR64Router>
    {
        #region Constructions

        /// <summary>
        /// Both constructors get a fresh Guid ID, the TR64Router type and Visibility.NotInit from
        /// InitMembers, and start with an empty adapter list.
        /// </summary>
        public CMIOB_TR64Router()
        {
            InitMembers();
            Adapter_RefList = new Adapter_RefList();
        }

        /// <summary>
        /// InitMembers runs first, so the serial number given here is set on top of the defaults;
        /// DBEqual later matches on this value.
        /// </summary>
        public CMIOB_TR64Router(string Serialnumber)
        {
            InitMembers();
            this.Serialnumber = Serialnumber;
            Adapter_RefList = new Adapter_RefList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Identity key: DBEqual compares it ignoring case, and Merge here only logs a conflicting
        /// serial number and never overwrites it, so a stored router keeps the serial number it was
        /// created with.
        /// </summary>
        [DataMember(Order = 1)]
        public String Serialnumber { get; set; }

        [DataMember(Order = 2)]
        public String Modelname { get; set; }

        /// <summary>
        /// Serialized as is under the name RouterType, so a type derived from Modelname is stored
        /// only if the public getter ran before serialization; otherwise NA is written.
        /// </summary>
        [DataMember(Name = "RouterType", Order = 3)]
        private InfoRouterType _RouterType { get; set; }

        public InfoRouterType RouterType
        {
            // Derives the type lazily: while it is still NA and Modelname is set, a case-sensitive
            // match picks the type and caches it in the backing field. For example, Modelname
            // "W923V" yields TR64_W724_VTB, and later reads skip the check. Any other model name
            // leaves NA, and the check runs again on the next read.
            get
            {
                if (_RouterType == InfoRouterType.NA && !string.IsNullOrEmpty(Modelname))
                {
                    if (String.Compare("W724V",Modelname) == 0)
                    {
                        _RouterType = InfoRouterType.TR64_W724_VTA;
                    }
                    else if (String.Compare("W922V B", Modelname) == 0)
                    {
                        _RouterType = InfoRouterType.TR64_W724_VTB;
                    }
                    else if (String.Compare("W923V", Modelname) == 0)
                    {
                        _RouterType = InfoRouterType.TR64_W724_VTB;
                    }
                }

                return _RouterType;
            }
            set
            {
                _RouterType = value;
            }
        }

        [DataMember(Order = 4)]
        public String Firmwareversion { get; set; }

        [DataMember(Order = 5)]
        public String LocalIPAddr { get; set; }

        [DataMember(Order = 6)]
        public MACAddress MacAddressRtr { get; set; }

        [DataMember(Order = 7)]
        public string DeviceIDAdapterLastSeen_Ref { get; set; }

        [DataMember(Order = 8)]
        public Boolean IsWANConnected { get; set; }

        [DataMember(Order = 9)]
        public String WANIpAddr { get; set; }

        [DataMember(Order = 10)]
        public string LastConnectionError { get; set; }

        [DataMember(Order = 11)]
        public string InetStatus { get; set; }

        [DataMember(Order = 12)]
        public long DownstreamBitRate { get; set; }

        [DataMember(Order = 13)]
        public long UpstreamBitRate { get; set; }

        [DataMember(Order = 14)]
        public string ProvisioningCode { get; set; }

        [DataMember(Order = 15)]
        public long UpTime { get; set; }

        [DataMember(Order = 16)]
        public bool WanIPDetectable { get; set; }

        [DataMember(Order = 17)]
        public bool LastDetectSuccessful { get; set; }

        [DataMember(Order = 18)]
        public bool LastStatusSuccessfull { get; set; }

        [DataMember(Order = 19)]
        public bool IsTR064 { get; set; }

        [DataMember(Order = 20)]
        public bool IsTOnlineProvider { get; set; }

        [DataMember(Order = 21)]
        public long WANUpTime { get; set; }

        [DataMember(Order = 22)]
        public RTR_CONNECTION_STATUS Connection_Status { get; set; }

        [DataMember(Order = 23)]
        public RouterStatusExtData StatusExtData { get; set; }

        /// <summary>
        /// Serialized directly, so an object whose DeviceInfo was never read or set stores null
        /// here.
        /// </summary>
        [DataMember(Order = 24)]
        private DeviceInfo_GetInfo _DeviceInfo { get; set; }

        public DeviceInfo_GetInfo DeviceInfo
        {
            // Never returns null: a missing value is replaced by an empty DeviceInfo_GetInfo,
            // which is kept and later serialized.
            get
            {
                if (_DeviceInfo == null)
                    _DeviceInfo = new DeviceInfo_GetInfo();
                return _DeviceInfo;
            }
            // A non-null value also copies Modelname, Firmwareversion, ProvisioningCode and UpTime
            // onto the router, so RouterType can be derived from the new model name while it is
            // still NA. Assigning null clears only the stored object and leaves those four fields
            // unchanged.
            set
            {
                _DeviceInfo = value;
                if (value != null)
                {
                    Modelname = value.Modelname;
                    Firmwareversion = value.Firmwareversion;
                    ProvisioningCode = value.ProvisioningCode;
                    UpTime = value.UpTime;
                }
            }
        }

        /// <summary>
        /// Merge combines this list with the source's list, and DBInit creates it when it is
        /// missing and seeds it when it is empty.
        /// </summary>
        [DataMember(Order = 25)]
        public Adapter_RefList Adapter_RefList { get; set; }

        [DataMember(Order = 26)]
        public string LastAuthErrorInfo { get; set; }

        [DataMember(Order = 27)]
        public uint TotalBytesReceived { get; set; }

        [DataMember(Order = 28)]
        public uint TotalBytesSent { get; set; }

        [DataMember(Order = 29)]
        public string WANAccessMode { get; set; }

        [DataMember(Order = 30)]
        public string PhysicalLinkStatus { get; set; }

        [DataMember(Order = 31)]
        public Boolean IsTR_064_I2 { get; set; }

        [DataMember(Order = 32)]
        public LTE_Data LTE_Data { get; set; }

        [DataMember(Order = 33)]
        public Tunnel_Data Tunnel_Data { get; set; }

        [DataMember(Order = 34)]
        public TR64_I2_Data TR64_I2_Data { get; set; }

        #endregion

        /// <summary>
        /// Shared constructor setup; each call gives the instance a new Guid, so two routers built
        /// from the same serial number still have different IDs.
        /// </summary>
        private void InitMembers()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.TR64Router;
            Description = "WLan-Authentifierung";
            Visibility = Visibility.NotInit;
            isSignaled = false;
            IsTR_064_I2 = false;
        }

        #region Methoden überschreiben

        /// <summary>
        /// Joins serial number, model name and firmware version with spaces and prints the literal
        /// "null" for a missing part.
        /// </summary>
        public override string ToString()
        {
            return ((Serialnumber == null ? "null" : Serialnumber.ToString()) + " " + (Modelname == null ? "null" : Modelname.ToString()) + " " + (Firmwareversion == null ? "null" : Firmwareversion.ToString()) + ")");
        }

        /// <summary>
        /// Appends the Visibility value to the ToString output.
        /// </summary>
        public override string ToExtString()
        {
            return ToString() + " MacAddressRtr: " + Visibility.ToString() + ")";
        }

        #endregion

        #region Eq. und Hashcode

        /// <summary>
        /// Returns true for every instance, whatever its model or type.
        /// </summary>
        public bool IsSpeedport()
        {
            return true;
        }

        /// <summary>
        /// A router counts as hybrid while it holds Tunnel_Data. Merge clears Tunnel_Data when the
        /// source has none, so a merge can turn this result to false.
        /// </summary>
        public bool IsHybrid()
        {
            return (null != Tunnel_Data);
        }


        #endregion

        #region Merge und DBInit

        /// <summary>
        /// Matches two routers by serial number ignoring case, so "ab12" and "AB12" are the same
        /// record. this.Serialnumber must not be null, because Equals is called on it.
        /// </summary>
        public bool DBEqual(CMIOB_TR64Router source)
        {
            return Serialnumber.Equals(source.Serialnumber, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Mergen von 2 ob
        /// </summary>
        /// <returns>Anzahl der Änderungen</returns>
        public int Merge(CMIOB_TR64Router source)
        {
            int changeCount = 0;

            #region Sonderbehandlung: Serialnumber

            // Serial numbers are compared only to report conflicts: each branch just writes a
            // message through MergeReson, and none changes Serialnumber or changeCount.
            if (Serialnumber == null)
            {
                if (source.Serialnumber != null)
                    MergeReson("Serialnumber: Router ohne Serialnummer! Source:" + source.Serialnumber);
            }
            else if (source.Serialnumber == null)
            {
                if (Serialnumber != null)
                    MergeReson("Serialnumber: Source ohne Serialnummer! Router:" + Serialnumber + " wird verworfen...");
            }
            else if (!String.Equals(Serialnumber, source.Serialnumber))
            {
                MergeReson("Serialnumber: Die Seriennummern der Router stimmen nicht überein! Router:" + Serialnumber + " und Source:" + source.Serialnumber);
            }
            #endregion


            // Modelname is merged before RouterType, so the RouterType getter on the next line can
            // derive a type from the merged model name before it is merged with the source's type.
            Modelname = CMIOB_BaseOb.MergeOther(Modelname, source.Modelname, ref changeCount);
            RouterType = CMIOB_BaseOb.MergeOther<InfoRouterType>(RouterType, source.RouterType, ref changeCount);
            Firmwareversion = CMIOB_BaseOb.MergeOther(Firmwareversion, source.Firmwareversion, ref changeCount);
            LocalIPAddr = CMIOB_BaseOb.MergeOther(LocalIPAddr, source.LocalIPAddr, ref changeCount);
            MacAddressRtr = CMIOB_BaseOb.MergeOtherObject<MACAddress>(MacAddressRtr, source.MacAddressRtr, ref changeCount);
            DeviceIDAdapterLastSeen_Ref = CMIOB_BaseOb.MergeOther(DeviceIDAdapterLastSeen_Ref, source.DeviceIDAdapterLastSeen_Ref, ref changeCount);
            IsWANConnected = CMIOB_BaseOb.MergeOther<bool>(IsWANConnected, source.IsWANConnected, ref changeCount);
            WANIpAddr = CMIOB_BaseOb.MergeOther(WANIpAddr, source.WANIpAddr, ref changeCount);
            LastConnectionError = CMIOB_BaseOb.MergeOther(LastConnectionError, source.LastConnectionError, ref changeCount);
            InetStatus = CMIOB_BaseOb.MergeOther(InetStatus, source.InetStatus, ref changeCount);
            DownstreamBitRate = CMIOB_BaseOb.MergeOther<long>(DownstreamBitRate, source.DownstreamBitRate, ref changeCount);
            UpstreamBitRate = CMIOB_BaseOb.MergeOther<long>(UpstreamBitRate, source.UpstreamBitRate, ref changeCount);
            ProvisioningCode = CMIOB_BaseOb.MergeOther(ProvisioningCode, source.ProvisioningCode, ref changeCount);
            UpTime = CMIOB_BaseOb.MergeOther<long>(UpTime, source.UpTime, ref changeCount);
            WanIPDetectable = CMIOB_BaseOb.MergeOther<bool>(WanIPDetectable, source.WanIPDetectable, ref changeCount);
            LastDetectSuccessful = CMIOB_BaseOb.MergeOther<bool>(LastDetectSuccessful, source.LastDetectSuccessful, ref changeCount);
            LastStatusSuccessfull = CMIOB_BaseOb.MergeOther<bool>(LastStatusSuccessfull, source.LastStatusSuccessfull, ref changeCount);
            IsTR064 = CMIOB_BaseOb.MergeOther<bool>(IsTR064, source.IsTR064, ref changeCount);
            IsTOnlineProvider = CMIOB_BaseOb.MergeOther<bool>(IsTOnlineProvider, source.IsTOnlineProvider, ref changeCount);
            WANUpTime = CMIOB_BaseOb.MergeOther<long>(WANUpTime, source.WANUpTime, ref changeCount);
            Connection_Status = CMIOB_BaseOb.MergeOther<RTR_CONNECTION_STATUS>(Connection_Status, source.Connection_Status, ref changeCount);

            // The nested helpers share one rule. If only the incoming object exists, it is adopted
            // by reference; if only the current one exists, it is dropped; each of these adds one
            // change. If both exist, the current object is updated field by field and kept. If
            // both are null, the result stays null with no change.
            StatusExtData = MergeRouterStatusExtData(StatusExtData, source.StatusExtData, ref changeCount);

            // The merged device info is stored in the backing field, so the Modelname,
            // Firmwareversion, ProvisioningCode and UpTime merged just above are kept. Reading
            // source.DeviceInfo also gives source an empty DeviceInfo when it has none.
            _DeviceInfo = MergeDeviceInfo_GetInfo(DeviceInfo, source.DeviceInfo, ref changeCount);
            // The static MergeAdapter_RefList gets the running count by ref, like the field
            // merges, so adapter changes add to the same total.
            Adapter_RefList = Welvetro.MInfraIS2.Info.Adapter_RefList.MergeAdapter_RefList(this.Adapter_RefList, source.Adapter_RefList, ref changeCount);

            LastAuthErrorInfo = CMIOB_BaseOb.MergeOther(LastAuthErrorInfo, source.LastAuthErrorInfo, ref changeCount);

            TotalBytesReceived = CMIOB_BaseOb.MergeOther<uint>(TotalBytesReceived, source.TotalBytesReceived, ref changeCount);
            TotalBytesSent = CMIOB_BaseOb.MergeOther<uint>(TotalBytesSent, source.TotalBytesSent, ref changeCount);
            WANAccessMode = CMIOB_BaseOb.MergeOther(WANAccessMode, source.WANAccessMode, ref changeCount);
            PhysicalLinkStatus = CMIOB_BaseOb.MergeOther(PhysicalLinkStatus, source.PhysicalLinkStatus, ref changeCount);

            IsTR_064_I2 = CMIOB_BaseOb.MergeOther<Boolean>(IsTR_064_I2, source.IsTR_064_I2, ref changeCount);
            LTE_Data = MergeLTE_Data(LTE_Data, source.LTE_Data, ref changeCount);

            Tunnel_Data = MergeTunnel_Data(Tunnel_Data, source.Tunnel_Data, ref changeCount);
            TR64_I2_Data = MergeTR64_I2_Data(TR64_I2_Data, source.TR64_I2_Data, ref changeCount);

            // The two-argument Merge overload gets the same source and running count, so whatever
            // it changes is included in the returned total.
            this.Merge(source, ref changeCount);
            return changeCount;
        }

        /// <summary>
        /// In the both-present case, act is changed in place, so the router's existing
        /// StatusExtData object is already updated before the result is assigned back.
        /// </summary>
        private RouterStatusExtData MergeRouterStatusExtData(RouterStatusExtData act, RouterStatusExtData next, ref int changeCount)
        {
            if (act == null)
            {
                if (next != null)
                {
                    act = next;
                    ++changeCount;
                }
            }
            else
            {
                if (next == null)
                {
                    act = next;
                    ++changeCount;
                }
                else
                {
                    act.WLANBeacon = CMIOB_BaseOb.MergeOther(act.WLANBeacon, next.WLANBeacon, ref changeCount);
                    act.WLANBSSID = CMIOB_BaseOb.MergeOther(act.WLANBSSID, next.WLANBSSID, ref changeCount);
                    act.WLANSSID = CMIOB_BaseOb.MergeOther(act.WLANSSID, next.WLANSSID, ref changeCount);
                    act.WLANEnabled = CMIOB_BaseOb.MergeOther<System.Boolean>(act.WLANEnabled, next.WLANEnabled, ref changeCount);

                    #region Merge NotVoIPEntries
                    // A list is replaced with next's list, counting one change, when one side is
                    // null, the counts differ, or an element pair differs. For example, ["a","b"]
                    // against ["a","c"] is replaced, while ["a",null] against ["a","x"] is kept,
                    // because a pair with a null element counts as equal. Elements are cast to
                    // String, so the lists must hold only strings or null.
                    if (next.NotVoIPEntries == null)
                    {
                        if (act.NotVoIPEntries != null)
                        {
                            act.NotVoIPEntries = next.NotVoIPEntries;
                            ++changeCount;
                        }
                    }
                    else if (act.NotVoIPEntries == null)
                    {
                        act.NotVoIPEntries = next.NotVoIPEntries;
                        ++changeCount;
                    }
                    else
                    {
                        if (next.NotVoIPEntries.Count != act.NotVoIPEntries.Count)
                        {
                            act.NotVoIPEntries = next.NotVoIPEntries;
                            ++changeCount;
                        }
                        else
                        {
                            IEnumerator actEW = act.NotVoIPEntries.GetEnumerator();
                            IEnumerator nextEW = next.NotVoIPEntries.GetEnumerator();
                            if (actEW != null && nextEW != null)
                            {
                                Boolean ok = true;
                                while (nextEW.MoveNext() && actEW.MoveNext())
                                {
                                    String nextStr = (String)nextEW.Current;
                                    String actStr = (String)actEW.Current;
                                    if (nextStr != null && actStr != null && !nextStr.Equals(actStr))
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                                if (!ok)
                                {
                                    act.NotVoIPEntries = next.NotVoIPEntries;
                                    ++changeCount;
                                }
                            }
                        }
                    }
                    #endregion

                    #region Merge VoIPEntries
                    // Same comparison and replacement rule as for NotVoIPEntries, applied to the
                    // VoIP list.
                    if (next.VoIPEntries == null)
                    {
                        if (act.VoIPEntries != null)
                        {
                            act.VoIPEntries = next.VoIPEntries;
                            ++changeCount;
                        }
                    }
                    else if (act.VoIPEntries == null)
                    {
                        act.VoIPEntries = next.VoIPEntries;
                        ++changeCount;
                    }
                    else
                    {
                        if (next.VoIPEntries.Count != act.VoIPEntries.Count)
                        {
                            act.VoIPEntries = next.VoIPEntries;
                            ++changeCount;
                        }
                        else
                        {
                            IEnumerator actEW = act.VoIPEntries.GetEnumerator();
                            IEnumerator nextEW = next.VoIPEntries.GetEnumerator();
                            if (actEW != null && nextEW != null)
                            {
                                Boolean ok = true;
                                while (nextEW.MoveNext() && actEW.MoveNext())
                                {
                                    String nextStr = (String)nextEW.Current;
                                    String actStr = (String)actEW.Current;
                                    if (nextStr != null && actStr != null && !nextStr.Equals(actStr))
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                                if (!ok)
                                {
                                    act.VoIPEntries = next.VoIPEntries;
                                    ++changeCount;
                                }
                            }
                        }
                    }
                    #endregion

                    act.LastDataRead = CMIOB_BaseOb.MergeOther<DateTime>(act.LastDataRead, next.LastDataRead, ref changeCount);
                }
            }

            return act;
        }

        /// <summary>
        /// Follows the shared adopt, drop or merge rule. In the merge case, the serial number is
        /// copied from next only when act has none, and that copy is not counted as a change; a
        /// differing serial number is only logged, and act keeps its own.
        /// </summary>
        private DeviceInfo_GetInfo MergeDeviceInfo_GetInfo(DeviceInfo_GetInfo act, DeviceInfo_GetInfo next, ref int changeCount)
        {
            if (act == null)
            {
                if (next != null)
                {
                    act = next;
                    ++changeCount;
                }
            }
            else if (next == null)
            {
                act = next;
                ++changeCount;
            }
            else
            {
                act.ManufacturerName = CMIOB_BaseOb.MergeOther(act.ManufacturerName, next.ManufacturerName, ref changeCount);
                act.ManufacturerOUI = CMIOB_BaseOb.MergeOther(act.ManufacturerOUI, next.ManufacturerOUI, ref changeCount);
                act.Modelname = CMIOB_BaseOb.MergeOther(act.Modelname, next.Modelname, ref changeCount);
                act.Description = CMIOB_BaseOb.MergeOther(act.Description, next.Description, ref changeCount);
                if (act.Serialnumber == null)
                {
                    act.Serialnumber = next.Serialnumber;
                }
                else
                {
                    if (next.Serialnumber == null)
                    {
                        if (act.Serialnumber != null)
                            MergeReson("Serialnumber: Router ohne Serialnummer! DeviceInfo.Serialnumber:" + act.Serialnumber + " wird verworfen...");
                    }
                    else if (!String.Equals(act.Serialnumber, next.Serialnumber))
                    {
                        MergeReson("Serialnumber: Die Seriennummern der Router stimmen nicht überein! DeviceInfo.Serialnumber:" + act.Serialnumber + " und Source:" + next.Serialnumber);
                    }
                }
                act.Firmwareversion = CMIOB_BaseOb.MergeOther(act.Firmwareversion, next.Firmwareversion, ref changeCount);
                act.HardwareVersion = CMIOB_BaseOb.MergeOther(act.HardwareVersion, next.HardwareVersion, ref changeCount);
                act.SpecVersion = CMIOB_BaseOb.MergeOther(act.SpecVersion, next.SpecVersion, ref changeCount);
                act.ProvisioningCode = CMIOB_BaseOb.MergeOther(act.ProvisioningCode, next.ProvisioningCode, ref changeCount);
                act.UpTime = CMIOB_BaseOb.MergeOther<long>(act.UpTime, next.UpTime, ref changeCount);
                act.LastDataRead = CMIOB_BaseOb.MergeOther<DateTime>(act.LastDataRead, next.LastDataRead, ref changeCount);
            }

            return act;
        }

        /// <summary>
        /// Merges only the two status values; when only the incoming part exists, the router adopts
        /// that object by reference.
        /// </summary>
        private TR64_I2_Data MergeTR64_I2_Data(TR64_I2_Data act, TR64_I2_Data successor, ref int changeCount)
        {
            if (act == null)
            {
                if (successor != null)
                {
                    act = successor;
                    ++changeCount;
                }
            }
            else if (successor == null)
            {
                act = successor;
                ++changeCount;
            }
            else
            {
                act.Status_WAN_IP = CMIOB_BaseOb.MergeOther<TR64_I2_IP_CONNECTION_STATUS>(act.Status_WAN_IP, successor.Status_WAN_IP, ref changeCount);
                act.Status_DSL_PPP = CMIOB_BaseOb.MergeOther<RTR_CONNECTION_STATUS>(act.Status_DSL_PPP, successor.Status_DSL_PPP, ref changeCount);
            }

            return act;
       }

        /// <summary>
        /// Tunnel_Data presence drives IsHybrid, so the drop branch here ends the hybrid state and
        /// counts one change.
        /// </summary>
        private Tunnel_Data MergeTunnel_Data(Tunnel_Data act, Tunnel_Data successor, ref int changeCount)
        {
            if (act == null)
            {
                if (successor != null)
                {
                    act = successor;
                    ++changeCount;
                }
            }
            else if (successor == null)
            {
                act = successor;
                ++changeCount;
            }
            else
            {
                act.AvailableBW = CMIOB_BaseOb.MergeOther<uint>(act.AvailableBW, successor.AvailableBW, ref changeCount);
                act.BondingMode = CMIOB_BaseOb.MergeOther(act.BondingMode, successor.BondingMode, ref changeCount);
                act.Status = CMIOB_BaseOb.MergeOther(act.Status, successor.Status, ref changeCount);
                act.LastErrorInfo = CMIOB_BaseOb.MergeOther(act.LastErrorInfo, successor.LastErrorInfo, ref changeCount);
            }

            return act;
        }

        /// <summary>
        /// Merges every LTE field, including SIMIMSI and SIM_GroupID, which the SIM card checks in
        /// LTE_Data read.
        /// </summary>
        private LTE_Data MergeLTE_Data(LTE_Data act, LTE_Data successor, ref int changeCount)
        {
            if (act == null)
            {
                if (successor != null)
                {
                    act = successor;
                    ++changeCount;
                }
            }
            else if (successor == null)
            {
                act = successor;
                ++changeCount;
            }
            else
            {
                act.CellID = CMIOB_BaseOb.MergeOther(act.CellID, successor.CellID, ref changeCount);
                act.CurrentDownstreamRate = CMIOB_BaseOb.MergeOther(act.CurrentDownstreamRate, successor.CurrentDownstreamRate, ref changeCount);
                act.CurrentUpstreamRate = CMIOB_BaseOb.MergeOther(act.CurrentUpstreamRate, successor.CurrentUpstreamRate, ref changeCount);
                act.RegisteredNetwork = CMIOB_BaseOb.MergeOther(act.RegisteredNetwork, successor.RegisteredNetwork, ref changeCount);
                act.SignalQuality = CMIOB_BaseOb.MergeOther<int>(act.SignalQuality, successor.SignalQuality, ref changeCount);
                act.SignalStrengthPercent = CMIOB_BaseOb.MergeOther<int>(act.SignalStrengthPercent, successor.SignalStrengthPercent, ref changeCount);
                act.SignalStrengthRaw = CMIOB_BaseOb.MergeOther<int>(act.SignalStrengthRaw, successor.SignalStrengthRaw, ref changeCount);
                act.SIM_Status = CMIOB_BaseOb.MergeOther(act.SIM_Status, successor.SIM_Status, ref changeCount);
                act.LTE_Status = CMIOB_BaseOb.MergeOther(act.LTE_Status, successor.LTE_Status, ref changeCount);
                act.LTE_Enable = CMIOB_BaseOb.MergeOther<System.Boolean>(act.LTE_Enable, successor.LTE_Enable, ref changeCount);
                act.SIMIMSI = CMIOB_BaseOb.MergeOther(act.SIMIMSI, successor.SIMIMSI, ref changeCount);
                act.SIM_GroupID = CMIOB_BaseOb.MergeOther(act.SIM_GroupID, successor.SIM_GroupID, ref changeCount);
                act.ServiceStatus = CMIOB_BaseOb.MergeOther(act.ServiceStatus, successor.ServiceStatus, ref changeCount);
            }

            return act;
        }

        /// <summary>
        /// Prepares the object for storage. After the base reset, it blanks connection and error
        /// state (addresses, status and error texts, uptimes, success flags, Connection_Status set
        /// to UNKNOWN). It keeps identity and device fields such as Serialnumber, Modelname,
        /// Firmwareversion, DeviceInfo and the bit rates.
        /// </summary>
        public override void DBInit()
        {
            base.DBInit();
            LocalIPAddr			= String.Empty;
            IsWANConnected = false;
            WANIpAddr = String.Empty;
            LastConnectionError = String.Empty;
            LastAuthErrorInfo = String.Empty;
            InetStatus = String.Empty;
            UpTime = 0;
            LastDetectSuccessful = false;
            LastStatusSuccessfull = false;
            WANUpTime = 0;
            Connection_Status = RTR_CONNECTION_STATUS.UNKNOWN;

            // Needed for deserialized instances, where no constructor created the list.
            if (Adapter_RefList == null)
                Adapter_RefList = new Adapter_RefList();

            // An empty adapter list gets one entry built from the last-seen adapter reference.
            if (Adapter_RefList.adapters == null || Adapter_RefList.adapters.Length == 0)
                Adapter_RefList.Add(DeviceIDAdapterLastSeen_Ref, LastModifiedDateTime, Visibility, String.Empty, true, string.Empty, string.Empty, string.Empty);

            // The list's own DBInit runs last, after any seed entry has been added.
            Adapter_RefList.DBInit();
        }

        #endregion


        #region DebugOutPut

        /// <summary>
        /// These overloads carry ConditionalAttribute, so calls to them are dropped at compile time
        /// unless SHOWMERGEREASON is defined. The string overload below has no such attribute and
        /// always writes.
        /// </summary>
        [Conditional("SHOWMERGEREASON")]
        private void MergeReson()
        {
        }

        [Conditional("SHOWMERGEREASON")]
        private void MergeReson(int count, string addInfo)
        {
        }

        [Conditional("SHOWMERGEREASON")]
        private void MergeResonEnd()
        {
        }

        /// <summary>
        /// Prefixes the message with the object type and ID, so log lines from several routers can
        /// be told apart.
        /// </summary>
        private void MergeReson(String addInfo)
        {
            OutputHelper.WriteLine(Typ.ToString() + " " + ID + " " + addInfo);
        }

        #endregion

        #region static

        /// <summary>
        /// Reads the seventh character of ProvisioningCode (index 6) as a number, so "ABCDEF3XYZ"
        /// gives 3. An empty code, a non-numeric character or a code shorter than seven characters
        /// yields 0; a short code reaches 0 through the caught ArgumentOutOfRangeException. rtr
        /// itself must not be null.
        /// </summary>
        public static int DecodeProvisioningCodeConfigured(CMIOB_TR64Router rtr)
        {
            int configured = 0;

            if (!string.IsNullOrEmpty(rtr.ProvisioningCode))
            {
                try
                {
                    String strConfigured = rtr.ProvisioningCode.Substring(6, 1);
                    Int16 iconfigured = 0;
                    if (Int16.TryParse(strConfigured, out iconfigured))
                        configured = iconfigured;
                }
                catch (ArgumentOutOfRangeException)
                {

                }
            }
            return configured;
        }

        #endregion

    }
}
