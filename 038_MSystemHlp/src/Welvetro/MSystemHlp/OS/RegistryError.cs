namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Result of a registry lookup; spellings of success share the value 0.
    /// </summary>
    public enum RegistryError
    {
        REGERR_OK = 0,
        OK = REGERR_OK,
        Success = REGERR_OK,
        REGERR_NOFIND = 1,
        Error_MediaPlayerNotInstalled = 2,
        Error_OpenClassesSectionOfRegistryCannotBeOpend = 3,
        /// <summary>The value could not be written (no right to the key).</summary>
        REGERR_ACCESSDENIED = 4
    }
}
