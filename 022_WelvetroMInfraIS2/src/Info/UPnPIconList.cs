/*
 * Holds a device's icon descriptions and reconciles them with a newer set, matching icons by URL
 * without regard to case. Merge first walks the existing icons, updating and keeping those with a
 * match, then walks the source to append the rest, and replaces the array at the end. Each
 * UPnPIcon.Merge result feeds the bool that UPnPEmbeddedDevice counts as a change.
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
    public sealed class UPnPIconList
    {
        public UPnPIconList()
        {
            Icons = null;
        }

        [DataMember(Order = 1)]
        public UPnPIcon[] Icons { get; set; }

        public override string ToString()
        {
            if (Icons != null)
                return "icon count [" + Icons.Length.ToString();
            return "null";
        }

        /// <summary>
        /// Uses the same merge rules as the service list: matched icons are updated in place,
        /// unmatched existing icons are dropped, and new source icons are appended; both are
        /// reported.
        /// </summary>
        public bool Merge(UPnPIconList source)
        {
            bool ret_val = false;

            if (source != null)
            {
                // source.Icons is null in this branch, so this clears the icons and reports a
                // change.
                if (source.Icons == null && Icons != null)
                {
                    Icons = source.Icons;
                    ret_val = true;
                }
                else if (source.Icons != null && Icons == null)
                {
                    // Adopts the source's array by reference.
                    Icons = source.Icons;
                    ret_val = true;
                }
                else if (source.Icons == null && Icons == null)
                {
                    //...nothing to do
                }
                else
                {
                    List<UPnPIcon> icons = new List<UPnPIcon>();

                    int rc = 0;

                    // Example: existing icons at /a.png and /b.png with source icons at /A.PNG and
                    // /c.png: /a.png is merged with /A.PNG and kept under its own URL, /b.png is
                    // dropped, /c.png is appended below, and Merge returns true.
                    foreach (UPnPIcon running_icon in Icons)
                    {
                        foreach (UPnPIcon new_icon in source.Icons)
                        {
                            if (running_icon.DBEqual(new_icon))
                            {
                                rc = running_icon.Merge(new_icon);

                                if (rc != 0)
                                    ret_val = true;

                                icons.Add(running_icon);

                                break;
                            }
                        }
                    }

                    // icons can hold at most one entry per existing icon, so fewer entries means
                    // some were dropped.
                    if (icons.Count < Icons.Length)
                        ret_val = true;

                    foreach (UPnPIcon new_icon in source.Icons)
                    {
                        bool found = false;

                        // Compares against the original array, not the partly built result, so
                        // each source icon is tested only against what was there before the merge.
                        foreach (UPnPIcon running_icon in Icons)
                        {
                            if (new_icon.DBEqual(running_icon))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            icons.Add(new_icon);
                            ret_val = true;
                        }
                    }

                    Icons = icons.ToArray();
                }
            }
            else if (Icons != null)
            {
                Icons = null;
                ret_val = true;
            }

            return ret_val;
        }
    }

    [Serializable]
    [DataContract]
    public sealed class UPnPIcon : IDBHelper<UPnPIcon>
    {
        public UPnPIcon()
        {
        }

        [DataMember(Order = 1)]
        public String URL { get; set; }

        [DataMember(Order = 2)]
        public String MimeType { get; set; }

        [DataMember(Order = 3)]
        public int Width { get; set; }

        [DataMember(Order = 4)]
        public int Height { get; set; }

        [DataMember(Order = 5)]
        public int Depth { get; set; }

        [DataMember(Order = 6)]
        public String LocalPath { get; set; }

        [DataMember(Order = 7)]
        public Welvetro.MSystemHlp.OS.SystemErrorCodes DownloadError { get; set; }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            // Null strings print as nothing, and DownloadError prints as Enum.ToString gives it.
            data.Append("URL [" + this.URL + "]; " +
                "[" + this.MimeType + "]; " +
                "[H=" + this.Height + ",W=" + Width + "]; " +
                "[Depth=" + this.Depth + "]; " +
                "[" + this.LocalPath + "]; " +
                "[" + this.DownloadError + "]");
            return data.ToString();
        }

        /// <summary>
        /// URL is the identity: two null URLs match, a null and a non-null never do, and otherwise
        /// the ordinal comparison ignores case; source must not be null.
        /// </summary>
        public bool DBEqual(UPnPIcon source)
        {
            if (URL == null && source.URL == null)
                return true;

            if (URL != null && source.URL == null)
                return false;

            if (URL == null && source.URL != null)
                return false;

            return URL.Equals(source.URL, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// URL is not merged because it is the key, and since the match ignored case, the existing
        /// spelling stays. Every other field, including the three int dimensions and DownloadError,
        /// goes through the CMIOB_BaseOb helpers, which add to ret_val by reference; a nonzero
        /// total makes UPnPIconList.Merge report a change.
        /// </summary>
        public int Merge(UPnPIcon source)
        {
            int ret_val = 0;

            MimeType = CMIOB_BaseOb.MergeValue(MimeType, source.MimeType, ref ret_val);
            Width = CMIOB_BaseOb.MergeAnyValue<int>(Width, source.Width, ref ret_val);
            Height = CMIOB_BaseOb.MergeAnyValue<int>(Height, source.Height, ref ret_val);
            Depth = CMIOB_BaseOb.MergeAnyValue<int>(Depth, source.Depth, ref ret_val);
            LocalPath = CMIOB_BaseOb.MergeValue(LocalPath, source.LocalPath, ref ret_val);
            DownloadError = CMIOB_BaseOb.MergeAnyValue<Welvetro.MSystemHlp.OS.SystemErrorCodes>(DownloadError, source.DownloadError, ref ret_val);

            return ret_val;
        }
    }
}
