/*
 * Keeps a serializable list of adapter references and the operations on it, each working under one
 * lock object. The list can be read, searched, reset, extended and merged with a newer copy. Add
 * inserts or replaces entries by adapter ID, and DBInit clears detection state and drops entries
 * with short IDs. Merge and MergeAdapter_RefList reconcile this list with a source list and report
 * whether anything changed. The query methods read visibility and the initial-detect flag to
 * answer whether an adapter, or any other adapter, currently sees the address.
 */
namespace Welvetro.MInfraIS2.Info
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.ServiceModel;
    using System.Runtime.Serialization;



    [Serializable]
    [DataContract]
    public sealed class Adapter_RefList : IComparable
    {
        /// <summary>
        /// Lock object for every method that reads or replaces adapters. It is not a DataMember, so
        /// a deserialized instance starts with it null.
        /// </summary>
        private Object _SyncRoot;
        public Object SyncRoot
        {
            // Created lazily on first use, so instances built by the serializer, which skips the
            // constructor, still get a lock object.
            get
            {
                if (_SyncRoot == null)
                {
                    _SyncRoot = new Object();
                }
                return _SyncRoot;
            }
        }



        public Adapter_RefList()
        {
            // A new list starts with no array, and every method checks for null before it reads
            // the array.
            adapters = null; 
        }



        // ### SET/GET functions
        [DataMember(Order = 1)]
        public Adapter_Ref[] adapters { get; set; }
        // ### SET/GET functions

        
        public override string ToString()
        {
            // Example: two entries give "Adapter=2" followed by the short form of both entries,
            // while a missing array gives "Adapter=not set".
            if (adapters != null)
            {
                int count = adapters.Length;

                return "Adapter=" + count.ToString() + Adapter_RefsToStringShort(adapters);
            }

            return "Adapter=not set";
        }



        /// <summary>
        /// Orders lists by their ToString text, so two lists compare equal when their counts and
        /// short entry texts match. Anything that is not an Adapter_RefList, including null, sorts
        /// before this one.
        /// </summary>
        int IComparable.CompareTo(object other)
        {
            Adapter_RefList o = other as Adapter_RefList;

            if (o == null)
            {
                return (1);
            }

            return this.ToString().CompareTo(o.ToString());
        }




        /// <summary>
        /// Works on the array it is given and takes no lock. A null array gives an empty string.
        /// </summary>
        public string Adapter_RefsToStringShort(Adapter_Ref[] list)
        {
            StringBuilder sb = new StringBuilder();
            string s = string.Empty;

            if (list != null)
            {
                for (int index = 0; index < list.Length; index++)
                {
                    // A null entry writes "ENTRY=null" with no separators around it.
                    if (list[index] == null)
                    {
                        sb.Append("ENTRY=null");
                    }
                    else
                    {
                        // Each entry becomes "|id|gateway" followed by the initial-detect word,
                        // the visibility word and ";", e.g. "|abc|00:11DetectedNotInit;".
                        sb.Append("|");
                        sb.Append(list[index].DeviceIDAdapterLastSeen_Ref.ToString());
                        sb.Append("|");

                        sb.Append(list[index].GatewayMacAddressLastSeen_Ref.ToString());

                        sb.Append(list[index].WasInitialDetectProcessed ?
                                                        "Detected" : "NotDetected");

                        // Maps each Visibility value to its name. Any other value prints as
                        // "unknown".
                        sb.Append(list[index].IPMacVisibilityOnAdapter == Visibility.Detected ? "Detected" :
                                         list[index].IPMacVisibilityOnAdapter == Visibility.Error ? "Error" :
                                         list[index].IPMacVisibilityOnAdapter == Visibility.NotDetected ? "NotDetected" :
                                         list[index].IPMacVisibilityOnAdapter == Visibility.NotInit ? "NotInit" : "unknown");


                        sb.Append(";");
                    }
                }

                s = sb.ToString();
            }

            return(s);
        }



        /// <summary>
        /// Lists only the IDs and initial-detect flags of this list's own entries, with no
        /// separators between entries, under the lock.
        /// </summary>
        public string Adapter_RefIDsToStringShort()
        {
            StringBuilder sb = new StringBuilder();
            string s = string.Empty;

            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    for (int index = 0; index < adapters.Length; index++)
                    {
                        if (adapters[index] == null)
                        {
                            sb.Append("ENTRY=null");
                        }
                        else
                        {
                            sb.Append(adapters[index].DeviceIDAdapterLastSeen_Ref.ToString());

                            sb.Append(adapters[index].WasInitialDetectProcessed ? "Detected" : "NotDetected");
                        }
                    }
                }

                s = sb.ToString();
            }

            return (s);
        }




        /// <summary>
        /// Resets every entry to not processed and NotInit, then removes entries whose adapter ID
        /// is shorter than 32 characters.
        /// </summary>
        public void DBInit()
        {
            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    bool wasCutNecessary = false;

                    for (int index = 0; index < adapters.Length; index++)
                    {
                        adapters[index].WasInitialDetectProcessed = false;
                        adapters[index].IPMacVisibilityOnAdapter = Visibility.NotInit;

                        // Checks only for the first short ID, so the flag is set once and the
                        // filter pass runs at most once.
                        if (!wasCutNecessary)
                        {
                            if (adapters[index].DeviceIDAdapterLastSeen_Ref.Length < 32)
                            {
                                wasCutNecessary = true;
                            }
                        }
                    }

                    // The array is rebuilt only when a short ID exists, so a list with no short
                    // IDs keeps the same array instance.
                    if (wasCutNecessary)
                    {
                        List<Adapter_Ref> adapteruoResultadapteruo = new List<Adapter_Ref>();

                        foreach (var entry in adapters)
                        {
                            // Example: IDs of length 36, 5 and 32 leave the 36- and 32-character
                            // entries, in their original order.
                            if (entry.DeviceIDAdapterLastSeen_Ref.Length < 32)
                            {
                                continue;
                            }

                            adapteruoResultadapteruo.Add(entry);
                        }

                        adapters = adapteruoResultadapteruo.ToArray();
                    }
                }
            }
        }




        // ####################################################################################################
        // DATABASE Section
        // ####################################################################################################


        public static Adapter_RefList MergeAdapter_RefList(Adapter_RefList target,
                                                          Adapter_RefList source,
                                                          ref int ChangesBitMask)
        {
            // Returns the list the caller should keep, which is not always target. ChangesBitMask
            // goes up by one for each of these outcomes: target was null and source was set,
            // target's own Merge reported a change, or source was null while target was set. In
            // the last case null is returned.
            if (target == null)
            {
                // target is empty!
                // so use ALL the data from source
                if (source != null)
                {
                    target = source;
                    ChangesBitMask++;
                }
            }
            else
            {
                // merge with target
                if (source != null)
                {
                    if (target.Merge(source))
                    {
                        ChangesBitMask++;
                    }
                }
                else
                {
                    // source is not set
                    // so take it as it is
                    target = source;
                    ChangesBitMask++;
                }
            }

            return (target);
        }


        /// <summary>
        /// Updates this list in place from source and returns true if the contents changed. A null
        /// source or a null source array clears the list, and a null array here takes the source
        /// array as it is.
        /// </summary>
        public bool Merge(Adapter_RefList source)
        {
            bool retCode = false;

            lock (SyncRoot)
            {
                if (source != null)
                {
                    if (source.adapters == null)
                    {
                        // newer is cleared
                        if (adapters != null)
                        {
                            adapters = source.adapters;
                            retCode = true;
                        }
                    }
                    else if ((source.adapters != null) && (adapters == null))
                    {
                        adapters = source.adapters;
                        retCode = true;
                    }
                    else if ((source.adapters != null) || (adapters != null))
                    {
                        // When both arrays exist, entries missing from source are dropped,
                        // matching entries are merged in place, and source entries that are not
                        // here are appended. Example: existing [A,B] and source [B,C] give [B
                        // merged, C] and true.
                        List<Info.Adapter_Ref> mergedAdapters =
                                                                    new List<Info.Adapter_Ref>();

                        int change = 0;

                        // check for changedentries
                        // check existing to newer
                        foreach (Info.Adapter_Ref existingEntry in adapters)
                        {
                            foreach (Info.Adapter_Ref newerEntry in source.adapters)
                            {
                                // Each existing entry keeps only its first DBEqual match in
                                // source, and its own object is kept after Adapter_Ref.Merge
                                // updates it from that match.
                                if (existingEntry.DBEqual(newerEntry))
                                {
                                    change = existingEntry.Merge(newerEntry);
                                    if (change != 0)
                                    {
                                        retCode = true;
                                    }

                                    mergedAdapters.Add(existingEntry);

                                    break;  // for
                                }
                            }
                        }

                        // A shorter merged list means at least one existing entry had no match in
                        // source and was dropped.
                        if (mergedAdapters.Count != adapters.Length)
                        {
                            retCode = true;
                        }

                        // check for new entries
                        // check newer to existing
                        foreach (Info.Adapter_Ref newerEntry in source.adapters)
                        {
                            bool wasFound = false;

                            // Compares against the old array, which is still in place here, so
                            // source entries that matched above are not added a second time.
                            foreach (Info.Adapter_Ref existingEntry in adapters)
                            {
                                if (newerEntry.DBEqual(existingEntry))
                                {
                                    wasFound = true;
                                    break;  // for
                                }
                            }

                            if (!wasFound)
                            {
                                // new
                                mergedAdapters.Add(newerEntry);
                                retCode = true;
                            }
                        }

                        // Finaly copy the data for OUTPUT
                        adapters = mergedAdapters.ToArray();
                    }
                }
                else
                {
                    // newer is null...
                    if (adapters != null)
                    {
                        adapters = null;
                        retCode = true;
                    }
                }
            }

            return (retCode);
        }



        /// <summary>
        /// Stores a new Adapter_Ref for adapterID at index 0 and removes every older entry with the
        /// same ID. All other entries keep their relative order behind it.
        /// </summary>
        public void Add(string adapterID,
                        DateTime dateTime,
                        Visibility visibility,
                        string gatewayMacAddress,
                        bool wasInitialDetectProcessed,
                        string macAddressAdapter,
                        string iPAdapter,
                        string subnetAdapter)
        {
            Adapter_Ref newItem = null;

            lock (SyncRoot)
            {
                // test if entry is already in array
                List<Adapter_Ref> l = new List<Adapter_Ref>();
                bool used = false;

                if (adapters != null)
                {
                    foreach (Adapter_Ref entry in adapters)
                    {
                        // Only the first match creates the new item. Later duplicates are neither
                        // copied nor re-added. Example: [A,B,A] with A added gives [new A, B].
                        if (entry.DeviceIDAdapterLastSeen_Ref == adapterID)
                        {
                            // replace/update with new values
                            if (!used)
                            {
                                used = true;

                                newItem = new Adapter_Ref(adapterID,
                                                          dateTime,
                                                          visibility,
                                                          gatewayMacAddress,
                                                          wasInitialDetectProcessed,
                                                          macAddressAdapter,
                                                          iPAdapter,
                                                          subnetAdapter
                                                          );

                                l.Insert(0, newItem);
                            }
                        }
                        else
                        {
                            l.Add(entry);
                        }
                    }
                }

                // this entry must be new!
                // so add it...
                if (newItem == null)
                {
                    // Reached when the array was null or held no entry with this ID, so the new
                    // entry becomes the first element.
                    newItem = new Adapter_Ref(adapterID,
                                              dateTime,
                                              visibility,
                                              gatewayMacAddress,
                                              wasInitialDetectProcessed,
                                              macAddressAdapter,
                                              iPAdapter,
                                              subnetAdapter
                                              );
                    l.Insert(0, newItem);
                }

                adapters = l.ToArray();
            }
        }


        /// <summary>
        /// Returns the first entry whose ID matches exactly (case-sensitive), or null if none
        /// matches or the array is null.
        /// </summary>
        public Adapter_Ref Find(string adapterID)
        {
            Adapter_Ref entry = null;

            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    foreach (Adapter_Ref item in adapters)
                    {
                        if (item.DeviceIDAdapterLastSeen_Ref == adapterID)
                        {
                            if (entry == null)
                            {
                                entry = item;
                            }
                        }
                    }
                }
            }

            return (entry);
        }


        public bool IsDetectedOnAdapter(string adapterID)
        {
            bool retCode = false;

            lock (SyncRoot)
            {
                // Calls Find while already holding the lock. C# lock is re-entrant on the same
                // thread, so this does not block.
                Adapter_Ref item = this.Find(adapterID);

                if (item != null)
                {
                    // Only Visibility.Detected counts. A missing entry gives false.
                    retCode = item.IPMacVisibilityOnAdapter == Visibility.Detected;
                }
            }

            return (retCode);
        }




        /// <summary>
        /// Sets the visibility of the first entry with this ID only. An unknown ID adds nothing and
        /// changes nothing.
        /// </summary>
        public void UpdateState(string adapterID,
                                Visibility visibility)
        {
            bool first = false;

            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    foreach (Adapter_Ref entry in adapters)
                    {
                        if (entry.DeviceIDAdapterLastSeen_Ref == adapterID)
                        {
                            // Item already here!
                            // Update state!
                            if (!first)
                            {
                                first = true;
                                entry.IPMacVisibilityOnAdapter = visibility;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns true only when some entry other than excludeadapterID has its initial detect
        /// processed and is Detected.
        /// </summary>
        public bool IsDetectedStillInList(string excludeadapterID)
        {
            bool anyFound = false;
            bool retCode = true;

            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    Adapter_Ref[] l = adapters;

                    foreach (Adapter_Ref entry in l)
                    {
                        // The scan stops at the first qualifying entry. Entries not yet processed
                        // never count as detected.
                        if (entry.DeviceIDAdapterLastSeen_Ref != excludeadapterID)
                        {
                            if (entry.WasInitialDetectProcessed)
                            {
                                if (entry.IPMacVisibilityOnAdapter == Visibility.Detected)
                                {
                                    anyFound = true;
                                    break;  // foreach
                                }
                            }
                            else
                            {
                                anyFound = false;
                            }
                        }
                    }
                }
            }

            if (!anyFound)
            {
                retCode = false;
            }

            return (retCode);
        }



        /// <summary>
        /// Returns the entries that pass the same test as IsDetectedStillInList, as a new array
        /// that is empty rather than null when none qualify.
        /// </summary>
        public Adapter_Ref[] GetDetectedOnAdapter(string excludeadapterID)
        {
            List<Adapter_Ref> e = new List<Adapter_Ref>();

            lock (SyncRoot)
            {
                if (adapters != null)
                {
                    foreach (Adapter_Ref entry in adapters)
                    {
                        if (entry.DeviceIDAdapterLastSeen_Ref != excludeadapterID)
                        {
                            if (!entry.WasInitialDetectProcessed)
                            {
                                continue;
                            }

                            if (entry.IPMacVisibilityOnAdapter == Visibility.Detected)
                            {
                                e.Add(entry);
                            }
                        }
                    }
                }
            }

            return (e.ToArray());
        }

    } // END: Adapter_RefList
}
