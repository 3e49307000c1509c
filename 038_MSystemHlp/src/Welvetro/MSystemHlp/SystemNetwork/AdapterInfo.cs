using System.Runtime.Serialization;

namespace Welvetro.MSystemHlp.SystemNetwork
{
    /// <summary>
    /// One network adapter as the system-network agent reports it to its callback.
    /// </summary>
    [DataContract]
    public sealed class AdapterInfo
    {
    }
}
