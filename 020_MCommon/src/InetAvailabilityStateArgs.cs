/*
 * Event data carrying the previous and new internet availability, where null means the state was
 * not yet known.
 */
using System;

namespace MCommon
{
    public class InetAvailabilityStateArgs : EventArgs
    {
        public Nullable<bool> OldState { get; set; }
        public Nullable<bool> NewState { get; set; }

        public InetAvailabilityStateArgs(Nullable<bool> oldState, Nullable<bool> newState)
        {
            OldState = oldState;
            NewState = newState;
        }
    }
}
