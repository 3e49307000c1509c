/*
 * Holds the array of mapped drives for one computer and merges it with a source list. Drives are
 * paired through Local_Mapped_Drive.DBEqual and merged field by field. Stored drives without a
 * partner are dropped, and source drives whose DeviceID is not stored are appended. The return
 * value tells CMIOB_ComputerExtended whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
   public sealed class Local_Mapped_Drive_List
    {
        [DataMemberAttribute(Order = 1)]
      
        public Local_Mapped_Drive[] LocalDrives { get; set; }

       
        public Local_Mapped_Drive_List()
        {
            // Null rather than empty, so a fresh list takes over the source array on its first
            // merge.
            LocalDrives = null;
        }

        public override string ToString()
        {
            if (LocalDrives != null)
                return " Lsc-> " + LocalDrives.Length.ToString() + @" Lokale Laufwerke";
            else
                return @" Lsc->";
        }

        /// <summary>
        /// When both arrays are present, they are merged entry by entry. A null source, or a source
        /// with a null array, clears a present stored array. A null stored array takes over a
        /// present source array by reference. Otherwise nothing changes and the result is false.
        /// </summary>
        public bool merge_Mapped_Drive_Lists(Local_Mapped_Drive_List source)
        {
            bool updated = false;
            bool upd2 = false;
            if (LocalDrives != null && source != null)
            {
                if (source.LocalDrives == null)
                {
                    LocalDrives = source.LocalDrives;
                    updated = true;
                }
                else
                {
                    // Collects the DeviceIDs of stored drives that have no DBEqual partner in the
                    // source; these are left out below.
                    List<String> bewMapped_Drive = new List<String>();
                    int t;
                    foreach (var p1 in LocalDrives)
                    {
                        bool fcmp = false;
                        foreach (var p2 in source.LocalDrives)
                        {

                            if (p1.DBEqual(p2))
                            {
                                t = p1.Merge(p2);
                                if (t != 0)
                                    upd2 = true;

                                fcmp = true;
                                break;
                            }
                        }
                        if (!fcmp)
                        {
                            bewMapped_Drive.Add(p1.DeviceID);
                        }

                    }
                    // From here updated is true if any paired drive changed. The later steps can
                    // only set it, never clear it.
                    updated = upd2;
                    //+neue enträge
                    {

                        // Example: with stored [C:, D:] and source [D:, E:], C: has no partner and
                        // D: is merged in place. The result is [D:, E:] and updated is true.
                        List<Local_Mapped_Drive> newl = new List<Local_Mapped_Drive>();
                        foreach (var t1 in this.LocalDrives)
                        {
                            bool bfound = false;
                            foreach (var t2 in bewMapped_Drive)
                            {
                                if (t1.DeviceID.Equals(t2))
                                {
                                    bfound = true;
                                    updated = true;
                                }
                            }

                            if (!bfound)
                                newl.Add(t1);
                        }

                        // Source drives whose DeviceID is not among the stored ones are appended
                        // as the same objects, not copies.
                        foreach (var pes in source.LocalDrives)
                        {
                            bool bFound = false;
                            foreach (var ltest in LocalDrives)
                            {
                                if (pes.DeviceID.Equals(ltest.DeviceID))
                                {
                                    bFound = true;
                                    break;
                                }
                            }

                            if (!bFound)
                            {
                                newl.Add(pes);
                                updated = true;
                            }
                        }



                        // The array is rebuilt even when updated stays false, and surviving drives
                        // keep their stored order.
                        this.LocalDrives = newl.ToArray();
                    }

                }
            }
            else
                if (source == null)
            {
                if (LocalDrives != null)
                {
                    this.LocalDrives = null;
                    updated = true;
                }
            }
            else
            {
                if (LocalDrives == null)
                {
                    if (source.LocalDrives != null)
                    {
                        LocalDrives = source.LocalDrives;
                        updated = true;
                    }
                }
            }
            return updated;
        }

       
    }
}
