/*
 * Holds one network record keyed by gateway MAC address, with its visibility, the timestamps of
 * its last transitions, a flag set of which timestamps changed, and the last time it was seen.
 * DBEqual matches records by MAC, ignoring case, and Merge copies values from a matching record,
 * recording which timestamps differed. The two ChangeVisibleState methods move the state between
 * Detected and NotDetected and stamp the transition time. ToString and ToFullString format the
 * record for display.
 */
namespace Welvetro.MInfraIS2.Info
{
    using System;
    using System.Text;
    using System.ServiceModel;
    using System.Runtime.Serialization;



    [Serializable]
    [DataContract]
    public sealed class Network_Ref : IDBHelper<Network_Ref>
    {
        /// <summary>
        /// Stamps dateTime on exactly one transition field, chosen by the initial visibility, and
        /// leaves the other at the DateTime default. Changes names the stamped field.
        /// </summary>
        public Network_Ref(string gatewayMacAddress,
                           Visibility visibility,
                           DateTime dateTime,
                           bool wasInitialDetectProcessed)
        {
            this.GatewayMac = gatewayMacAddress;
            this.VisibleState = visibility;
            if (VisibleState == Visibility.Detected)
            {
                LastChangeToDetected = dateTime;
                LastActiveChangeToNotDetected = new DateTime();
                Changes = IPMacChangeFlags.LastChangeToDetected;
            }
            else
            {
                // Any state other than Detected, including NotInit and Error, counts as a change
                // to not detected here.
                LastChangeToDetected = new DateTime();
                LastActiveChangeToNotDetected = dateTime;
                Changes = IPMacChangeFlags.LastActiveChangeToNotDetected;
            }
            LastSeenDateTime = dateTime;
            WasInitialDetectProcessed = wasInitialDetectProcessed;
        }



        /// <summary>
        /// Starts with an empty MAC rather than null, so DBEqual can compare against it. Every
        /// other field keeps its type default.
        /// </summary>
        public Network_Ref()
        {
            GatewayMac = string.Empty;
        }



        // SET/GET section
        [DataMember(Order = 1)]
        public string GatewayMac { get; set; }

        /// <summary>
        /// The Order values fix the serialized member order, 1 through 7.
        /// </summary>
        [DataMember(Order = 2)]
        public Visibility VisibleState { get; set; }

        [DataMember(Order = 3)]
        public DateTime LastChangeToDetected { get; set; }

        [DataMember(Order = 4)]
        public DateTime LastActiveChangeToNotDetected { get; set; }

        /// <summary>
        /// Flags naming which transition timestamps were set by the constructor or differed in the
        /// last Merge.
        /// </summary>
        [DataMember(Order = 5)]
        public IPMacChangeFlags Changes { get; set; }

        [DataMember(Order = 6)]
        public DateTime LastSeenDateTime { get; set; }

        [DataMember(Order = 7)]
        public bool WasInitialDetectProcessed { get; set; }
        // SET/GET section


        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.GatewayMac);

            // Network
            sb.Append(";");
            sb.Append(this.VisibleState.ToString());
            sb.Append("|");
            // SnapShotDateTime
            DateTime dateTime = this.LastChangeToDetected;
            // When Detected, the time shown is LastActiveChangeToNotDetected, otherwise
            // LastChangeToDetected.
            if (VisibleState == Visibility.Detected)
            {
                dateTime = this.LastActiveChangeToNotDetected;
            }
            // Compares only the day of the year, so a date on the same calendar day in any year
            // prints as a time rather than a date.
            if (DateTime.Today.DayOfYear == dateTime.DayOfYear)
            {
                sb.Append(dateTime.ToShortTimeString());
            }
            else
            {
                sb.Append(dateTime.ToShortDateString());
            }
            // LastSeenDateTime
            sb.Append(" * ");
            if (DateTime.Today.DayOfYear == LastSeenDateTime.DayOfYear)
            {
                sb.Append(LastSeenDateTime.ToShortTimeString());
            }
            else
            {
                sb.Append(LastSeenDateTime.ToShortDateString());
            }
            // WasInitialDetectProcessed
            sb.Append(this.WasInitialDetectProcessed ?
                                            "Detected" : "NotDetected");

