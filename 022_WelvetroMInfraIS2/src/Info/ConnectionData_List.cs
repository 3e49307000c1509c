/*
 * Holds a serializable array of connection strings and merges it with another such list, so the
 * stored array ends up with the source's entries. Merging acts only when this list already has an
 * array. The result keeps matching entries in stored order, appends entries found only in the
 * source, and reports whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class ConnectionData_List
    {
        [DataMemberAttribute(Order = 1)]
         public String[] ConDataList { get; set; }

         public ConnectionData_List() 
         {
             // Starts with no array, so merge_ConnectionData_List does nothing until ConDataList
             // is set.
             ConDataList = null;
         }

         public override string ToString()
         {
             if (ConDataList != null)
                 return " Cdt-> " + ConDataList.Length.ToString() + @"Shares";
             else
                 return @" Cdt->";
         }

         /// <summary>
         /// Returns true when the stored array differs from the source. A null stored array or a
         /// null source returns false and leaves everything as is. A source whose array is null
         /// clears the stored array and returns true.
         /// </summary>
         public bool merge_ConnectionData_List(ConnectionData_List source)
         {
             bool updated = false;

             if (ConDataList != null)
             {
                 if (source != null)
                 {
                     if (source.ConDataList == null)
                     {
                         ConDataList = source.ConDataList;
                         updated = true;
                     }
                     else if (ConDataList == null)
                     {
                         ConDataList = source.ConDataList;
                         updated=true;
                     }
                     else
                     {
                         // Example: with stored [a, b] and source [b, c], equalList becomes [b]
                         // and the absence of a sets updated. Then c is appended, giving [b, c].
                         List<String>
                         equalList = new List<String>();

                         // A stored entry with no equal entry in the source sets updated.
                         foreach (var p1 in ConDataList)
                         {
                             bool found = false;
                             foreach (var p2 in source.ConDataList)
                             {
                                 if (p1.Equals(p2))
                                 {
                                     equalList.Add(p1);
                                     found = true;
                                 }
                             }
                             if (!found)
                             {
                                 updated = true;
                             }
                         }
                         
                         {
                             // The second pass adds each source entry not already kept. Identical
                             // arrays pass both loops without setting updated.
                             foreach(var pes in source.ConDataList)
                             {
                                 bool fcon=false;
                                 foreach (var pe in equalList)
                                 {
                                     if (pes.Equals(pe))
                                     {
                                         fcon = true;
                                         break;
                                     }
                                 }
                                 if(!fcon)
                                 {
                                     equalList.Add(pes);
                                      updated = true;
                                 }

                             }
                              // A new array replaces the old one whenever both arrays are present,
                              // even when updated stays false.
                              this.ConDataList = equalList.ToArray();
                         }
                     }
                 }
             }
             return updated;
         }

         

        
    }
}
