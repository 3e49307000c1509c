/*
 * Describes one share with its name, comment, three byte counts, local path, seen flag and
 * detection timestamps. Merge copies a source share's values into this one, rebuilds Changes from
 * which detection timestamps differ, and reports through a bool return and the caller's counter.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Welvetro.MSystemHlp.Container;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class NBShare
    {
        public NBShare(string name)
        {
            this.Name = name;
        }

        public NBShare()
        {

        }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string Comment { get; set; }

        [DataMember(Order = 3)]
        public long FreeBytesAvailable { get; set; }

        [DataMember(Order = 4)]
        public long TotalNumBytes { get; set; }

        [DataMember(Order = 5)]
        public long TotalNumFreeBytes { get; set; }

        [DataMember(Order = 6)]
        public string ShareLocalPath { get; set; }

        [DataMember(Order = 7)]
        public bool IsSeen { get; set; }

        [DataMember(Order = 8)]
        public DateTime LastSeenDateTime { get; set; }

        [DataMember(Order = 9)]
        public DateTime LastChangeToDetected { get; set; }

        [DataMember(Order = 10)]
        public DateTime LastActiveChangeToNotDetected { get; set; }

        [DataMember(Order = 11)]
        public NBShareChangeFlags Changes { get; set; }

        /// <summary>
        /// Gives "Name (Comment)", just Name when the comment is empty, or "EmptyName" when no name
        /// is set; Name "docs" with Comment "team" gives "docs (team)".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                if (!string.IsNullOrEmpty(this.Comment))
                {
                    return Name + " (" + Comment + ")";
                }
                else
                {
                    return Name;
                }
            }
            else
            {
                return "EmptyName";
            }

        }

        /// <summary>
        /// Concatenates the parts with no separators except the slashes between the byte counts;
        /// Name "docs", no comment, counts 10, 100 and 20, no path and IsSeen true give
        /// "docs10/100/20True" followed by the last-seen time.
        /// </summary>
        public string ToFullString()
        {
            StringBuilder SB = new StringBuilder();

            if (!string.IsNullOrEmpty(this.Name))
            {
                SB.Append(this.Name);
            }

            if (!string.IsNullOrEmpty(this.Comment))
            {
                SB.Append(this.Comment);
            }

            SB.AppendFormat("{0}/{1}/{2}",
                FreeBytesAvailable.ToString(),
                TotalNumBytes.ToString(),
                TotalNumFreeBytes.ToString());

            if (!string.IsNullOrEmpty(this.ShareLocalPath))
            {
                SB.Append(ShareLocalPath);
            }

            SB.Append(IsSeen.ToString());
            SB.Append(LastSeenDateTime.ToString());

            return SB.ToString();
        }

        /// <summary>
        /// Comment, ShareLocalPath, LastSeenDateTime and both detection timestamps count into
        /// TmpChangesBitMask, which decides the return value and is then added to the caller's
        /// counter; the three byte counts and IsSeen count straight into the caller's counter and
        /// do not affect the return value. A null source throws.
        /// </summary>
        public bool Merge(NBShare source, ref Int32 ChangesBitMask)
        {
            bool RetValue = false;
            Int32 TmpChangesBitMask = 0;

            this.Comment = CMIOB_BaseOb.MergeValue(this.Comment, source.Comment, ref TmpChangesBitMask);
            this.FreeBytesAvailable = CMIOB_BaseOb.MergeValue(FreeBytesAvailable, source.FreeBytesAvailable, ref ChangesBitMask);
            this.TotalNumBytes = CMIOB_BaseOb.MergeValue(TotalNumBytes, source.TotalNumBytes, ref ChangesBitMask);
            this.TotalNumFreeBytes = CMIOB_BaseOb.MergeValue(TotalNumFreeBytes, source.TotalNumFreeBytes, ref ChangesBitMask);
            this.ShareLocalPath = CMIOB_BaseOb.MergeValue(this.ShareLocalPath, source.ShareLocalPath, ref TmpChangesBitMask);
            this.IsSeen = CMIOB_BaseOb.MergeValue(this.IsSeen, source.IsSeen, ref ChangesBitMask);
            this.LastSeenDateTime = CMIOB_BaseOb.MergeValue(this.LastSeenDateTime, source.LastSeenDateTime, ref TmpChangesBitMask);

            // Changes is rebuilt from scratch on every merge, so flags from an earlier merge never
            // carry over.
            this.Changes = NBShareChangeFlags.No_Change;
            // The comparison runs before the field is reassigned below; local 08:00 against source
            // 09:00 sets the LastChangeToDetected flag, equal values leave it clear.
            if (LastChangeToDetected != source.LastChangeToDetected)
            {
                this.Changes = Changes | NBShareChangeFlags.LastChangeToDetected;
            }
            this.LastChangeToDetected = CMIOB_BaseOb.MergeValue(this.LastChangeToDetected, source.LastChangeToDetected, ref TmpChangesBitMask);

            // Same pattern as above for LastActiveChangeToNotDetected: compare first, then
            // reassign.
            if (LastActiveChangeToNotDetected != source.LastActiveChangeToNotDetected)
            {
                this.Changes = Changes | NBShareChangeFlags.LastActiveChangeToNotDetected;
            }
            this.LastActiveChangeToNotDetected = CMIOB_BaseOb.MergeValue(this.LastActiveChangeToNotDetected, source.LastActiveChangeToNotDetected, ref TmpChangesBitMask);

            if (TmpChangesBitMask > 0)
            {
                ChangesBitMask += TmpChangesBitMask;
                RetValue = true;
            }

            return RetValue;
        }
    }
}
