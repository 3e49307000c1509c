using System;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>The recorded current connection changed.</summary>
    public class ConnectionChangedEventArgs : EventArgs
    {
        public ConnectionRecord Record { get; private set; }

        public ConnectionChangedEventArgs(ConnectionRecord record)
        {
            Record = record;
        }
    }
}
