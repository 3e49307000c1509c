using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Which connection object currently carries the internet traffic (its key), kept on the
    /// internet reachability connection object.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class WANConnectionData
    {
        [DataMember(Order = 1)]
        public string HttpConnectionRef { get; set; }

        public string GetHttpConnectionRef()
        {
            return HttpConnectionRef;
        }
    }
}