            return sb.ToString();
        }

        /// <summary>
        /// Same fields as ToString with a "Network:" prefix, a fixed "NotDetected" text before the
        /// state name and " -" before the flag word.
        /// </summary>
        public string ToFullString()
        {
            StringBuilder sb = new StringBuilder("Network:");
            sb.Append(this.GatewayMac);

            sb.Append("NotDetected");
            sb.Append(this.VisibleState.ToString());
            sb.Append("|");

            // SnapShotDateTime
            DateTime dateTime = this.LastChangeToDetected;
            if (VisibleState == Visibility.Detected)
            {
                dateTime = this.LastActiveChangeToNotDetected;
            }
            if (DateTime.Today.DayOfYear == dateTime.DayOfYear)
            {
                sb.Append(dateTime.ToShortTimeString());
            }
            else
            {
                sb.Append(dateTime.ToShortDateString());
            }

            // LastSeenDateTime
            sb.Append(" * ");
            if (DateTime.Today.DayOfYear == LastSeenDateTime.DayOfYear)
            {
                sb.Append(LastSeenDateTime.ToShortTimeString());
            }
            else
            {
                sb.Append(LastSeenDateTime.ToShortDateString());
            }

            // WasInitialDetectProcessed
            sb.Append(" -");
            sb.Append(this.WasInitialDetectProcessed ?
                                            "Detected" : "NotDetected");

            return sb.ToString();
        }

        /// <summary>
        /// Returns true when both MACs are null or when both are set and equal ignoring case, e.g.
        /// "AA-BB" matches "aa-bb". A null source is never equal.
        /// </summary>
        public bool DBEqual(Network_Ref source)
        {
            if (source == null)
            {
                return (false);
            }

            if (this.GatewayMac == null)
            {
                if (source.GatewayMac == null)
                {
                    return (true);
                }
            }

            if (this.GatewayMac != null)
            {
                if (source.GatewayMac == null)
                {
                    return (false);
                }
            }
            else
	        {
                if (source.GatewayMac != null)
                {
                    return (false);
                }
            }

            return (this.GatewayMac
                            .Equals(source.GatewayMac, 
                                    System.StringComparison.OrdinalIgnoreCase)
                            );
        }


        /// <summary>
        /// Returns 0 at once for a null source. Otherwise retCode is passed by ref through every
        /// MergeAnyValue call, and the final value is returned to the caller.
        /// </summary>
        public int Merge(Network_Ref source)
        {
            int retCode = 0;

            if (source == null)
            {
                return (0);
            }

            this.VisibleState = CMIOB_BaseOb.MergeAnyValue<Info.Visibility>(this.VisibleState,
                                                       source.VisibleState,
                                                       ref retCode);

            // Changes is rebuilt on every merge, and each timestamp is compared before it is
            // merged so that a differing value sets its flag. Visibility and LastSeenDateTime
            // changes add no flag.
            Changes = IPMacChangeFlags.none;
            if (LastChangeToDetected != source.LastChangeToDetected)
            {
                Changes |= IPMacChangeFlags.LastChangeToDetected;
            }

            this.LastChangeToDetected = CMIOB_BaseOb.MergeAnyValue<DateTime>(this.LastChangeToDetected,
                                                       source.LastChangeToDetected,
                                                       ref retCode);

            if (LastActiveChangeToNotDetected != source.LastActiveChangeToNotDetected)
            {
                Changes |= IPMacChangeFlags.LastActiveChangeToNotDetected;
            }

            this.LastActiveChangeToNotDetected = CMIOB_BaseOb.MergeAnyValue<DateTime>(this.LastActiveChangeToNotDetected,
                                                       source.LastActiveChangeToNotDetected,
                                                       ref retCode);

            this.LastSeenDateTime = CMIOB_BaseOb.MergeAnyValue<DateTime>(this.LastSeenDateTime,
                                                       source.LastSeenDateTime,
                                                       ref retCode);

            this.WasInitialDetectProcessed = CMIOB_BaseOb.MergeAnyValue<bool>(this.WasInitialDetectProcessed,
                                                       source.WasInitialDetectProcessed,
                                                       ref retCode);

            return (retCode);
        }



        /// <summary>
        /// Acts only when the state is Detected. NotInit, Error and NotDetected stay as they are
        /// and keep their timestamps.
        /// </summary>
        public void ChangeVisibleState2NotDetect(DateTime timestamp)
        {
           Visibility currentVisible = VisibleState;

           if (currentVisible == Visibility.Detected)
           {
               VisibleState = Visibility.NotDetected;
               LastActiveChangeToNotDetected = timestamp;
           }
        }

        /// <summary>
        /// Any state other than Detected moves to Detected. Repeated calls keep the first
        /// transition time, and neither method touches Changes or LastSeenDateTime.
        /// </summary>
        public void ChangeVisibleState2Detected(DateTime timestamp)
        {
            Visibility currentVisible = VisibleState;

            if (currentVisible != Visibility.Detected)
            {
                VisibleState = Visibility.Detected;
                LastChangeToDetected = timestamp;
            }
        }

    } // END: Network_Ref
}
