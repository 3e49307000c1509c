using System.Runtime.Serialization;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// Name and quota of the user's WebDAV drive (the MedienCenter), as read from the server.
    /// </summary>
    [DataContract]
    public sealed class WebDAVDriveInfo
    {
        [DataMember(Order = 1)]
        public string DisplayName { get; set; }

        [DataMember(Order = 2)]
        public ulong QuotaAvailable { get; set; }

        [DataMember(Order = 3)]
        public ulong QuotaUsed { get; set; }

        [DataMember(Order = 4)]
        public bool wasSuccessful { get; set; }
    }
}
