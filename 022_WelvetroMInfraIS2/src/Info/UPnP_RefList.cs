namespace Welvetro.MInfraIS2.Info
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// List of UPnP-references
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class UPnP_RefList : IComparable
    {
        /// <summary>
        /// Created lazily by SyncRoot, because deserialization does not run the constructor and
        /// leaves this field null.
        /// </summary>
        private object _SyncRoot;

        /// <summary>
        /// A new list starts with upnpdevices null, not empty. Every reader must handle null, and
        /// Add creates the list on first use.
        /// </summary>
        public UPnP_RefList()
        {
            // if serialized by DataContract then sync will deserialed by another object
            lock (this.SyncRoot)
            {
                this.upnpdevices = null;
            }
        }

        /// <summary>
        /// UPnP-devices of
        /// KeyValuePair
        ///   Key - UDN+Type - Resource
        ///   Value - UPnP_Ref - Reference
        /// </summary>
        [DataMember(Order=1)]
        public List<KeyValuePair<string, UPnP_Ref>> upnpdevices { get; set; }

        /// <summary>
        /// Sync Object.
        /// </summary>
        public object SyncRoot
        {
            // The check and the assignment are not atomic, so two threads reaching a fresh
            // instance together can each get a different lock object.
            get
            {
                if (this._SyncRoot == null) this._SyncRoot = new Object();
                return this._SyncRoot;
            }
        }

        #region "To"

        /// <summary>
        /// Build from members a long string.
        /// </summary>
        /// <returns>Return the compact string.</returns>
        public override string ToString()
        {
            String rc;
            lock (SyncRoot)
            {
                if (this.upnpdevices != null)
                    rc = "upnpdevices: Count:" + this.upnpdevices.Count.ToString() + UPnP_RefsToStringShort(this); // ok
                else
                    rc = "upnpdevices: null";
            }
            return rc;
        }

        /// <summary>
        /// CompareTo for IComparable
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            UPnP_RefList rs = obj as UPnP_RefList; // convert parameter
            if (rs == null)
            {
                // A non-list or null argument sorts before this instance.
                return 1; // 22.1.2015: we are newer
            }
            // Ordering is by the text summary, so two lists with equal summaries compare as equal
            // even if their entries differ in fields ToString leaves out.
            return ToString().CompareTo(rs.ToString()); // let the framework do it...
        }

        /// <summary>
        /// Build a long string from UPnP_RefList.
        /// </summary>
        /// <param name="list">A UPnP_RefList.</param>
        /// <returns>Returen the long string.</returns>
        public static string UPnP_RefsToStringShort(UPnP_RefList list)
        {
            StringBuilder sb = new StringBuilder();
            string s = string.Empty;
            if (list != null)
            {
                lock (list.SyncRoot)
                {
                    if (list.upnpdevices != null)
                    {
                        foreach (KeyValuePair<string, UPnP_Ref> kvp in list.upnpdevices)
                        {
                            // A null value still adds a marker to the summary, so a list holding
                            // nulls does not print as empty.
                            if (kvp.Value == null)
                            {
                                sb.Append("Value == Null.");
                                continue;
                            }
                            sb.Append(" ");
                            sb.Append(kvp.Value.UPnP_UDNRef);
                            sb.Append(":");
                            sb.Append(kvp.Value.DeviceEx.ToString());
                            sb.Append(kvp.Value.FriendlyName);
                            // Any visibility value other than the four named ones prints as /LOST.
                            sb.Append(kvp.Value.VisibilityOnUPnP == Visibility.Detected ? "/DET|" :
                                      kvp.Value.VisibilityOnUPnP == Visibility.Error ? "/ERR|" :
                                      kvp.Value.VisibilityOnUPnP == Visibility.NotDetected ? "/NDET|" :
                                      kvp.Value.VisibilityOnUPnP == Visibility.NotInit ? "/NINI|" : "/LOST|"
                                     );
                            sb.Append(";");
                        }
                        // With a null list or null upnpdevices the result is an empty string, not
                        // null.
                        s = sb.ToString();
                    }
                }
            }
            return s;
        }
        #endregion

        #region "DB"
        /// <summary>
        /// Set the visibility to NotInit for all entries.
        /// </summary>
        public void DBInit()
        {
            lock (this.SyncRoot)
            {
                if (this.upnpdevices != null)
                {
                    foreach (KeyValuePair<string, UPnP_Ref> item in this.upnpdevices)
                    {
                        // Throws if any entry has a null value. Only the visibility is reset;
                        // entries are kept.
                        item.Value.VisibilityOnUPnP = Visibility.NotInit;
                    }
                }
            }
        }

        /// <summary>
        /// Merge two UPnP_RefList.
        /// </summary>
        /// <param name="target">The UPnP_RefList which will get new values.</param>
        /// <param name="source">The UPnP_RefList which values will be merged in target.</param>
        /// <param name="ChangesBitMask">On output accumulated changes.</param>
        /// <returns>The merged list if target was null or source or target.</returns>
        public static UPnP_RefList MergeUPnP_RefList(UPnP_RefList target, UPnP_RefList source, ref int ChangesBitMask)
        {
            // Returns a reference to source itself, not a copy, when target is null, so later
            // changes to one are seen through the other.
            if (target == null)
            {
                if (source != null)
                {
                    target = source;
                    // ChangesBitMask is raised by 1 for each changed list, so it counts changes
                    // rather than setting a bit. Callers that test bits may see carries.
                    ChangesBitMask += 1;
                }
            }
            else
            {
                if (source == null)
                {
                    // Source is null here, so the stored list is replaced by null and counted as a
                    // change.
                    target = source;
                    ChangesBitMask += 1;
                }
                else
                {
                    if (target.Merge_UPnP_RefList(source))
                        ChangesBitMask += 1;
                }
            }
            return target; // Merge done;
        }

        /// <summary>
        /// Merge two UPnP_RefList.
        /// </summary>
        /// <param name="source">The UPnP_RefList which members will be merged in this List.</param>
        /// <returns>True if target!=source.</returns>
        private bool Merge_UPnP_RefList(UPnP_RefList source)
        {
            bool changed = false;
            lock (this.SyncRoot)
            {
                // Both lists null means nothing changed and nothing is allocated.
                if (source.upnpdevices == null && upnpdevices == null)
                {
                    return changed;
                }
                else
                {
                    if (source.upnpdevices == null && upnpdevices != null) // adpRef new empty
                    {
                        // The stored list becomes null rather than empty when the fresh scan has
                        // no list.
                        this.upnpdevices = source.upnpdevices;
                        changed = true;
                    }
                    else
                    {
                        if (source.upnpdevices != null && this.upnpdevices == null) // adpRef new
                        {
                            // The stored list now shares the source's list object.
                            this.upnpdevices = source.upnpdevices;
                            changed = true;
                        }
                        else // both lists -> compare
                        {
                            int subChange;
                            // for every entry in this list - search this[i] in adpRef
                            // if found - merge
                            // if not - mark deleted
                            List<KeyValuePair<string, UPnP_Ref>> adpList = new List<KeyValuePair<string, UPnP_Ref>>();
                            subChange = 0;
                            // Each key is matched against every source key, so the cost is O(n·m).
                            // Only the first match is merged when keys repeat.
                            foreach (KeyValuePair<string, UPnP_Ref> thisListKVP in this.upnpdevices)
                            {
                                foreach (KeyValuePair<string, UPnP_Ref> sourceListKVP in source.upnpdevices)
                                {
                                    if (thisListKVP.Key == sourceListKVP.Key)
                                    {
                                        // Merge updates the stored entry in place. The stored
                                        // object is kept, so outside references to it stay valid.
                                        subChange = thisListKVP.Value.Merge(sourceListKVP.Value);
                                        if (subChange != 0)
                                            changed = true;
                                        // A dropped entry sets changed after this loop, so a scan
                                        // that only removes devices reports a change.
                                        adpList.Add(thisListKVP);
                                        break;
                                    } //otherwise device deleted since adpRef was rebuild
                                }
                            }
                            if (adpList.Count != this.upnpdevices.Count)
                                changed = true;
                            // for every entry in adpRef - search adpRef[i] in this
                            // if found - ok
                            // if not - add new
                            foreach (KeyValuePair<string, UPnP_Ref> sourceListKVP in source.upnpdevices)
                            {
                                bool found = false;
                                // The lookup runs against the old list, which still holds the
                                // dropped entries, not against adpList.
                                foreach (KeyValuePair<string, UPnP_Ref> thisListKVP in this.upnpdevices)
                                {

                                    if (sourceListKVP.Key == thisListKVP.Key)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    // New entries share the source's UPnP_Ref object.
                                    adpList.Add(new KeyValuePair<string, UPnP_Ref>(sourceListKVP.Key, sourceListKVP.Value));
                                    changed = true;
                                }
                            }
                            this.upnpdevices = adpList;
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Small helper wrapping List.Find with a try-catch.
        /// </summary>
        /// <param name="UDN">UPnP-UDN.</param>
        /// <param name="UPnP_Ref">UPnP_Ref found.</param>
        /// <returns>True if UDN found (key exist).</returns>
        private bool Find_UPnP_Ref(string UDN, out UPnP_Ref UPnP_Ref)
        {
            KeyValuePair<string, UPnP_Ref> kvp;
            try
            {
                // List.Find returns default(KeyValuePair) when nothing matches. A null key is
                // therefore read as not found, so an entry stored under a null key can never be
                // found.
                kvp = this.upnpdevices.Find(i => i.Key == UDN);
                if (kvp.Key != null)
                {
                    UPnP_Ref = kvp.Value;
                    return true;
                }
                UPnP_Ref = null;
                return false;
            }
            catch (ArgumentNullException)
            {
                UPnP_Ref = null;
                return false;
            }
        }

        /// <summary>
        /// Find a UPnP_Ref <returns>null if not found</returns>
        /// </summary>
        public UPnP_Ref Find(string UDN)
        {
            UPnP_Ref UPnP_Ref = null;
            lock (this.SyncRoot)
            {
                if (this.upnpdevices != null)
                {
                    if (!this.Find_UPnP_Ref(UDN, out UPnP_Ref)) // referenced
                        UPnP_Ref = null;
                }
            }
            return UPnP_Ref;
        }

        /// <summary>
        /// Add a UPnP_Ref if not exist otherwise change the entry data.
        /// </summary>
        /// <param name="entry">The UPnP_Ref entry to be added or to be merged.</param>
        public void Add(UPnP_Ref entry)
        {
            UPnP_Ref child;
            lock (this.SyncRoot)
            {
                if (this.upnpdevices == null)
                    this.upnpdevices = new List<KeyValuePair<string, UPnP_Ref>>();
                child = null;
                // Entries are keyed only by UPnP_UDNRef here. Two entries with the same UDN always
                // merge into one.
                if (this.Find_UPnP_Ref(entry.UPnP_UDNRef, out child))
                {
                    var ci = child.Merge(entry); // merge - bad - merge always done with find in list of UDN+UType
                }
                else
                {
                    // The key is copied from entry.UPnP_UDNRef when added. Changing that property
                    // later does not move the entry to a new key.
                    this.upnpdevices.Add(new KeyValuePair<string, UPnP_Ref>(entry.UPnP_UDNRef, entry));
                }
            }
        }

        #endregion
    }
}
