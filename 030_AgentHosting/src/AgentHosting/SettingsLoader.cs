namespace AgentHosting
{
    /// <summary>
    /// Reads the settings file into a document.
    /// </summary>
    internal sealed class SettingsLoader
    {
        public SettingsLoader ( )
        {
        }

        /// <summary>
        /// The settings document of the file, or null when there is no file yet.
        /// </summary>
        public static System.Xml.XmlDocument Load ( System.IO.FileInfo file )
        {
            if ( file == null || !file.Exists )
                return null;
            System.Xml.XmlDocument document = new System.Xml.XmlDocument ( );
            document.Load ( file.FullName );
            return document;
        }
    }
}
