namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// A stored WLAN profile of an interface: its position in the interface's profile list and
    /// its content.
    /// </summary>
    public sealed class WLanProfileEx
    {
        public string Name;
        public int Position;
        public WlanProfileFlags Flags;
        public WLanProfile Profile;
    }
}
