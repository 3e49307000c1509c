namespace BELVOLIA.Pages.PageConnCnfNetw2
{
    /// <summary>Caption of the program's messages.</summary>
    internal static class NSAppRes
    {
        public const string Str_AppCaption = "Netzmanager";
    }

    /// <summary>This computer, as named in the page's messages.</summary>
    internal static class VMDSupport
    {
        public static string DeviceModel
        {
            get { return System.Environment.MachineName; }
        }
    }

    /// <summary>Texts of the network category question.</summary>
    internal static class VMDLoc
    {
        public const string Str_NetworkCategoryNotAvailable = "Die Netzwerkkategorie kann auf diesem Betriebssystem nicht geändert werden.";
        public const string Str_NetwCatShow = "Soll dieses Netzwerk als privates Netzwerk eingestuft werden? Andere Geräte können diesen Computer dann sehen.";
        public const string Str_NetwCatHide = "Soll dieses Netzwerk als öffentliches Netzwerk eingestuft werden? Andere Geräte können diesen Computer dann nicht mehr sehen.";
    }
}
