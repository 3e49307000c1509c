/*
 * Describes one shared folder as a serializable data contract record: path, access, status, size
 * texts and counters, plus two connection lists. DBEqual matches shares by Name. Merge copies
 * every differing tracked field from a source share onto this one, counts the copies, and raises
 * Local_Share_changed. Local_Share_List pairs shares with DBEqual and then calls Merge on each
 * pair.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Runtime.Serialization;
using Welvetro;



namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class Local_Share : IDBHelper<Local_Share>
   {
       
       #region Methods
       /// <summary>
       /// Sets the string fields to empty and the size and user texts to DirectoryInfo_Size_Ht
       /// placeholders, so ToString and Merge can call methods on them. Both connection lists start
       /// as objects whose arrays are null.
       /// </summary>
       public  Local_Share()
       { 
           
           
            MaximumAllowed = string.Empty;
            Description = string.Empty;
            Name = string.Empty;
            Path = string.Empty;
            Status = string.Empty;
            FreeSpace = DirectoryInfo_Size_Ht.NoSizeString;
            Size = DirectoryInfo_Size_Ht.NoSizeString;
            CurrentConnectedUser = DirectoryInfo_Size_Ht.NoUserConnected;
            ConCompList = new ConnectionData_List();
            ConUserList = new ConnectionData_List();
       }
       #endregion

       #region Properties
       [DataMemberAttribute(Order = 1)]
       public string Name { get; set; }

       [DataMemberAttribute(Order = 2)]
       public string Path { get; set; }

       [DataMemberAttribute(Order = 3)]
       public AccessControlEntryPermissions Access { get; set; }

       [DataMemberAttribute(Order = 4)]
       public string MaximumAllowed { get; set; }

       [DataMemberAttribute(Order = 5)]
       public bool AllowMaximum { get; set; }

       [DataMemberAttribute(Order = 6)]
       public string Description { get; set; }

       [DataMemberAttribute(Order = 7)]
       public DateTime InstallDate { get; set; }

       [DataMemberAttribute(Order = 8)]
       public string Status { get; set; }

       [DataMemberAttribute(Order = 9)]
       public ShareType Type { get; set; }

       [DataMemberAttribute(Order = 10)]
       public bool Path_accessible { get; set; }

       [DataMemberAttribute(Order = 11)]
       public string FreeSpace { get; set; }

       [DataMemberAttribute(Order = 12)]
       public string Size { get; set; }


       [DataMemberAttribute(Order = 13)]
       public string CurrentConnectedUser { get; set; }

        /// <summary>
        /// Raised by Merge when a field changed; nothing in this class clears it.
        /// </summary>
        [DataMemberAttribute(Order = 14)]
        public bool Local_Share_changed { get; set; }

        /// <summary>
        /// Numeric forms of FreeSpace and Size, compared by Merge alongside the texts.
        /// </summary>
        [DataMemberAttribute(Order = 15)]
        public ulong iFreeSpace { get; set; }

        [DataMemberAttribute(Order = 16)]
        public ulong iSize { get; set; }

        [DataMemberAttribute(Order = 17)]
        public ConnectionData_List ConCompList { get; set; }

        [DataMemberAttribute(Order = 18)]
        public ConnectionData_List ConUserList { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Every field except MaximumAllowed is printed through ToString, so those fields must be
        /// non-null. MaximumAllowed is skipped when null. One line break follows the access value.
        /// </summary>
        public override string ToString()
        {
           
            StringBuilder name1 = new StringBuilder();
            StringBuilder b = name1.Append(" Access: " + (Access).ToString());
            b = name1.Append(System.Environment.NewLine);
            name1.Append(" Name: " + Name.ToString());
            b = name1.Append(" Path: " + Path.ToString());
            name1.Append(" Description: " + Description.ToString());
            b = name1.Append(" Installed: " + InstallDate.ToString());
            b = name1.Append(" Status: " + Status.ToString());
            b = name1.Append(" Type: " + Type.ToString());
            b = name1.Append(" Accessible: " + Path_accessible.ToString());
            name1.Append(" FreeSpace: " + FreeSpace.ToString());
            name1.Append(" Size: " + Size.ToString());
            b = name1.Append(" CurrentConnectedUser: " + CurrentConnectedUser.ToString());
            b = name1.Append(" Ist Verändert: " + Local_Share_changed.ToString());
            name1.Append(" AllowMax: " + AllowMaximum.ToString());
            if (MaximumAllowed != null)
                b = name1.Append(" MaximumAllowed: " + MaximumAllowed.ToString());
           
            return name1.ToString();
        }
        #endregion

        /// <summary>
        /// Uses the same null rules as the drive record: two null names match, one null name does
        /// not, and otherwise Name is compared by ordinal equality.
        /// </summary>
        public bool DBEqual(Local_Share source)
        {
            if (null == this.Name)
            {
                if (null == source.Name)
                    return true;
                else
                    return false;
            }
            else if (null == source.Name)
            {
                 return false;
            }
            else if (null == Name)
                return false;
            else
            {
                return Name.Equals(source.Name);
            }
        }

        /// <summary>
        /// Copies each differing field and returns the count. CurrentConnectedUser, Description,
        /// FreeSpace, Name, Path and Status are compared with Equals, so they must be non-null on
        /// this instance. MaximumAllowed and Size use the string operator, which accepts null.
        /// Example: a source that differs only in Status and Path_accessible returns 2.
        /// </summary>
        public int Merge(Local_Share locShare)
        {
            int count = 0;

            if (this.Access != locShare.Access)
            {
                Access = locShare.Access;
                count++;
            }

            if (AllowMaximum != locShare.AllowMaximum)
            {
                AllowMaximum = locShare.AllowMaximum;
                count++;
            }
            if (!CurrentConnectedUser.Equals(locShare.CurrentConnectedUser))
            {
                CurrentConnectedUser = locShare.CurrentConnectedUser;
                count++;
            }
            if (!Description.Equals(locShare.Description))
            {
                Description = locShare.Description;
                count++;
            }
            if (!FreeSpace.Equals(locShare.FreeSpace))
            {
                FreeSpace = locShare.FreeSpace;
                count++;
            }
            // DateTime equality compares the tick values only.
            if (!(InstallDate.Equals(locShare.InstallDate)))
            {
                InstallDate = locShare.InstallDate;
                count++;
            }
            if (MaximumAllowed != locShare.MaximumAllowed)
            {
                MaximumAllowed = locShare.MaximumAllowed;
                count++;
            }
            // When called from Local_Share_List, the names already match through DBEqual, so this
            // step adds nothing there.
            if (!Name.Equals(locShare.Name))
            {
                Name = locShare.Name;
                count++;
            }
            if (!Path.Equals(locShare.Path))
            {
                Path = locShare.Path;
                count++;
            }
            if (Path_accessible != locShare.Path_accessible)
            {
                Path_accessible = locShare.Path_accessible;
                count++;
            }
            if (Size != locShare.Size)
            {
                Size = locShare.Size;
                count++;
            }
            if (!Status.Equals(locShare.Status))
            {
                Status = locShare.Status;
                count++;
            }
            if(Type != locShare.Type)
            {
                Type = locShare.Type;
                count++;
            }
            if(iSize != locShare.iSize)
            {
                iSize = locShare.iSize;
                count++;
            }
            if (iFreeSpace != locShare.iFreeSpace)
            {
                iFreeSpace = locShare.iFreeSpace;
                count++;
            }

            // This only raises the flag; a merge with no changes leaves an earlier true value in
            // place.
            if (count != 0)
                Local_Share_changed = true;

            return count;
        }
    }
}
