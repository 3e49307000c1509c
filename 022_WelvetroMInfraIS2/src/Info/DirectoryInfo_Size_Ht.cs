namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Texts a share or drive shows before a scan has filled in its size and user.
    /// </summary>
    public static class DirectoryInfo_Size_Ht
    {
        public const string NoSizeString = "-";
        public const string NoUserConnected = "-";
    }
}
