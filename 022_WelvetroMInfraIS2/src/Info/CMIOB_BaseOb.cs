/*
 * Holds the state shared by the monitored objects (identity, type, description, timestamps, user
 * info, version, signal count and flags) as a data contract. It also copies incoming values onto
 * an existing instance and counts how many differ. Merge and MergeWithoutLastModifiedTrigger are
 * the instance entry points. Both call static MergeValue-style helpers, which return either the
 * current value or the incoming one and add one to a shared ref counter for each replacement. The
 * counter is passed by reference and never reset here. Two property setters have side effects, so
 * merging through them changes DeletionPending and the signal timestamps.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Both attributes are applied, so the type can be serialized by formatters or by
    /// DataContractSerializer. Under the data contract only [DataMember] members are serialized, in
    /// ascending Order.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CMIOB_BaseOb
    {
        [DataMember(Order = 1)]
        public Guid ID { get; set; }

        [DataMember(Order = 2)]
        public CMIOBObjectType Typ { get; set; }

        [DataMember(Order = 3)]
        public String Description { get; set; }


        /// <summary>
        /// The attribute is on the backing field, not the property, so DataContractSerializer
        /// restores the value directly. Deserializing an object therefore never runs the setter
        /// below and never clears DeletionPending.
        /// </summary>
        [DataMember(Order = 4)]
        private DateTime _LastModifiedDateTime = DateTime.MinValue;

        public DateTime LastModifiedDateTime
        {
            get
            {
                return _LastModifiedDateTime;
            }
            // Any assignment, even of the value already stored, clears DeletionPending. Both merge
            // methods assign this property unconditionally, so a merge always clears it.
            set
            {
                if (DeletionPending == true)
                    DeletionPending = false;

                _LastModifiedDateTime = value;
            }
        }

        [DataMember(Order = 5)]
        public DateTime FirstSeenDateTime { get; set; }

        [DataMember(Order = 6)]
        public UserInfo UserInfo { get; set; }

        [DataMember(Order = 7)]
        public long DBVersion { get; set; }

        [DataMember(Order = 8)]
        public long ContOfSignals { get; set; }

        [DataMember(Order = 9)]
        public DateTime timeStamp_bis;

        /// <summary>
        /// Both merge methods set this to true when the change counter ends up nonzero; nothing
        /// here sets it back to false.
        /// </summary>
        [DataMember(Order = 10)]
        public bool isDirty;

        [DataMember(Order = 11)]
        public bool isDatabaseEntry;

        /// <summary>
        /// This is serialized as a field, so deserialization restores the flag without stamping
        /// LastSignaledDateTime or LastNotSignaledDateTime.
        /// </summary>
        [DataMember(Order = 12)]
        private bool _isSignaled;
        public bool isSignaled
        {
            get
            {
                return _isSignaled;
            }
            // Only a real transition stamps a time. Going from true to false records DateTime.Now
            // in LastNotSignaledDateTime, and going from false to true records it in
            // LastSignaledDateTime. Assigning the current value does nothing. The times are local,
            // not UTC.
            set
            {
                if (_isSignaled != value)
                {
                    if (_isSignaled == true)
                    {
                        LastNotSignaledDateTime = DateTime.Now;
                        _isSignaled = value;
                    }
                    else
                    {
                        LastSignaledDateTime = DateTime.Now;
                        _isSignaled = value;
                    }
                }
            }
        }

        [DataMember(Order = 13)]
        public bool DeletionPending { get; set; }

        [DataMember(Order = 14)]
        public DateTime LastSignaledDateTime { get; set; }

        [DataMember(Order = 15)]
        public DateTime LastNotSignaledDateTime { get; set; }

        [DataMember(Order = 16)]
        public DateTime CurrentFirstSeenDateTime { get; set; }

        /// <summary>
        /// Gives the Typ name, followed by the comma delimiter from MStringDelimiters and the
        /// Description when the Description is neither null nor empty; otherwise it gives only the
        /// Typ name.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Description))
                return Typ.ToString() + MInfraCS.MCsUtils.MStringDelimiters.MStringDelimCommaChar + Description.ToString();

            return Typ.ToString() + "";
        }

        public virtual String ToExtString()
        {
            return this.ToString();
        }

        /// <summary>
        /// Pulls values from source into this object field by field; ID, Typ, Description,
        /// DeletionPending, isDatabaseEntry and both signal timestamps are not copied. The counter
        /// is compared with zero only at the end, so a count the caller made nonzero beforehand
        /// also marks the object dirty and copies timeStamp_bis.
        /// </summary>
        protected void Merge(CMIOB_BaseOb source, ref int ChangesBitMask)
        {
            LastModifiedDateTime = MergeValue(this.LastModifiedDateTime, source.LastModifiedDateTime, ref ChangesBitMask);
            FirstSeenDateTime = MergeValue(this.FirstSeenDateTime, source.FirstSeenDateTime, ref ChangesBitMask);

            // If UserInfo is null here, it takes source's value when that differs. If source's
            // UserInfo is null, it replaces the one here. When both exist, UserInfo.Merge combines
            // them and counts into the same counter.
            if (this.UserInfo == null) {
                if (this.UserInfo != source.UserInfo) {
                    this.UserInfo = source.UserInfo;
                    ChangesBitMask++;
                }
            }
            else if (source.UserInfo == null) {
                this.UserInfo = source.UserInfo;
                ChangesBitMask++;
            }
            else {
                this.UserInfo.Merge(source.UserInfo, ref ChangesBitMask);
            }


            DBVersion = MergeValue(DBVersion, source.DBVersion, ref ChangesBitMask);
            ContOfSignals = MergeValue(this.ContOfSignals, source.ContOfSignals, ref ChangesBitMask);
            // This goes through the isSignaled setter, so a changed flag also stamps
            // LastSignaledDateTime or LastNotSignaledDateTime with the current time.
            isSignaled = MergeValue(isSignaled, source.isSignaled, ref ChangesBitMask);
            this.CurrentFirstSeenDateTime = MergeValue(this.CurrentFirstSeenDateTime, source.CurrentFirstSeenDateTime, ref ChangesBitMask);
            if (ChangesBitMask != 0)
            {
                this.isDirty = true;
                this.timeStamp_bis = source.timeStamp_bis;
            }
        }

        /// <summary>
        /// Works like Merge, except that a LastModifiedDateTime change is counted into a local
        /// counter that is then dropped. A new modification time alone therefore neither raises the
        /// caller's count nor marks the object dirty. The value is still taken, and the setter
        /// still clears DeletionPending.
        /// </summary>
        protected void MergeWithoutLastModifiedTrigger(CMIOB_BaseOb source, ref int ChangesBitMask)
        {
            int ChangesBitMaskNoMerge = 0;
            this.LastModifiedDateTime = MergeValue(this.LastModifiedDateTime, source.LastModifiedDateTime, ref ChangesBitMaskNoMerge);
            FirstSeenDateTime = MergeValue(this.FirstSeenDateTime, source.FirstSeenDateTime, ref ChangesBitMask);

            if (this.UserInfo == null)
            {
                if (this.UserInfo != source.UserInfo)
                {
                    this.UserInfo = source.UserInfo;
                    ChangesBitMask++;
                }
            }
            else if (source.UserInfo == null)
            {
                this.UserInfo = source.UserInfo;
                ChangesBitMask++;
            }
            else
            {
                // Unlike Merge, two existing UserInfo objects are not combined: MergeReference
                // swaps in source's instance whenever it is a different reference, even if its
                // contents are equal.
                this.UserInfo = MergeReference(this.UserInfo, source.UserInfo, ref ChangesBitMask);
            }

            DBVersion = MergeValue(DBVersion, source.DBVersion, ref ChangesBitMask);
            ContOfSignals = MergeValue(this.ContOfSignals, source.ContOfSignals, ref ChangesBitMask);
            isSignaled = MergeValue(isSignaled, source.isSignaled, ref ChangesBitMask);
            this.CurrentFirstSeenDateTime = MergeValue(this.CurrentFirstSeenDateTime, source.CurrentFirstSeenDateTime, ref ChangesBitMask);
            if (ChangesBitMask != 0)
            {
                this.isDirty = true;
                this.timeStamp_bis = source.timeStamp_bis;
            }
        }

        /// <summary>
        /// Returns the first argument unless the second differs from it; in that case it returns
        /// the second and adds one to Changes. The comparison is ordinal and case-sensitive. Null
        /// against text, in either direction, counts as a change, so the result can be null.
        /// </summary>
        internal static string MergeValue(String source, String target, ref int Changes)
        {
            if (source == null)
            {
                if (target != null)
                {
                    source = target;
                    Changes++;
                }
            }
            else
            {
                if ((target == null) || target.Equals(source) == false)
                {
                    source = target;
                    Changes++;
                }
            }
            return source;
        }

        /// <summary>
        /// Compares the ToString() texts, not the values, so values that print the same count as
        /// equal. A DateTime's default text drops fractions of a second, so 10:00:00.100 against
        /// 10:00:00.900 is no change and the first value is kept.
        /// </summary>
        internal static T MergeValue<T>(T source, T target, ref int Changes) where T : struct
        {
            if (target.ToString().Equals(source.ToString()) == false)
            {
                source = target;
                Changes++;
            }
            return source;
        }


        /// <summary>
        /// Same as above, but the given StringComparison is applied to the two texts; for example,
        /// OrdinalIgnoreCase treats texts that differ only in letter case as equal.
        /// </summary>
        internal static T MergeValue<T>(T source, T target, ref int Changes, StringComparison ordinalCase) where T : struct
        {
            if (target.ToString().Equals(source.ToString(), ordinalCase) == false)
            {
                source = target;
                Changes++;
            }
            return source;
        }

        /// <summary>
        /// Rules of MergeValue for any type: null versus a value is a change, otherwise the values
        /// are compared as text.
        /// </summary>
        internal static T MergeAnyValue<T>(T source, T target, ref int Changes)
        {
            // For a reference type that does not override ToString, the text is the type name, so
            // any two non-null instances of it count as equal here.
            if (source == null ? target != null : (target == null || target.ToString().Equals(source.ToString()) == false))
            {
                source = target;
                Changes++;
            }
            return source;
        }
        /// <summary>
        /// These four forward to the string and struct MergeValue overloads and follow the same
        /// rules.
        /// </summary>
        internal static string Merge(String source, String target, ref int Changes) { return MergeValue(source, target, ref Changes); }
        internal static T Merge<T>(T source, T target, ref int Changes) where T : struct { return MergeValue(source, target, ref Changes); }
        internal static string MergeOther(String source, String target, ref int Changes) { return MergeValue(source, target, ref Changes); }
        internal static T MergeOther<T>(T source, T target, ref int Changes) where T : struct { return MergeValue(source, target, ref Changes); }

        /// <summary>
        /// Takes target when it differs from source by Equals (null counts as a value), and counts
        /// one change.
        /// </summary>
        internal static T MergeOtherObject<T>(T source, T target, ref int Changes) where T : class
        {
            if (!Object.Equals(source, target))
            {
                source = target;
                Changes++;
            }
            return source;
        }

        /// <summary>
        /// Same as MergeOtherObject for any type; value types compare by value (DateTime by ticks).
        /// </summary>
        internal static T MergePropValue<T>(T source, T target, ref int Changes)
        {
            // Unlike MergeValue<T>, DateTime values a fraction of a second apart count as
            // different here, because the default comparer compares ticks instead of text.
            if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(source, target))
            {
                source = target;
                Changes++;
            }
            return source;
        }

        /// <summary>
        /// For a class-constrained T, != compares references, so a distinct instance with equal
        /// contents is still taken and counted.
        /// </summary>
        internal static T MergeReference<T>(T source, T target, ref int Changes) where T : class
        {
            if (target != source)
            {
                source = target;
                Changes++;
            }
            return source;
        }

        /// <summary>
        /// Null against non-null, or a different Length, takes target and counts once. Arrays of
        /// equal length are compared element by element with case-sensitive Equals.
        /// </summary>
        internal static String[] MergeValue(String[] source, String[] target, ref int Changes)
        {
            if (source == null)
            {
                if (target != null)
                {
                    source = target;
                    Changes++;
                }
            }
            else
            {
                if (target == null)
                {
                    source = target;
                    Changes++;
                }
                else
                {
                    if (target.Length != source.Length)
                    {
                        source = target;
                        Changes++;
                    }
                    else
                    {
                        System.Collections.IEnumerator i1 = source.GetEnumerator();
                        System.Collections.IEnumerator i2 = target.GetEnumerator();

                        if (i1 != null && i2 != null)
                        {
                            bool bequal = true;

                            while ((i2.MoveNext() && i1.MoveNext()))
                            {
                                String s1 = i1.Current as String;
                                String s2 = i2.Current as String;

                                // A pair in which either element is null is skipped, so {"a",
                                // null} against {"a", "b"} counts as equal and the first array is
                                // kept.
                                if ((s1 != null) && (s2 != null))
                                {
                                    if (s1.Equals(s2) == false)
                                    {
                                        bequal = false;
                                        break;
                                    }
                                }
                            }

                            // A differing array is taken as a whole and counts as one change,
                            // however many elements differ.
                            if (bequal == false)
                            {
                                source = target;
                                Changes++;
                            }
                        }
                    }
                }
            }
            return source;
        }

        /// <summary>
        /// Follows the same null and Length rules as the string array overload, but every element
        /// pair is compared by value with no null skipping; for example, {1,2} against {1,3} takes
        /// the second array.
        /// </summary>
        internal static int[] MergeValue(int[] source, int[] target, ref int Changes)
        {
            if (source == null)
            {
                if (target != null)
                {
                    source = target;
                    Changes++;
                }
            }
            else
            {
                if (target == null)
                {
                    source = target;
                    Changes++;
                }
                else
                {
                    if (target.Length != source.Length)
                    {
                        source = target;
                        Changes++;
                    }
                    else
                    {
                        System.Collections.IEnumerator i1 = source.GetEnumerator();
                        System.Collections.IEnumerator i2 = target.GetEnumerator();

                        if (i1 != null && i2 != null)
                        {
                            bool bequal = true;
                            while ((i2.MoveNext() && i1.MoveNext()))
                            {
                                int s1 = (int)i1.Current;
                                int s2 = (int)i2.Current;

                                if (s1.Equals(s2) == false)
                                {
                                    bequal = false;
                                    break;
                                }

                            }

                            if (bequal == false)
                            {
                                source = target;
                                Changes++;
                            }
                        }
                    }
                }
            }
            return source;
        }

        /// <summary>
        /// Uses the same null and Length rules, but compares elements with target.CompareTo(source)
        /// == 0, so elements that sort the same count as equal. Null pairs are skipped, as with
        /// strings.
        /// </summary>
        internal static T[] MergeValue<T>(T[] source, T[] target, ref int Changes) where T : class, IComparable
        {
            if (source == null)
            {
                if (target != null)
                {
                    source = target;
                    Changes++;
                }
            }
            else
            {
                if (target == null)
                {
                    source = target;
                    Changes++;
                }
                else
                {
                    if (target.Length != source.Length)
                    {
                        source = target;
                        Changes++;
                    }
                    else
                    {
                        System.Collections.IEnumerator i1 = source.GetEnumerator();
                        System.Collections.IEnumerator i2 = target.GetEnumerator();

                        if (i1 != null && i2 != null)
                        {
                            bool bequal = true;

                            while ((i2.MoveNext() && i1.MoveNext()))
                            {
                                T s1 = i1.Current as T;
                                T s2 = i2.Current as T;

                                if ((s1 != null) && (s2 != null))
                                {
                                    if (s2.CompareTo(s1) != 0)
                                    {
                                        bequal = false;
                                        break;
                                    }
                                }
                            }

                            if (bequal == false)
                            {
                                source = target;
                                Changes++;
                            }
                        }
                    }
                }
            }
            return source;
        }


        /// <summary>
        /// Calls to this method are removed at compile time unless ADMIN_DATES is defined where
        /// they are made. It writes Typ, ID and the message through OutputHelper.
        /// </summary>
        [Conditional("ADMIN_DATES")]
        private void TraceDates(String message)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine(Typ.ToString() + " " + ID + ":" + message);
        }

        /// <summary>
        /// Resets the signalling state of a database entry. It writes _isSignaled directly, so the
        /// setter stamps no timestamp, and it clears DeletionPending without touching
        /// LastModifiedDateTime. DBVersion, ID and the other data stay as they are.
        /// </summary>
        public virtual void DBInit()
        {
            this.DeletionPending = false;
            this.ContOfSignals = 0;
            this.isDatabaseEntry = true;
            this._isSignaled = false;
            this.LastSignaledDateTime = DateTime.MinValue;
            this.LastNotSignaledDateTime = DateTime.MinValue;
            this.CurrentFirstSeenDateTime = DateTime.MinValue;
        }
    }
}
