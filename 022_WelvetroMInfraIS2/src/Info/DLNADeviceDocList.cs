/*
 * Holds a device's DLNA device documents as a serializable array and reconciles it against a newer
 * copy. Merge pairs entries by DBEqual, a case-insensitive match on DevClass, and calls
 * DLNADeviceDoc.Merge on each pair to update the kept instance in place; any nonzero result from
 * that call becomes a true result. The array is replaced rather than edited, so earlier references
 * to it still list the old membership, though matched entries inside it have been updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class DLNADeviceDocList
    {
        public DLNADeviceDocList()
        {
            // Null, not an empty array, means no documents; ToString and Merge both test for null
            // before using the array.
            DeviceDocs = null;
        }

        [DataMember(Order = 1)]
        public DLNADeviceDoc[] DeviceDocs { get; set; }

        public override string ToString()
        {
            if (DeviceDocs != null)
            {
                StringBuilder data = new StringBuilder();

                // Each entry's text starts with "] ", which closes the bracket opened by the text
                // before it, so two docs give output beginning "device doc count [2] doc[".
                data.Append("device doc count [" + DeviceDocs.Length.ToString());
                foreach (DLNADeviceDoc devdoc in DeviceDocs)
                {
                    if (devdoc != null)
                        data.Append("] doc[" + devdoc.ToString());
                    else
                        data.Append("] null device doc in device;");
                }

                return data.ToString();
            }

            return "null";
        }

        /// <summary>
        /// A null source clears the list. Matched documents are merged into the existing instances,
        /// existing documents without a match are dropped and set ret_val, and new ones are
        /// appended.
        /// </summary>
        public bool Merge(DLNADeviceDocList source)
        {
            bool ret_val = false;

            if (source != null)
            {
                if (source.DeviceDocs == null && DeviceDocs == null)
                {
                    //...nothing to do
                }
                else if (source.DeviceDocs == null && DeviceDocs != null)
                {
                    // source.DeviceDocs is null in this branch, so the assignment clears the
                    // existing documents and reports a change.
                    DeviceDocs = source.DeviceDocs;
                    ret_val = true;
                }
                else if (source.DeviceDocs != null && DeviceDocs == null)
                {
                    // Adopts the source's array itself, so both lists share one array object
                    // afterwards.
                    DeviceDocs = source.DeviceDocs;
                    ret_val = true;
                }
                else
                {
                    List<DLNADeviceDoc> list = new List<DLNADeviceDoc>();

                    int rc;

                    // Keeps each existing doc that has a match, merged with the first matching
                    // source doc, and leaves out any without one. Example: existing [A, B] and
                    // source [a, C] keep A (merged with a, since case is ignored) and drop B.
                    foreach (DLNADeviceDoc existingDoc in DeviceDocs)
                    {
                        foreach (DLNADeviceDoc sourceDoc in source.DeviceDocs)
                        {
                            if (existingDoc.DBEqual(sourceDoc))
                            {
                                rc = existingDoc.Merge(sourceDoc);

                                if (rc != 0)
                                    ret_val = true;

                                list.Add(existingDoc);
                                break;
                            }
                        }
                    }

                    // list holds at most one entry per existing doc, so a shorter list means some
                    // were dropped; that counts as a change even when no kept doc changed.
                    if (list.Count != DeviceDocs.Length)
                        ret_val = true;

                    // Appends source docs that matched no original entry; continuing the example,
                    // C is added, giving [A, C] and a true result.
                    foreach (DLNADeviceDoc sourceDoc in source.DeviceDocs)
                    {
                        bool found = false;

                        foreach (DLNADeviceDoc existingDoc in DeviceDocs)
                        {
                            if (sourceDoc.DBEqual(existingDoc))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            list.Add(sourceDoc);
                            ret_val = true;
                        }
                    }

                    DeviceDocs = list.ToArray();
                }
            }
            else if (DeviceDocs != null)
            {
                DeviceDocs = null;
                ret_val = true;
            }

            return ret_val;
        }
    }

    [Serializable]
    [DataContract]
    public sealed class DLNADeviceDoc : IDBHelper<DLNADeviceDoc>
    {
        public DLNADeviceDoc()
        {
        }

        [DataMember(Order = 1)]
        public String DevClass { get; set; }

        [DataMember(Order = 2)]
        public String DevCapability { get; set; }

        [DataMember(Order = 3)]
        public int MajorVersion { get; set; }

        [DataMember(Order = 4)]
        public int MinorVersion { get; set; }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            data.Append(this.DevClass +
                (this.DevCapability != null ? this.DevCapability : "null") + "] version [" +
                this.MajorVersion.ToString() + "." + this.MinorVersion.ToString());
            return data.ToString();
        }

        /// <summary>
        /// Two null DevClass values match, a null and a non-null never do, and otherwise the
        /// ordinal comparison ignores case; source is dereferenced and must not be null.
        /// </summary>
        public bool DBEqual(DLNADeviceDoc source)
        {
            if (DevClass == null && source.DevClass == null)
                return true;

            if (DevClass != null && source.DevClass == null)
                return false;

            if (DevClass == null && source.DevClass != null)
                return false;

            return DevClass.Equals(source.DevClass, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// DevClass is not merged because it is the key DBEqual matched on, so the existing casing
        /// stays; ret_val is threaded by reference through each helper, and the list's Merge only
        /// checks whether it ends nonzero.
        /// </summary>
        public int Merge(DLNADeviceDoc source)
        {
            int ret_val = 0;

            DevCapability = CMIOB_BaseOb.MergeValue(DevCapability, source.DevCapability, ref ret_val);
            MajorVersion = CMIOB_BaseOb.MergeAnyValue<int>(MajorVersion, source.MajorVersion, ref ret_val);
            MinorVersion = CMIOB_BaseOb.MergeAnyValue<int>(MinorVersion, source.MinorVersion, ref ret_val);

            return ret_val;
        }
    }
}
