using System.IO;
using System.Text;
using System.Xml;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// An XML log file (the dial log): Document holds the file's content, or a new document with the
    /// given root element when the file is missing, unreadable or has another root; Save writes it
    /// back, creating the folder.
    /// </summary>
    public class Protokoll
    {
        private readonly FileInfo _file;

        public XmlDocument Document { get; private set; }

        public Protokoll(FileInfo file, string rootName)
        {
            this._file = file;
            this.Document = new XmlDocument();
            if (file.Exists)
            {
                try
                {
                    this.Document.Load(file.FullName);
                }
                catch (XmlException)
                {
                    this.Document = new XmlDocument();
                }
                catch (IOException)
                {
                    this.Document = new XmlDocument();
                }
            }
            if (this.Document.DocumentElement == null || this.Document.DocumentElement.Name != rootName)
            {
                this.Document = new XmlDocument();
                this.Document.AppendChild(this.Document.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, null));
                this.Document.AppendChild(this.Document.CreateElement(rootName));
            }
        }

        public void Save()
        {
            this._file.Directory.Create();
            this.Document.Save(this._file.FullName);
        }
    }
}
