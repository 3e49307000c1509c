/*
 * Describes one mapped drive as a serializable data contract record and lets two records be
 * matched and merged. DBEqual matches records by DeviceID. Merge copies every differing tracked
 * field from the source onto this instance, counts the copies, and raises Mapped_Drives_changed
 * when any occurred. Local_Mapped_Drive_List pairs records with DBEqual and calls Merge on each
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
    public sealed class Local_Mapped_Drive : IDBHelper<Local_Mapped_Drive>
    {
        #region Methods
        /// <summary>
        /// Fills the strings with empty values and the size texts with
        /// DirectoryInfo_Size_Ht.NoSizeString, so Merge can call Equals on them. Name is not set
        /// and stays null, and DriveType defaults to Network_Drive.
        /// </summary>
        public Local_Mapped_Drive()
        {
            DeviceID = string.Empty;
            Description = string.Empty;
            DriveType = LogicalDiskInfo_DiskType.Network_Drive;
            Providername = string.Empty;
            FileSystem = string.Empty;
            VolumeSerialNumber = string.Empty;
            Size = DirectoryInfo_Size_Ht.NoSizeString;
            FreeSpace = DirectoryInfo_Size_Ht.NoSizeString;
            FreeSpaceBytes = 0;
            SizeBytes = 0;
            Mapped_Drives_changed = false;
            VolumeName = string.Empty;

  
        }
        #endregion

        #region Properties
  [DataMemberAttribute(Order = 1)]
  public string DeviceID { get; set; } 


  [DataMemberAttribute(Order = 2)]
  public string Providername { get; set; }

  [DataMemberAttribute(Order = 3)]
  public LogicalDiskInfo_DiskType DriveType { get; set; }

  [DataMemberAttribute(Order = 4)]
  public string Description { get; set; }

  [DataMemberAttribute(Order = 5)]
  public string FileSystem { get; set; }

  [DataMemberAttribute(Order = 6)]
  public string VolumeSerialNumber { get; set; }



  [DataMemberAttribute(Order = 7)]
  public string Name { get; set; }

  [DataMemberAttribute(Order = 8)]
  public string Size { get; set; }

  [DataMemberAttribute(Order = 9)]
  public string FreeSpace { get; set; }

  /// <summary>
  /// Numeric counterparts of the Size and FreeSpace texts, 0 until set.
  /// </summary>
  [DataMemberAttribute(Order = 10)]
  public ulong FreeSpaceBytes { get; set; }

  [DataMemberAttribute(Order = 11)]
  public ulong SizeBytes { get; set; }

  /// <summary>
  /// Set by Merge when a field changed; nothing in this class clears it.
  /// </summary>
  [DataMemberAttribute(Order = 12)]
  public bool Mapped_Drives_changed { get; set; }

  [DataMemberAttribute(Order = 13)]
  public string VolumeName { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Puts one line break after the device ID, and the remaining fields follow on a single
        /// line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder name1 = new StringBuilder();
            StringBuilder b = name1.Append(" -->DeviceID : " + DeviceID );
            b = name1.Append(System.Environment.NewLine);
            b = name1.Append(" Description: " + Description);
            name1.Append(" Size: " + Size);
            b = name1.Append(" FreeSpace: " + FreeSpace);
            b=name1.Append(" DriveType: " + DriveType.ToString());
            b=name1.Append(" Providername: " + Providername);
            b = name1.Append(" VolumeName: " + VolumeName);
            name1.Append(" VolumeSerialNumber: " + VolumeSerialNumber);
          

            return name1.ToString();
        }
        #endregion

        /// <summary>
        /// Two null DeviceIDs count as equal and one null counts as different. Otherwise an
        /// ordinal, case-sensitive string comparison decides.
        /// </summary>
        public bool DBEqual(Local_Mapped_Drive source)
        {
            if (null == this.DeviceID)
            {
                if (null == source.DeviceID)
                    return true;
                else
                    return false;
            }
            else if (null == source.DeviceID)
            {
                return false;
            }
            else if (null == DeviceID)
                return false;
            else
            {
                return DeviceID.Equals(source.DeviceID);
            }
        }

        /// <summary>
        /// Copies each differing field from the argument and returns how many were copied.
        /// DeviceID, Description and VolumeName use the string != operator, which compares values
        /// and accepts null. Size, FreeSpace, Providername and VolumeSerialNumber call Equals on
        /// this instance's value, so these must not be null here. Example: a source that differs
        /// only in FreeSpace and FreeSpaceBytes returns 2.
        /// </summary>
        public int Merge(Local_Mapped_Drive locLMapped_Drive)
        {
            int count = 0;

            if (DeviceID != locLMapped_Drive.DeviceID)
            {
                DeviceID = locLMapped_Drive.DeviceID;
                count++;
            }
            if (Description != locLMapped_Drive.Description)
            {
                Description = locLMapped_Drive.Description;
                count++;
            }
            if (!Size.Equals(locLMapped_Drive.Size))
            {
                Size = locLMapped_Drive.Size;
                count++;
            }
            if (!DriveType.Equals(locLMapped_Drive.DriveType))
            {
                DriveType = locLMapped_Drive.DriveType;
                count++;
            }
            if (!FreeSpace.Equals(locLMapped_Drive.FreeSpace))
            {
                FreeSpace = locLMapped_Drive.FreeSpace;
                count++;
            }

            if (!Providername.Equals(locLMapped_Drive.Providername))
            {
                Providername = locLMapped_Drive.Providername;
                count++;
            }
            if (VolumeName != locLMapped_Drive.VolumeName)
            {
                VolumeName = locLMapped_Drive.VolumeName;
                count++;
            }
            if (!VolumeSerialNumber.Equals(locLMapped_Drive.VolumeSerialNumber))
            {
                VolumeSerialNumber = locLMapped_Drive.VolumeSerialNumber;
                count++;
            }
            if (!VolumeSerialNumber.Equals(locLMapped_Drive.VolumeSerialNumber))
            {
                VolumeSerialNumber = locLMapped_Drive.VolumeSerialNumber;
                count++;
            }
            if (SizeBytes != locLMapped_Drive.SizeBytes)
            {
                SizeBytes = locLMapped_Drive.SizeBytes;
                count++;
            }
            if (FreeSpaceBytes != locLMapped_Drive.FreeSpaceBytes)
            {
                FreeSpaceBytes = locLMapped_Drive.FreeSpaceBytes;
                count++;
            }


            // This only raises the flag, so a merge with no changes leaves an earlier true value
            // in place.
            if (count != 0)
                Mapped_Drives_changed = true;

            return count;
        }
    }
}
