using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// One entry of a NetBIOS name-query answer: the registered name and its suffix type.
    /// </summary>
    [DataContract]
    public sealed class NBNRPair
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public byte NameType { get; set; }

        public override string ToString()
        {
            return Name + "<" + NameType.ToString("X2") + ">";
        }
    }
}
