/*
 * Holds one snapshot of a mobile data session: session state, update times, subscriptions, pass
 * name, stage and validity, initial and used volume, charge, usage percentage, remaining time,
 * link speeds and status flags. Every property is a DataMember with its own Order from 1 to 25,
 * which fixes its place in the serialized form. Merge folds a second snapshot into this one
 * property by property through the CMIOB_BaseOb merge helpers, threading one counter through them
 * and returning it. ToString builds a one-line summary from four of the properties.
 */
using System;
using System.Runtime.Serialization;
using Welvetro.MInfraIS2.DB;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class MobileVolumeData : IDBHelper<MobileVolumeData>
    {
        
        /// <summary>
        /// A new property should take Order 26 or above so that the order of the existing 25 stays
        /// unchanged.
        /// </summary>
        [DataMember(Order = 1)]
        public EnumWrapper<SessionState> SessionState { get; set; }

        [DataMember(Order = 2)]
        public DateTime NextUpdate { get; set; }

        [DataMember(Order = 3)]
        public DateTime LastUpdate { get; set; }

        [DataMember(Order = 4)]
        public String[] Subscriptions { get; set; }

        [DataMember(Order = 5)]
        public String Title { get; set; }

        [DataMember(Order = 6)]
        public Boolean IsRoaming { get; set; }

        [DataMember(Order = 7)]
        public Boolean NeedsReconnect { get; set; }

        [DataMember(Order = 8)]
        public Boolean HasOffers { get; set; }

        [DataMember(Order = 9)]
        public String PassName { get; set; }

        [DataMember(Order = 10)]
        public EnumWrapper<PassStage> PassStage { get; set; }

        [DataMember(Order = 11)]
        public EnumWrapper<ValidityPeriod> ValidityPeriod { get; set; }

        [DataMember(Order = 12)]
        public Int64 InitialVolume { get; set; }

        /// <summary>
        /// Each Str property sits beside a numeric one, and no code here derives one from the
        /// other, so whoever fills the object must set both.
        /// </summary>
        [DataMember(Order = 13)]
        public String InitialVolumeStr { get; set; }

        [DataMember(Order = 14)]
        public Int64 UsedVolume { get; set; }

        [DataMember(Order = 15)]
        public String UsedVolumeStr { get; set; }

        [DataMember(Order = 16)]
        public DateTime UsedAt { get; set; }

        [DataMember(Order = 17)]
        public String TotalChargeStr { get; set; }

        [DataMember(Order = 18)]
        public Int32 UsedPercentage { get; set; }

        [DataMember(Order = 19)]
        public String RemainingTimeStr { get; set; }

        [DataMember(Order = 20)]
        public int RemainingSeconds { get; set; }

        [DataMember(Order = 21)]
        public Int64 DownSpeed { get; set; }

        [DataMember(Order = 22)]
        public String DownSpeedStr { get; set; }

        [DataMember(Order = 23)]
        public Int64 UpSpeed { get; set; }

        [DataMember(Order = 24)]
        public String UpSpeedStr { get; set; }

        [DataMember(Order = 25)]
        public bool NoLongerSupported { get; set; }

        public override string ToString()
        {
            // A null Subscriptions array and a null or empty Title or PassName all print as
            // nothing. Example: Subscriptions {"a","b"}, Title "T", PassName null and
            // UsedPercentage 40 give "Subscriptions: a;b;Title T;PassName ;UsedPercentage 40".
            return "Subscriptions: " + ((Subscriptions == null) ? "" : String.Join(";", Subscriptions)) +
                ";Title " + ((!String.IsNullOrEmpty(Title)) ? Title : "") +
                ";PassName " + ((String.IsNullOrEmpty(PassName)) ? "" : PassName) +
                ";UsedPercentage " + UsedPercentage.ToString();
        }

        #region IDBHelper<MobileVolumeData> Members

        /// <summary>
        /// Reports false for any source, even one with identical values.
        /// </summary>
        public bool DBEqual(MobileVolumeData source)
        {
            return false;
        }

        /// <summary>
        /// source must not be null: one of its properties is read on every line, starting with
        /// SessionState, so a null argument throws NullReferenceException before any property
        /// changes.
        /// </summary>
        public int Merge(MobileVolumeData source)
        {
            // i starts at zero and is passed by reference to each of the 25 helper calls below;
            // whatever they add to it is what Merge returns.
            int i = 0;

            // Value types and enum wrappers go through the generic MergeAnyValue, while strings
            // and the Subscriptions array go through MergeValue; each call returns the value to
            // keep, which is written straight back to the property.
            SessionState = CMIOB_BaseOb.MergeAnyValue<EnumWrapper<SessionState>>(SessionState, source.SessionState, ref i);
            NextUpdate = CMIOB_BaseOb.MergeAnyValue<DateTime>(NextUpdate, source.NextUpdate, ref i);
            LastUpdate = CMIOB_BaseOb.MergeAnyValue<DateTime>(LastUpdate, source.LastUpdate, ref i);
            Subscriptions = CMIOB_BaseOb.MergeValue(Subscriptions, source.Subscriptions, ref i);
            Title = CMIOB_BaseOb.MergeValue(Title, source.Title, ref i);
            IsRoaming = CMIOB_BaseOb.MergeAnyValue<bool>(IsRoaming, source.IsRoaming, ref i);
            NeedsReconnect = CMIOB_BaseOb.MergeAnyValue<bool>(NeedsReconnect, source.NeedsReconnect, ref i);
            HasOffers = CMIOB_BaseOb.MergeAnyValue<bool>(HasOffers, source.HasOffers, ref i);
            PassName = CMIOB_BaseOb.MergeValue(PassName, source.PassName, ref i);
            PassStage = CMIOB_BaseOb.MergeAnyValue<EnumWrapper<PassStage>>(PassStage, source.PassStage, ref i);
            ValidityPeriod = CMIOB_BaseOb.MergeAnyValue<EnumWrapper<ValidityPeriod>>(ValidityPeriod, source.ValidityPeriod, ref i);
            InitialVolume = CMIOB_BaseOb.MergeAnyValue<Int64>(InitialVolume, source.InitialVolume, ref i);
            InitialVolumeStr = CMIOB_BaseOb.MergeValue(InitialVolumeStr, source.InitialVolumeStr, ref i);
            UsedVolume = CMIOB_BaseOb.MergeAnyValue<Int64>(UsedVolume, source.UsedVolume, ref i);
            UsedVolumeStr = CMIOB_BaseOb.MergeValue(UsedVolumeStr, source.UsedVolumeStr, ref i);
            UsedAt = CMIOB_BaseOb.MergeAnyValue<DateTime>(UsedAt, source.UsedAt, ref i);
            TotalChargeStr = CMIOB_BaseOb.MergeValue(TotalChargeStr, source.TotalChargeStr, ref i);
            UsedPercentage = CMIOB_BaseOb.MergeAnyValue<Int32>(UsedPercentage, source.UsedPercentage, ref i);
            RemainingTimeStr = CMIOB_BaseOb.MergeValue(RemainingTimeStr, source.RemainingTimeStr, ref i);
            RemainingSeconds = CMIOB_BaseOb.MergeAnyValue<int>(RemainingSeconds, source.RemainingSeconds, ref i);
            DownSpeed = CMIOB_BaseOb.MergeAnyValue<Int64>(DownSpeed, source.DownSpeed, ref i);
            DownSpeedStr = CMIOB_BaseOb.MergeValue(DownSpeedStr, source.DownSpeedStr, ref i);
            UpSpeed = CMIOB_BaseOb.MergeAnyValue<Int64>(UpSpeed, source.UpSpeed, ref i);
            UpSpeedStr = CMIOB_BaseOb.MergeValue(UpSpeedStr, source.UpSpeedStr, ref i);
            // A property added to the class needs its own line here, or Merge leaves it untouched.
            NoLongerSupported = CMIOB_BaseOb.MergeAnyValue<bool>(NoLongerSupported, source.NoLongerSupported, ref i);

            return i;
        }

        #endregion
    }
}
