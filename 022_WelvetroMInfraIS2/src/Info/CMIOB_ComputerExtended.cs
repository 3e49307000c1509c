/*
 * Holds extended facts about one computer (user, machine name, workgroup or domain, firewall text,
 * a raw share string array, and lists of local shares and mapped drives) as a serializable data
 * contract record built on CMIOB_VisibilityBaseOb. Records are matched by their Guid property in
 * DBEqual. Merge then brings this record in line with a source record and counts how many parts
 * changed. Scalar fields go through MergeValue, and the share and drive lists go through the two
 * ct overloads, which call the lists' own merge methods. The two-argument Merge overload adds its
 * count last.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Welvetro;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class CMIOB_ComputerExtended : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_ComputerExtended>
    {
        #region Methods

        /// <summary>
        /// Both constructors create empty share and drive lists before Init(), so a new record never
        /// starts with null lists.
        /// </summary>
        public CMIOB_ComputerExtended(Guid Guid)
        {
            LocShareList = new Local_Share_List();
            LocDriveList = new Local_Mapped_Drive_List();
            Init();
            this.Guid = Guid;
        }

        /// <summary>
        /// Leaves Guid at its default Guid.Empty, so records built this way all compare equal in
        /// DBEqual until Guid is set.
        /// </summary>
        public CMIOB_ComputerExtended()
        {
            LocShareList = new Local_Share_List();
            LocDriveList = new Local_Mapped_Drive_List();
            Init();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The identity compared by DBEqual. It is separate from ID, which Init sets to a fresh
        /// random value on every construction.
        /// </summary>
        [DataMemberAttribute(Order = 1)]
        public Guid Guid { get; set; }

        [DataMemberAttribute(Order = 2)]
        public string[] Wind32_ShareList { get; set; }

        [DataMemberAttribute(Order = 3)]
        public string Firewall { get; set; }

        [DataMemberAttribute(Order = 4)]
        public string User { get; set; }

        [DataMemberAttribute(Order = 5)]
        public string MachineName { get; set; }

        [DataMemberAttribute(Order = 6)]
        public string WorkGroupOrDomain { get; set; }


        /// <summary>
        /// The Order values fix the data contract member order. Both lists start as empty objects
        /// but can become null through Merge when the source list is null.
        /// </summary>
        [DataMemberAttribute(Order = 7)]
        public Local_Share_List LocShareList { get; set; }

        [DataMemberAttribute(Order = 8)]
        public Local_Mapped_Drive_List LocDriveList { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the shared bookkeeping fields: a new random ID, the ComputerExtended type tag, an
        /// empty description, NotInit visibility and a cleared signal flag.
        /// </summary>
        private void Init()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.ComputerExtended;
            Description = "";
            Visibility = Visibility.NotInit;
            isSignaled = false;
        }

        #endregion Methods

        #region Methods

        /// <summary>
        /// Matches on Guid alone, because CompareTo returns 0 only for identical values. The source
        /// must not be null.
        /// </summary>
        public bool DBEqual(CMIOB_ComputerExtended source)
        {
            return 0 == Guid.CompareTo(source.Guid);
        }

        /// <summary>
        /// Returns the number of fields and lists that changed, so 0 means the record already
        /// matched the source. Example: if only User and the share list differ, the count is 2 plus
        /// whatever the two-argument Merge overload adds.
        /// </summary>
        public int Merge(CMIOB_ComputerExtended source)
        {
            int merge_count = 0;
            Wind32_ShareList = MergeValue(Wind32_ShareList, source.Wind32_ShareList, ref merge_count);
            Firewall = MergeValue(Firewall, source.Firewall, ref merge_count);
            User = MergeValue(User, source.User, ref merge_count);
            MachineName = MergeValue(MachineName, source.MachineName, ref merge_count);
            WorkGroupOrDomain = MergeValue(WorkGroupOrDomain, source.WorkGroupOrDomain, ref merge_count);


            LocShareList = ct(LocShareList, source.LocShareList, ref merge_count);
            LocDriveList = ct(LocDriveList, source.LocDriveList, ref merge_count);

            Merge(source,ref merge_count);
            return merge_count;
        }

        public override void DBInit()
        {
            base.DBInit();
        }

        #endregion Methods

     
        /// <summary>
        /// Resolves one share list against the source and raises merge_count by at most one. If
        /// both are null, nothing changes. If only this list is null, the source's list object is
        /// taken over by reference. If both are present, merge_Share_Lists edits this list in
        /// place, and the count rises only if it reports a change. If only the source is null, the
        /// result is null and counts as a change.
        /// </summary>
        Local_Share_List ct(Local_Share_List name1, Local_Share_List name2, ref int merge_count)
        {
            if (null == name1)
            {
                if (null != name2)
                {
                    name1 = name2;
                    merge_count++;
                }
            }
            else if (null != name2)
            { 
                if(name1.merge_Share_Lists(name2))
                    merge_count++;
            }
            else
            {
                name1 = null;
                merge_count++;
            }

            return name1;
        }

        

        /// <summary>
        /// Follows the same four cases as the share overload, but uses merge_Mapped_Drive_Lists
        /// when both lists are present.
        /// </summary>
        Local_Mapped_Drive_List ct(Local_Mapped_Drive_List name1, Local_Mapped_Drive_List name2, ref int merge_count)
        {
            if (null == name1)
            {
                if (null != name2)
                {
                    name1 = name2;
                    merge_count++;
                }
            }
            else if (null != name2)
            {
                if (name1.merge_Mapped_Drive_Lists(name2))
                    merge_count++;
            }
            else
            {
                name1 = null;
                merge_count++;
            }

            return name1;
        }

        [Conditional("SHOWMERGEREASON")]
        void debmergehelper()
        { }

        [Conditional("SHOWMERGEREASON")]
        void writemerge(int i, string source)
        {
           
        }

        [Conditional("SHOWMERGEREASON")]
        void debugCalledmerge()
        { }

        /// <summary>
        /// Short form showing only the user and machine name.
        /// </summary>
        public override string ToString()
        {
            return String.Format(" User: {0} Maschine: {1} ", User, MachineName);
        }

        public override string ToExtString()
        {
            // Firewall text is cut to its first 12 characters, and a null firewall prints None.
            // Example: a 20-character value shows only characters 0 to 11.
            return String.Format(" User: {0} Maschine: {1} Domain: {2} Firewall {3}", User, MachineName, WorkGroupOrDomain, Firewall == null ? "None" : Firewall.Length <= 12 ? Firewall.ToString():Firewall.Substring (0,12));
        }
    

        
    }
}
