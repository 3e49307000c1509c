namespace MVShared.Resources
{
    /// <summary>Message texts of the shared views.</summary>
    public static class Messages
    {
        /// <summary>{0}: the file that could not be opened.</summary>
        public static string Message_FileOpenError
        {
            get { return "Die Datei \"{0}\" konnte nicht geöffnet werden."; }
        }
    }
}
