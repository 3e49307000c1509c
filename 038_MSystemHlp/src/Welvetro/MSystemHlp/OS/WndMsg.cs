using System;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>A registered window message: its name and the id Windows gave it.</summary>
    public struct WndMsg : IEquatable<WndMsg>
    {
        public uint Id;
        public string Name;

        public bool Equals(WndMsg other) { return Id == other.Id; }
        public override bool Equals(object obj) { return obj is WndMsg && Equals((WndMsg)obj); }
        public override int GetHashCode() { return (int)Id; }
    }
}
