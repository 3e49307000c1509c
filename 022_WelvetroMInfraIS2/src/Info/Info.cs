/*
 * Holds serializable device-information records and merges a newly detected record into a stored
 * one: network shares, HTTP start-page results, HomePlug data (PLC version, info and PHY rates)
 * and UPnP references. Merges update the target object in place and count how many changes they
 * found, so callers can tell whether anything differs. The list-level and HomePlug helpers also
 * adopt the source reference when no target exists, and return null when the source is missing.
 * Lists are merged by key (share name or MAC): matched entries are merged field by field, entries
 * only in the source are appended, and entries only in the target are not kept. NBShareList keeps
 * a hash of its full share text in step with its contents and guards its merges with a lazily
 * created lock object.
 */
using Welvetro.MInfraIS2.Common;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Welvetro.MInfraIS2.Info
{
    // =====================================================================================
    // NBShares
    // =====================================================================================
    #region NBShareList
    [Serializable]
    [DataContract]
    sealed public class NBShareList : IComparable
    {
        /// <summary>
        /// Lock object behind SyncRoot. It is not a data member, and DataContract deserialization
        /// skips constructors, so it stays null until SyncRoot first creates it.
        /// </summary>
        private object _SyncRoot;

        /// <summary>
        /// Reading SyncRoot here creates the lock object. Both share arrays start out null.
        /// </summary>
        public NBShareList()
        {
            lock (SyncRoot)
            {
                Shares = null;
                SharesEx = null;
            }
        }

        /// <summary>
        /// Hashes the concatenated full text of every share through CMIOB_IPMac.ComputeMD5Hash, so
        /// equal shares in the same order give the same SharesHash. Reordering the shares changes
        /// the hash, and a null array and an empty one produce the same input text.
        /// </summary>
        public static string GenerateShareHash(NBShare[] nbSharesEx)
        {
            string SharesExFullString = SharesExToStringFull(nbSharesEx);
            return CMIOB_IPMac.ComputeMD5Hash(SharesExFullString);
        }

        #region Properties
        /// <summary>
        /// Share names only; after a merge of two non-null lists this array is rebuilt so that it
        /// lines up index for index with SharesEx.
        /// </summary>
        [DataMember(Order = 1)]
        public string[] Shares { get; set; }
        /// <summary>
        /// Kept in step with SharesEx by the merge code; DBInit treats an empty value as meaning
        /// the list has no shares.
        /// </summary>
        [DataMember(Order = 2)]
        public string SharesHash { get; set; }
        [DataMember(Order = 3)]
        public NBShare[] SharesEx { get; set; }
        #endregion Properties

        /// <summary>
        /// Summarises Shares (the name array, not SharesEx) as a bracketed count followed by the
        /// short form. For example, {"Public","VeryLongShareName"} gives "[2]Public;VeryLongSh...".
        /// A null array gives "(null)" and an empty one gives "[0]".
        /// </summary>
        public override string ToString()
        {
            if (Shares != null)
                return "[" + Shares.Length.ToString() + "]" + SharesToStringShort(Shares);
            else
                return "(null)";
        }

        /// <summary>
        /// Joins share names with ";" and cuts any name over 10 characters to its first 10 plus
        /// "...". A null share or an empty name shows as "(null)", and a null array returns the
        /// empty string. The parameter hides the SharesEx property, so only the argument is
        /// formatted.
        /// </summary>
        public string SharesToStringShort(NBShare[] SharesEx)
        {
            StringBuilder sb = new StringBuilder();
            string Text = string.Empty;

            if ((SharesEx != null))
            {
                for (int i = 0; i < SharesEx.Length; ++i)
                {
                    if ((SharesEx[i] == null) || (string.IsNullOrEmpty(SharesEx[i].Name)))
                        sb.Append("(null)");
                    else if (SharesEx[i].Name.Length > 10)
                    {
                        sb.Append(SharesEx[i].Name.Substring(0, 10));
                        sb.Append("...");
                    }
                    else
                        sb.Append(SharesEx[i].Name);

                    if (i < (SharesEx.Length - 1))
                        sb.Append(";");
                }
                Text = sb.ToString();
            }
            return Text;
        }

        /// <summary>
        /// Same short format for plain name strings; ToString uses this overload.
        /// </summary>
        public string SharesToStringShort(string[] Shares)
        {
            StringBuilder sb = new StringBuilder();
            string Text = string.Empty;

            if ((Shares != null))
            {
                for (int i = 0; i < Shares.Length; ++i)
                {
                    if ((Shares[i] == null) || (Shares[i].Length == 0))
                        sb.Append("(null)");
                    else if (Shares[i].Length > 10)
                    {
                        sb.Append(Shares[i].Substring(0, 10));
                        sb.Append("...");
                    }
                    else
                        sb.Append(Shares[i]);

                    if (i < (Shares.Length - 1))
                        sb.Append(";");
                }
                Text = sb.ToString();
            }
            return Text;
        }

        /// <summary>
        /// Concatenates each share's ToFullString with no separator, writing "(null)" for null
        /// entries and returning the empty string for a null array. Both the hash and CompareTo use
        /// this text, so every field that ToFullString emits affects hashing and ordering.
        /// </summary>
        public static string SharesExToStringFull(NBShare[] SharesEx)
        {
            StringBuilder sb = new StringBuilder();
            string Text = string.Empty;

            if ((SharesEx != null))
            {
                for (int i = 0; i < SharesEx.Length; ++i)
                {
                    if ((SharesEx[i] == null))
                        sb.Append("(null)");
                    else
                        sb.Append(SharesEx[i].ToFullString());
                }
                Text = sb.ToString();
            }
            return Text;
        }
        
        /// <summary>
        /// Orders lists by their full share text using string.CompareTo, which compares by the
        /// current culture. A null or non-NBShareList argument makes this instance sort after it.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            NBShareList objNBShareList = obj as NBShareList;
            if (objNBShareList == null)
                return 1;

            return SharesExToStringFull(SharesEx).CompareTo(SharesExToStringFull(objNBShareList.SharesEx));
        }

        /// <summary>
        /// Only when no hash is stored are both share arrays discarded, so the list reads as empty;
        /// a list that has a hash is left untouched.
        /// </summary>
        public void DBInit()
        {
            lock (SyncRoot)
            {
                if (string.IsNullOrEmpty(SharesHash))
                {
                    Shares = null;
                    SharesEx = null;
                }
            }
        }

        // .................................................................................
        public static NBShareList MergeNBShareList(NBShareList target, NBShareList source, ref int ChangesBitMask)
        {
            // Returns the list the caller should keep and adds at most one to ChangesBitMask. With
            // no target, the source object itself is adopted: its seen shares are stamped and its
            // hash is recomputed. With no source, null is returned and counted as one change. With
            // both present, HasChanges merges the source into the target in place.
            if (target == null)
            {
                if (source != null)
                {
                    // target now refers to the same object as source, so the stamping below
                    // changes the caller's source shares as well.
                    target = source;
                    if (target.SharesEx != null)
                    {
                        foreach (NBShare aNBShare in target.SharesEx)
                        {
                            if (aNBShare.IsSeen)
                            {
                                // A share seen for the first time records its LastSeenDateTime as
                                // LastChangeToDetected, and its Changes flags are replaced by
                                // LastChangeToDetected alone.
                                aNBShare.LastChangeToDetected = aNBShare.LastSeenDateTime;
                                aNBShare.Changes = NBShareChangeFlags.LastChangeToDetected;
                            }
                        }
                        target.Shares = source.Shares;
                        // The hash is recomputed only when SharesEx exists; a source with null
                        // SharesEx keeps whatever SharesHash it already carried.
                        target.SharesHash = GenerateShareHash(target.SharesEx);
                    }

                    // Counted as one change whether or not the adopted source had any shares.
                    ChangesBitMask++;
                }
            }
            else
            {
                if (source == null)
                {
                    // target becomes null, so a missing source clears the stored list.
                    target = source;
                    ChangesBitMask++;
                }
                else
                {
                    // HasChanges both changes the target and reports the result. One increment is
                    // added however many shares changed.
                    if (target.HasChanges(source))
                    {
                        ChangesBitMask++;
                    }
                }
            }
            return target;
        } // public static NBShareList MergeNBShareList(NBShareList target, NBShareList source, ref int ChangesBitMask)

        public static NBShareList MergeNBPrinter(NBShareList target, NBShareList source, ref int ChangesBitMask)
        {
            // Delegates unchanged to MergeNBShareList, so lists merged under this name follow
            // exactly the same share rules.
            return MergeNBShareList(target, source, ref ChangesBitMask);
        } // public static NBShareList MergeNBPrinter(NBShareList target, NBShareList source, ref int ChangesBitMask)


        // .................................................................................
        public object SyncRoot
        {
            // Creates the lock object on first read and returns that same object afterwards.
            get
            {
                if (_SyncRoot == null)
                {
                    _SyncRoot = new object();
                }
                return _SyncRoot;
            }
        }

        /// <summary>
        /// Merges source into this list under the lock and returns true when the content changed. A
        /// source with null SharesEx clears this list and copies the source's Shares and hash. If
        /// this list has no SharesEx, the source array is adopted and its seen shares are stamped.
        /// Otherwise the shares are merged by name.
        /// </summary>
        private bool HasChanges(NBShareList source)
        {
            bool Result = false;

            lock (SyncRoot)
            {
                if (source.SharesEx == null)
                {
                    if (SharesEx != null)
                    {
                        // Shares and the hash are copied along with the null SharesEx, so all
                        // three members agree after the clear.
                        SharesEx = source.SharesEx;
                        Shares = source.Shares;
                        SharesHash = source.SharesHash;
                        Result = true;
                    }
                }
                else // source.SharesEx != null
                {
                    if (SharesEx == null)
                    {
                        // The source array itself is adopted, so the stamping below also changes
                        // the source's share objects.
                        SharesEx = source.SharesEx;
                        foreach (NBShare aNBShare in SharesEx)
                        {
                            if (aNBShare.IsSeen)
                            {
                                aNBShare.LastChangeToDetected = aNBShare.LastSeenDateTime;
                                aNBShare.Changes = NBShareChangeFlags.LastChangeToDetected;
                            }
                        }
                        Shares = source.Shares;
                        SharesHash = GenerateShareHash(SharesEx);
                        Result = true;
                    }
                    else // SharesEx != null
                    {
                        if (source.SharesEx != null)
                        {
                            // Example: this list holds {A,B} and the source holds {B,C}. B is
                            // merged into this list's object and C is appended with its seen
                            // stamp. A has no partner and is not carried over, so the result is
                            // SharesEx {B,C} and Shares {"B","C"}.
                            List<NBShare> NBShareMergedList = new List<NBShare>();
                            List<string> NBShareNameList = new List<string>();
                            int AllShareChangesBitmask = 0;

                            // Names are matched with ==, an ordinal, case-sensitive comparison.
                            // Each existing share uses only the first source share with the same
                            // name.
                            foreach (NBShare nbShareA in SharesEx)
                            {
                                foreach (NBShare nbShareB in source.SharesEx)
                                {
                                    if (nbShareA.Name == nbShareB.Name)
                                    {
                                        // Merge updates nbShareA in place, and the updated
                                        // existing object, not the source instance, goes into the
                                        // result. AllShareChangesBitmask only gathers the
                                        // per-share counts.
                                        bool Changed = nbShareA.Merge(nbShareB, ref AllShareChangesBitmask);
                                        if (Changed)
                                        {
                                            Result = true;
                                        }

                                        NBShareMergedList.Add(nbShareA);
                                        NBShareNameList.Add(nbShareA.Name);

                                        break;
                                    }
                                } // foreach (NBShare nbShareB in source.SharesEx)
                            } // foreach (NBShare nbShareA in SharesEx)

                            // This second pass finds source shares with no same-named existing
                            // share. Each one found is new and marks the result as changed.
                            foreach (NBShare nbShareA in source.SharesEx)
                            {
                                bool found = false;
                                foreach (NBShare nbShareB in SharesEx)
                                {
                                    if (nbShareA.Name == nbShareB.Name)
                                    {
                                        found = true;
                                        break;
                                    }
                                } // foreach (NBShare nbShareB in SharesEx)
                                if (!found)
                                {
                                    // A newly appearing share that has been seen gets the same
                                    // stamp as shares in a first-time list.
                                    if (nbShareA.IsSeen)
                                    {
                                        nbShareA.LastChangeToDetected = nbShareA.LastSeenDateTime;
                                        nbShareA.Changes = NBShareChangeFlags.LastChangeToDetected;
                                    }
                                    NBShareMergedList.Add(nbShareA);
                                    NBShareNameList.Add(nbShareA.Name);
                                    Result = true;
                                }
                            } // foreach (NBShare nbShareA in source.SharesEx)

                            // The result holds matched existing shares in their original order,
                            // then new shares in source order.
                            SharesEx = NBShareMergedList.ToArray();
                            Shares = NBShareNameList.ToArray();

                            // The hash is recomputed after every merge of two non-null lists, even
                            // when nothing changed.
                            SharesHash = GenerateShareHash(SharesEx);
                        } // if (source.SharesEx != null)
                    }
                }
            } // lock (SyncRoot)

            return Result;
        } // private bool HasChanges(NBShareList source)
    }
    #endregion NBShareList
    // =====================================================================================

    [Serializable]
    [DataContract]
    public sealed class HttpInfo
    {
        public HttpInfo()
        {
            return;
        }

        #region Properties
        [DataMember(Order = 1)]
        public HTTPDeviceType Device { get; set; }
        [DataMember(Order = 2)]
        public HttpReqResult ReqResult { get; set; }
        [DataMember(Order = 3)]
        public string StartPageTitle { get; set; }
        [DataMember(Order = 4)]
        public string StartPageContent { get; set; }
        [DataMember(Order = 5)]
        public string StartPageContentType { get; set; }
        [DataMember(Order = 5)]
        public string HttpPort { get; set; }

        /// <summary>
        /// When set, ToString uses the special formatting instead of the device and title form.
        /// </summary>
        [DataMember(Order = 6)]
        public bool IsSpecialDetect { get; set; }

        [DataMember(Order = 7)]
        public string SpecialType { get; set; }
        #endregion Properties

        /// <summary>
        /// Special detections are formatted by CMIOB_IPMac.HttpInfoAsSpecial. Otherwise the text is
        /// Device, then " / ", then the quoted start-page title. With no title it falls back to the
        /// request result, so device X with result Y and no title gives "X / Y".
        /// </summary>
        public override string ToString()
        {
            if (IsSpecialDetect)
            {
                return CMIOB_IPMac.HttpInfoAsSpecial(this).ToString();
            }
            else
            {
                string s1, s2, s3;
                s1 = Device.ToString();
                s2 = " / ";
                if (!string.IsNullOrEmpty(StartPageTitle))
                    s3 = "\"" + StartPageTitle + "\"";
                else
                    s3 = ReqResult.ToString();
                return s1 + s2 + s3;
            }
        } // public override string ToString()

        // ..................................................................................
        public bool merge_HttpInfo(HttpInfo source, ref int ChangesBitMask)
        {
            // The local counter makes the return value reflect only this call, even if the
            // caller's counter is already non-zero.
            bool Changed = false;
            int i_Changes = 0;

            // Each helper takes the current and incoming value, returns the value to keep and
            // reports any change through i_Changes.
            Device = CMIOB_BaseOb.MergeAnyValue<HTTPDeviceType>(Device, source.Device, ref i_Changes);
            ReqResult = CMIOB_BaseOb.MergeAnyValue<HttpReqResult>(ReqResult, source.ReqResult, ref i_Changes);
            StartPageTitle = CMIOB_BaseOb.MergeValue(StartPageTitle, source.StartPageTitle, ref i_Changes);
            StartPageContent = CMIOB_BaseOb.MergeValue(StartPageContent, source.StartPageContent, ref i_Changes);
            StartPageContentType = CMIOB_BaseOb.MergeValue(StartPageContentType, source.StartPageContentType, ref i_Changes);
            HttpPort = CMIOB_BaseOb.MergeValue(HttpPort, source.HttpPort, ref i_Changes);
            IsSpecialDetect = CMIOB_BaseOb.MergeAnyValue<bool>(IsSpecialDetect, source.IsSpecialDetect, ref i_Changes);
            SpecialType = CMIOB_BaseOb.MergeValue(SpecialType, source.SpecialType, ref i_Changes);
            // This call's total is added to the caller's counter (an arithmetic sum, not a bitwise
            // OR) before true is returned.
            if (i_Changes > 0)
            {
                ChangesBitMask += i_Changes;
                Changed = true;
            }

            return Changed;
        } // public bool merge_HttpInfo(HttpInfo source, ref int ChangesBitMask)
    }

    // =====================================================================================
    #region HomePlugInfo
    [Serializable]
    [DataContract]
    public sealed class HomePlugInfo : IFirmwareDescriptor
    {
        public HomePlugInfo()
        {
            return;
        }

        /// <summary>
        /// Merges description and model by value and the three sub-objects through the ch
        /// overloads. It uses the same local-counter pattern, so true means this call found at
        /// least one change.
        /// </summary>
        public bool Merge(HomePlugInfo source, ref int ChangesBitMask)
        {
            bool Changed = false;
            int i_Changes = 0;

            this.description = CMIOB_BaseOb.MergeValue(this.description, source.description, ref i_Changes);
            this.HomePlugModel = CMIOB_BaseOb.MergeValue(this.HomePlugModel, source.HomePlugModel, ref i_Changes);
            this.PlcVersion = ch(this.PlcVersion, source.PlcVersion, ref i_Changes);
            this.PlcInfo = ch(this.PlcInfo, source.PlcInfo, ref i_Changes);
            this.PlcPhyRates = ch(this.PlcPhyRates, source.PlcPhyRates, ref i_Changes);

            if (i_Changes > 0)
            {
                ChangesBitMask += i_Changes;
                Changed = true;
            }

            return Changed;
        }

        /// <summary>
        /// If no PlcVersion is stored, the source reference is adopted. If the source has none, the
        /// stored one becomes null. Each of these counts as one change, and when both are null
        /// nothing happens. When both exist, the fields are merged in place and that merge adds its
        /// own count to the counter.
        /// </summary>
        private PlcVersion ch(PlcVersion target, PlcVersion source, ref int ChangesBitMask)
        {
            if (target == null)
            {
                if (source != null)
                {
                    target = source;
                    ChangesBitMask++;
                }
            }
            else
            {
                if (source == null)
                {
                    target = source;
                    ChangesBitMask++;
                }
                else
                {
                    target.merge_PlcVersion(source, ref ChangesBitMask);
                }
            }
            return target;
        }

        /// <summary>
        /// Same null rules for PlcInfo with the branches written in the opposite order; when both
        /// exist, the in-place field merge adds its own count.
        /// </summary>
        private PlcInfo ch(PlcInfo target, PlcInfo source, ref int ChangesBitMask)
        {
            if (target != null)
            {
                if (source == null)
                {
                    target = source;
                    ChangesBitMask++;
                }
                else
                {
                    target.merge_PlcInfo(source, ref ChangesBitMask);
                }
            }
            else // (target == null)
            {
                if (source != null)
                {
                    target = source;
                    ChangesBitMask++;
                }
            }
            return target;
        }

        /// <summary>
        /// Same null rules for the PHY rate list. The in-place merge returns only a bool, so a
        /// changed list counts as exactly one change however many rates moved.
        /// </summary>
        private PlcPhyRateList ch(PlcPhyRateList target, PlcPhyRateList source, ref int ChangesBitMask)
        {
            if (target == null)
            {
                if (source != null)
                {
                    target = source;
                    ChangesBitMask++;
                }
            }
            else
            {
                if (source == null)
                {
                    target = source;
                    ChangesBitMask++;
                }
                else
                {
                    if (target.Merge(source))
                    {
                        ChangesBitMask++;
                    }
                }
            }
            return target;
        }

        #region Properties
        [DataMember(Order = 1)]
        public string description { get; set; }
        [DataMember(Order = 2)]
        public HomePlugModel HomePlugModel { get; set; }

        [DataMember(Order = 3)]
        public PlcVersion PlcVersion { get; set; }
        [DataMember(Order = 4)]
        public PlcInfo PlcInfo { get; set; }
        [DataMember(Order = 5)]
        public PlcPhyRateList PlcPhyRates { get; set; }
        #endregion Properties

        #region IFirmwareDescriptor
        /// <summary>
        /// Same fixed product class for every instance.
        /// </summary>
        string IFirmwareDescriptor.ProductClass
        {
            get { return "HomePlug AV"; }
        }
        /// <summary>
        /// The model comes from PlcInfo.mfg, or "(Null)" when PlcInfo is missing. A present PlcInfo
        /// with a null mfg returns null.
        /// </summary>
        string IFirmwareDescriptor.ModelName
        {
            get { if (PlcInfo == null) return "(Null)"; else return PlcInfo.mfg; }
        }
        /// <summary>
        /// The firmware comes from PlcVersion.firmware, with the same "(Null)" fallback when
        /// PlcVersion is missing.
        /// </summary>
        string IFirmwareDescriptor.FirmwareVersion
        {
            get { if (PlcVersion == null) return "(Null)"; else return PlcVersion.firmware; }
        }
        #endregion IFirmwareDescriptor

        /// <summary>
        /// Static and independent of instance data. Returns true only for an exact, case-sensitive
        /// match with the fixed literal; null or empty input gives false.
        /// </summary>
        public static bool IsBrirenixSpeedportDuo100(string pLCInfo_usr)
        {
            bool Found = false;
            if (!string.IsNullOrEmpty(pLCInfo_usr))
            {
                if (pLCInfo_usr.Equals("0123456789ABCD"))
                {
                   Found = true;
                }
            }
            return Found;
        }

    } // public sealed class HomePlugInfo
    #endregion HomePlugInfo
    // =====================================================================================

    // .............................................................................................
    #region PL 1500 Statistik
    // .............................................................................................
    #region PlcVersion
    [Serializable]
    [DataContract]
    public sealed class PlcVersion
    {
        public PlcVersion()
        {
            return;
        }

        #region Properties
        [DataMember(Order = 1)]
        public string hardware { get; set; }
        [DataMember(Order = 2)]
        public string firmware { get; set; }
        [DataMember(Order = 3)]
        public PlcStatus status { get; set; }
        [DataMember(Order = 4)]
        public DateTime LastRead { get; set; }
        #endregion Properties

        /// <summary>
        /// Formats the version as hardware, then ":", then firmware, then the status in quotes. For
        /// example, hardware H1, firmware F2 and status S give H1:F2"S". A null hardware or
        /// firmware string appends nothing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(hardware);
            sb.Append(":");
            sb.Append(firmware);
            sb.Append("\"");
            sb.Append(status.ToString());
            sb.Append("\"");
            return sb.ToString();
        }

        /// <summary>
        /// Merges all four fields in place and adds this call's change count to ChangesBitMask.
        /// LastRead is merged like any other field, so a newer read time alone counts as a change
        /// if MergeValue reports it.
        /// </summary>
        public bool merge_PlcVersion(PlcVersion source, ref int ChangesBitMask)
        {
            bool Changed = false;
            int i_Changes = 0;

            hardware = CMIOB_BaseOb.MergeValue(hardware, source.hardware, ref i_Changes);
            firmware = CMIOB_BaseOb.MergeValue(firmware, source.firmware, ref i_Changes);
            status = CMIOB_BaseOb.MergeValue(status, source.status, ref i_Changes);
            LastRead = CMIOB_BaseOb.MergeValue(LastRead, source.LastRead, ref i_Changes);
            if (i_Changes > 0)
            {
                ChangesBitMask += i_Changes;
                Changed = true;
            }

            return Changed;
        }
    }
    #endregion PlcVersion
    
    #region PlcInfo
    [Serializable]
    [DataContract]
    public sealed class PlcInfo
    {
        public PlcInfo()
        {
            return;
        }

        #region Properties
        [DataMember(Order = 1)]
        public string pib_version { get; set; }
        [DataMember(Order = 2)]
        public string dak { get; set; }
        [DataMember(Order = 3)]
        public string mfg { get; set; }
        [DataMember(Order = 4)]
        public string usr { get; set; }
        [DataMember(Order = 5)]
        public string nmk { get; set; }

        [DataMember(Order = 6)]
        public string net { get; set; }
        [DataMember(Order = 7)]
        public string nid { get; set; }
        [DataMember(Order = 8)]
        public string cco { get; set; }
        [DataMember(Order = 9)]
        public string mdu { get; set; }

        [DataMember(Order = 10)]
        public DateTime LastRead { get; set; }
        #endregion Properties

        /// <summary>
        /// Merges all ten fields in place with the same counter pattern. mfg is the value
        /// HomePlugInfo reports as the model name.
        /// </summary>
        public bool merge_PlcInfo(PlcInfo source, ref int ChangesBitMask)
        {
            bool Changed = false;
            int i_Changes = 0;

            pib_version = CMIOB_BaseOb.MergeValue(pib_version, source.pib_version, ref i_Changes);
            dak = CMIOB_BaseOb.MergeValue(dak, source.dak, ref i_Changes);
            mfg = CMIOB_BaseOb.MergeValue(mfg, source.mfg, ref i_Changes);
            usr = CMIOB_BaseOb.MergeValue(usr, source.usr, ref i_Changes);
            nmk = CMIOB_BaseOb.MergeValue(nmk, source.nmk, ref i_Changes);
            net = CMIOB_BaseOb.MergeValue(net, source.net, ref i_Changes);
            nid = CMIOB_BaseOb.MergeValue(nid, source.nid, ref i_Changes);
            cco = CMIOB_BaseOb.MergeValue(cco, source.cco, ref i_Changes);
            mdu = CMIOB_BaseOb.MergeValue(mdu, source.mdu, ref i_Changes);
            LastRead = CMIOB_BaseOb.MergeValue(LastRead, source.LastRead, ref i_Changes);

            if (i_Changes > 0)
            {
                ChangesBitMask += i_Changes;
                Changed = true;
            }

            return Changed;
        }
    }
    #endregion PlcInfo

    #region PlcPhyRateList
    [Serializable]
    [DataContract]
    public sealed class PlcPhyRateList
    {
        public PlcPhyRateList()
        {
            PlcPhyRates = null;
        }

        #region Properties
        [DataMember(Order = 1)]
        public PlcPhyRate[] PlcPhyRates { get; set; }
        [DataMember(Order = 2)]
        public DateTime LastRead { get; set; }
        #endregion Properties

        /// <summary>
        /// Shows only the bracketed count, for example "[3]", or "(null)" when there is no array.
        /// </summary>
        public override string ToString()
        {
            if (PlcPhyRates != null)
                return "[" + PlcPhyRates.Length.ToString() + "]";
            else
                return "(null)";
        }


        /// <summary>
        /// Returns whether anything changed and does not take a counter. HomePlugInfo turns a true
        /// result into a single change.
        /// </summary>
        public bool Merge(PlcPhyRateList source)
        {
            bool Changed = false;
            if (source == null)
            {
                // A null source clears the rates; LastRead is left as it was.
                if (PlcPhyRates != null)
                {
                    PlcPhyRates = null;
                    Changed = true;
                }
            }
            else // source != null
            {
                if ((source.PlcPhyRates == null) && (PlcPhyRates != null))
                {
                    // A source without rates clears ours.
                    PlcPhyRates = source.PlcPhyRates;
                    Changed = true;
                }
                else if ((source.PlcPhyRates != null) && (PlcPhyRates == null))
                {
                    // Our empty slot takes the source's array reference.
                    PlcPhyRates = source.PlcPhyRates;
                    Changed = true;
                }
                else if ((source.PlcPhyRates != null) && (PlcPhyRates != null))
                {
                    // Example: ours holds {M1, M2} and the source holds {m1, M3}. m1 matches M1
                    // case-insensitively and its tx and rx merge into the M1 object, M3 is
                    // appended, and M2 is dropped, giving {M1, M3}.
                    List<PlcPhyRate> NBPlcPhyRateMergedList = new List<PlcPhyRate>();

                    foreach (PlcPhyRate plcPhyRatea in PlcPhyRates)
                    {
                        foreach (PlcPhyRate plcPhyRateb in source.PlcPhyRates)
                        {
                            // Only the first DBEqual match in the source is used for each existing
                            // rate.
                            if (plcPhyRatea.DBEqual(plcPhyRateb))
                            {
                                // A non-zero count from the per-rate merge means tx or rx
                                // differed.
                                int i_Changes = plcPhyRatea.Merge(plcPhyRateb);
                                if (i_Changes != 0)
                                {
                                    Changed = true;
                                }

                                NBPlcPhyRateMergedList.Add(plcPhyRatea);
                                break;
                            }
                        } // foreach (PlcPhyRate plcPhyRateb in source.PlcPhyRates)
                    } // foreach (PlcPhyRate plcPhyRatea in PlcPhyRates)

                    // Source rates with no match among ours are appended, and each one marks the
                    // list as changed.
                    foreach (PlcPhyRate plcPhyRateb in source.PlcPhyRates)
                    {
                        bool Found = false;
                        foreach (PlcPhyRate plcPhyRatea in PlcPhyRates)
                        {
                            if (plcPhyRateb.DBEqual(plcPhyRatea))
                            {
                                Found = true;
                                break;
                            }
                        }
                        if (!Found)
                        {
                            NBPlcPhyRateMergedList.Add(plcPhyRateb);
                            Changed = true;
                        }
                    }

                    PlcPhyRates = NBPlcPhyRateMergedList.ToArray();

                    // LastRead is merged only on this path. When both arrays are null, nothing
                    // changes, including LastRead.
                    int iChanges = 0;
                    LastRead = CMIOB_BaseOb.MergeValue(LastRead, source.LastRead, ref iChanges);
                    if (iChanges > 0)
                        Changed = true;
                }
            }
            return Changed;
        } // public bool Merge(PlcPhyRateList source)
    }
    #endregion PlcPhyRateList

    #region PlcPhyRate
    [Serializable]
    [DataContract]
    public sealed class PlcPhyRate : IDBHelper<PlcPhyRate>
    {
        public PlcPhyRate()
        {
            return;
        }

        #region Properties
        [DataMember(Order = 1)]
        public string PlcMac { get; set; }
        [DataMember(Order = 2)]
        public int tx { get; set; }
        [DataMember(Order = 3)]
        public int rx { get; set; }
        #endregion Properties

        /// <summary>
        /// Matches by MAC, compared ordinally and ignoring case. Two null MACs count as equal, and
        /// exactly one null counts as unequal.
        /// </summary>
        public bool DBEqual(PlcPhyRate source)
        {
            if ((PlcMac == null) && (source.PlcMac == null))
                return true;
            if (PlcMac != null)
            {
                if (source.PlcMac == null)
                    return false;
            }
            if ((PlcMac == null) && (source.PlcMac != null))
                return false;
            return PlcMac.Equals(source.PlcMac, StringComparison.OrdinalIgnoreCase);
        } // public bool DBEqual(PlcPhyRate source)


        // .................................................................................
        public int Merge(PlcPhyRate source)
        {
            // Returns the count that MergeValue builds up for tx and rx; zero means neither value
            // changed.
            int ChangesBitMask = 0;

            tx = CMIOB_BaseOb.MergeValue(tx, source.tx, ref ChangesBitMask);
            rx = CMIOB_BaseOb.MergeValue(rx, source.rx, ref ChangesBitMask);

            return ChangesBitMask;
        } // public int Merge(PlcPhyRate source)

        public bool IsZero()
        {
            // True only when both tx and rx are zero.
            return ((tx == 0) && (rx == 0));
        }
        public override string ToString()
        {
            // For example, PlcMac M1 with tx 100 and rx 80 gives "MacAddress=M1 - tx:100 / rx:80".
            return string.Format("MacAddress={0} - tx:{1} / rx:{2}", PlcMac, tx.ToString(), rx.ToString());
        }
    }
    #endregion PlcPhyRate
    #endregion PL 1500 Statistik
    // .............................................................................................

    #region UPnP_Ref
    [Serializable]
    [DataContract]
    public sealed class UPnP_Ref
    {
        /// <summary>
        /// Sets only the UDN key that DBEqual matches on; every other member keeps its default.
        /// </summary>
        public UPnP_Ref(string UPnP_UDN)
        {
            UPnP_UDNRef = UPnP_UDN;
        }
        public UPnP_Ref()
        {
            return;
        }

        #region Properties
        [DataMember(Order = 1)]
        public string UPnP_UDNRef { get; set; }
        [DataMember(Order = 2)]
        public UPnPDetectType Device { get; set; }
        [DataMember(Order = 3)]
        public string FriendlyName { get; set; }
        [DataMember(Order = 4)]
        public Visibility VisibilityOnUPnP { get; set; }

        [DataMember(Order = 5)]
        public DateTime LastSeenDateTime { get; set; }
        [DataMember(Order = 6)]
        public string GatewayMacAddressLastSeen_Ref { get; set; }
        [DataMember(Order = 7)]
        public string MacAddressAdapterLastSeen_Ref { get; set; }
        [DataMember(Order = 8)]
        public string IPAdapterLastSeen_Ref { get; set; }
        [DataMember(Order = 9)]
        public string SubnetAdapterLastSeen_Ref { get; set; }

        /// <summary>
        /// DeviceEx is stored through this private number. DataContractSerializer serializes
        /// private members that carry DataMember, so the value persists.
        /// </summary>
        [DataMember(Order = 10)]
        private UInt32 UPnPDetectTypeExValue { get; set; }

        public UPnPDetectTypeEx DeviceEx
        {
            get
            {
                // A stored number that is not a defined member of UPnPDetectTypeEx reads back as
                // none.
                if (!Enum.IsDefined(typeof(UPnPDetectTypeEx), UPnPDetectTypeExValue))
                    return UPnPDetectTypeEx.none;
                return (UPnPDetectTypeEx)UPnPDetectTypeExValue;
            }
            set
            {
                // Stores the enum's numeric value.
                UPnPDetectTypeExValue = Convert.ToUInt32(value);
            }
        }
        #endregion properties

        public override string ToString()
        {
            // Shows DeviceEx, FriendlyName and the UDN. A null string shows as empty.
            return string.Format("DeviceEx={0}; FriendlyName={1}; UPnP_UDNRef={2}", DeviceEx.ToString(), FriendlyName, UPnP_UDNRef);
        }


        /// <summary>
        /// A null source never matches. UDNs are compared ordinally and ignoring case, two null
        /// UDNs count as equal, and exactly one null counts as unequal.
        /// </summary>
        public bool DBEqual(UPnP_Ref source)
        {
            if (source == null)
                return false;
            if ((UPnP_UDNRef == null) && (source.UPnP_UDNRef == null))
                return true;
            if (UPnP_UDNRef != null)
            {
                if (source.UPnP_UDNRef == null)
                    return false;
            }
            if ((UPnP_UDNRef == null) && (source.UPnP_UDNRef != null))
                return false;
            return UPnP_UDNRef.Equals(source.UPnP_UDNRef, StringComparison.OrdinalIgnoreCase);
        } // public bool DBEqual(UPnP_Ref source)

        /// <summary>
        /// Returns the change count, or 0 for a null source. UPnP_UDNRef itself is not merged,
        /// because it is the key DBEqual matches on.
        /// </summary>
        public int Merge(UPnP_Ref source)
        {
            int ChangesBitMask = 0;
            if (source == null)
            {
                return 0;
            }

            Device = CMIOB_BaseOb.MergeValue(Device, source.Device, ref ChangesBitMask);
            FriendlyName = CMIOB_BaseOb.MergeValue(FriendlyName, source.FriendlyName, ref ChangesBitMask);
            LastSeenDateTime = CMIOB_BaseOb.MergeValue(LastSeenDateTime, source.LastSeenDateTime, ref ChangesBitMask);
            VisibilityOnUPnP = CMIOB_BaseOb.MergeValue(VisibilityOnUPnP, source.VisibilityOnUPnP, ref ChangesBitMask);
            GatewayMacAddressLastSeen_Ref = CMIOB_BaseOb.MergeValue(GatewayMacAddressLastSeen_Ref, source.GatewayMacAddressLastSeen_Ref, ref ChangesBitMask);
            MacAddressAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(MacAddressAdapterLastSeen_Ref, source.MacAddressAdapterLastSeen_Ref, ref ChangesBitMask);
            IPAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(IPAdapterLastSeen_Ref, source.IPAdapterLastSeen_Ref, ref ChangesBitMask);
            SubnetAdapterLastSeen_Ref = CMIOB_BaseOb.MergeValue(SubnetAdapterLastSeen_Ref, source.SubnetAdapterLastSeen_Ref, ref ChangesBitMask);
            // The raw DeviceEx number is merged, so DeviceEx follows the source's value whenever
            // MergeValue takes it.
            UPnPDetectTypeExValue = CMIOB_BaseOb.MergeValue(UPnPDetectTypeExValue, source.UPnPDetectTypeExValue, ref ChangesBitMask);

            return ChangesBitMask;
        }
    }
    #endregion UPnP_Ref
}
