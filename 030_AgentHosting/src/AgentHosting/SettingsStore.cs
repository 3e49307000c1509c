/*
 * Keeps one XML settings document per file, loading it on first access and caching it. When no
 * file exists, it builds a new document with a UTF-8 declaration and an empty USSlib root. Save
 * creates the folder first, then writes that cached document back.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace AgentHosting
{
    internal sealed class SettingsStore
    {
        FileInfo settingsFile;
        XmlDocument document;

        public SettingsStore( FileInfo file )
        {
            settingsFile = file;
        }

        public XmlDocument Document
        {
            get
            {
                try
                {
                    if (document == null)
                    {
                        document = SettingsLoader.Load( settingsFile );
                    }
                    if (document == null)
                    {
                        document = new XmlDocument( );

                        // First line: xml declaration
                        XmlDeclaration declaration;
                        declaration = document.CreateXmlDeclaration( "1.0", Encoding.UTF8.BodyName, null );

                        // Main root node
                        XmlNode root;
                        root = document.AppendChild( document.CreateElement( "USSlib" ) );
                        XmlNode inserted;
                        // Inserting the declaration before the root makes it the first node, as
                        // XML requires.
                        inserted = document.InsertBefore( declaration, document.DocumentElement );
                    }
                    return document;
                }
                catch ( Exception )
                {
                    // Any load error caches an empty document with no root, so later lookups find
                    // nothing rather than throw.
                    return document = new XmlDocument( );
                }
            }
        }

        /// <summary>
        /// Writes the document to the settings file, creating its folder; false when that fails.
        /// </summary>
        public bool Save()
        {
            try
            {
                // Creating a folder that already exists does nothing, so no existence check is
                // needed.
                settingsFile.Directory.Create();
                Document.Save( settingsFile.FullName );
                return true;
            }
            catch ( Exception )
            {
                return false;
            }
        }
    }
}
