using System;
using System.IO;
using System.Xml;

namespace MCommon.Helper
{
    /// <summary>
    /// Reads and writes one XML configuration file. Document is the file's content, or an empty
    /// document when the file is missing or unreadable.
    /// </summary>
    public class XMLConfigurationRW
    {
        readonly FileInfo _file;
        XmlDocument _document;

        public XMLConfigurationRW(FileInfo file)
        {
            _file = file;
        }

        public XmlDocument Document
        {
            get
            {
                if (_document == null)
                {
                    _document = new XmlDocument();
                    try
                    {
                        if (_file.Exists)
                            _document.Load(_file.FullName);
                    }
                    catch (Exception)
                    {
                        _document = new XmlDocument();
                    }
                }
                return _document;
            }
            set { _document = value; }
        }

        /// <summary>
        /// False when the file cannot be written.
        /// </summary>
        public bool Save()
        {
            try
            {
                Directory.CreateDirectory(_file.DirectoryName);
                Document.Save(_file.FullName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
