/*
 * Holds the array of local shares for one computer and merges it with a source list, keyed by
 * share Name. Paired shares are merged in place through Local_Share.Merge, unpaired stored shares
 * are dropped, and unmatched source shares are appended. The result tells CMIOB_ComputerExtended
 * whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class Local_Share_List
    {
        [DataMemberAttribute(Order = 1)]
        public Local_Share[]  LocalShares { get; set; }
        


        public Local_Share_List() 
        {
            // A null array means no share data yet; the first merge takes over the source's array.
            LocalShares = null;
        }


        public override string ToString()
        {
            if (LocalShares != null)
                return " Lsc-> " + LocalShares.Length.ToString() +@" Shares";
            else
                return @" Lsc->";
        }

        /// <summary>
        /// Returns true if the stored array ends up different. When both arrays are present, they
        /// are merged entry by entry. A null source, or a source with a null array, makes this
        /// array null. A null stored array takes over a present source array. When both arrays are
        /// null, nothing changes.
        /// </summary>
        public bool merge_Share_Lists(Local_Share_List source)
        {
            bool updated = false;
            bool upd2 = false;

            if (LocalShares != null)
            {
                if (source != null)
                {
                    if (source.LocalShares == null)
                    {
                        LocalShares = source.LocalShares;
                        updated = true;
                    }
                    else
                    {
                        // Names of stored shares with no DBEqual partner in the source; they are
                        // left out of the rebuilt array.
                        List<string> bewShare = new List<string>();
                        int t;
                        foreach (var p1 in LocalShares)
                        {
                            bool fcmp = false;
                            foreach (var p2 in source.LocalShares)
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
                                bewShare.Add(p1.Name);
                            }

                        }
                        // Changes in paired shares are counted first, and the removals and
                        // additions below can only raise updated further.
                        updated = upd2;
                        //+neueenträge
                        {

                            // Example: with stored [Data, Temp], source [Data, Public] and Data
                            // unchanged, Temp is dropped and Public is appended. The result is
                            // [Data, Public] and true.
                            List<Local_Share> newl = new List<Local_Share>();
                            foreach (var t1 in this.LocalShares)
                            {
                                bool bfound = false;
                                foreach (var t2 in bewShare)
                                {
                                    if (t1.Name.Equals(t2))
                                    {
                                        bfound = true;
                                        updated = true;

                                    }
                                }

                                if (!bfound)
                                    newl.Add(t1);
                            }


                            // A source share counts as new when no stored share has the same Name.
                            // The object itself goes into the new array.
                            foreach(var  pes in source.LocalShares)
                            {
                                bool bFound = false;

                                foreach (var ltest in LocalShares)
                                {
                                    if (pes.Name.Equals(ltest.Name))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    
                                }
                              
                                if(!bFound)
                                {
                                    newl.Add(pes);
                                    updated = true;
                                }
                            }


                            // The array is rebuilt even when updated stays false, and surviving
                            // shares keep their stored order.
                            this.LocalShares = newl.ToArray();
                        }



                    }
                }
                else
                    if (LocalShares != null)
                {
                    this.LocalShares = null;
                    updated = true;
                }
            }
            else
                if (source != null)
            {
                if (LocalShares == null)
                {
                    if (source.LocalShares != null)
                    {
                        LocalShares = source.LocalShares;
                        updated = true;
                    }
                }
            }
            return updated;

        }
    }
}
