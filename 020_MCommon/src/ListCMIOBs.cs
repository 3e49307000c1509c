using System;
using System.Collections.Generic;
using System.Linq;
using Welvetro.MInfraIS2.Info;

namespace MCommon
{
    /// <summary>
    /// Process the List of the Common Infra Managed Business-Objects (CMIOBs).
    /// T is the matching Business-Object class name.
    /// </summary>
    internal class ListCMIOBs<T>: IDisposable where T: CMIOB_BaseOb, IDBHelper<T>
    {
        /// <summary>
        /// At least one restore of the Lsit was tried.
        /// </summary>
        public bool GotList;

        /// <summary>
        /// Every access to this list locks on the list object itself. After Dispose sets it to
        /// null, the locking members throw ArgumentNullException and ClearList silently does
        /// nothing.
        /// </summary>
        private List<T> privateList = new List<T>();

        /// <summary>
        /// Constructor of an empty ListCMIOBs.
        /// </summary>
        public ListCMIOBs()
        {
            GotList = false;
        }

        /// <summary>
        /// Constructor of an ListCMIOBs from an CMIOBs[] array.
        /// </summary>
        /// <param name="list"></param>
        public ListCMIOBs(T[] list)
        {
            if (list != null)
            {
                // GotList is set even for an empty array, so it records that a restore was tried,
                // not that any item arrived.
                GotList = true;
                lock (privateList)
                {
                    foreach (T i in list)
                    {
                        privateList.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the array constructor, this merges each item through Signal, so a duplicate in
        /// the input is merged into the first match instead of being added twice.
        /// </summary>
        public void FillFromList(T[] list)
        {
            if (list != null)
            {
                GotList = true;
                foreach (T i in list)
                {
                    Signal(i);
                }
            }
        }


        public void Dispose()
        {
            privateList = null;
        }


        /// <summary>
        /// The method Clear will only clear the list withaout destroy the behavior to replay list handling. 
        /// use this method for an input list of objects.
        /// </summary>
        public void ClearList()
        {
            if (privateList != null)
            {
                privateList.Clear();
            }
        }

        /// <summary>
        /// Signal one alert ob
        /// </summary>
        public void Signal(T source)
        {
            bool found = false;
            lock (privateList)
            {
                foreach (T item in privateList)
                {
                    // DBEqual decides identity. When several entries match, only the first is
                    // merged, because the loop breaks on it.
                    if (item.DBEqual(source))
                    {
                        found = true;
                        item.Merge(source);
                        break;
                    }
                }
                if (!found)
                {
                    // New Element
                    privateList.Add(source);
                }
            }
        }


        /// <summary>
        /// The method Clear will clear also the "GotList" flag !
        /// </summary>
        public void Clear()
        {
            // GotList is reset outside the lock, so a reader may briefly see GotList false while
            // entries are still present.
            GotList = false;
            lock (privateList)
            {
                privateList.Clear();
            }
        }


        /// <summary>
        /// Copy all list entries to an array of the same type.
        /// </summary>
        /// <returns>An array with the CMIOBs of the list or null</returns>
        public T[] ToArray()
        {
            T[] refTListList;
            lock (privateList)
            {
                // This returns a snapshot. Changes made to the list after this call do not show up
                // in the returned array, and the array is never null while the list exists.
                refTListList = privateList.ToArray();
            }
            return refTListList;
        }


        public int Count
        {
            get
            {
                int count;
                lock (privateList)
                {
                    count = privateList.Count;
                }
                return count;
            }
        }

    } // Class ListCMIOBs

} // Namespace
