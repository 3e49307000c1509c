using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MCommon.Helper;

namespace MCommon.LocalShare
{
    /// <summary>
    /// The names of the shares created through this program, kept in
    /// CommonApplicationData\Netzmanager\LocalShareUserCreatedList.xml
    /// (Configuration/UserShares/Item/Name), like the user-created WLAN profiles.
    /// </summary>
    static class LocalShareUserCreatedList
    {
        static readonly object _lock = new object();
        static HashSet<string> _shares;

        static FileInfo ListFile
        {
            get
            {
                return new FileInfo(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Netzmanager"), "LocalShareUserCreatedList.xml"));
            }
        }

        static HashSet<string> Shares
        {
            get
            {
                if (_shares == null)
                {
                    _shares = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (XmlNode name in new XMLConfigurationRW(ListFile).Document.SelectNodes("/Configuration/UserShares/Item/Name"))
                        if (!string.IsNullOrEmpty(name.InnerText))
                            _shares.Add(name.InnerText);
                }
                return _shares;
            }
        }

        internal static bool AddShare(string name)
        {
            lock (_lock)
            {
                return !string.IsNullOrEmpty(name) && Shares.Add(name) ? Flush() : false;
            }
        }

        internal static bool RemoveShare(string name)
        {
            lock (_lock)
            {
                return name != null && Shares.Remove(name) ? Flush() : false;
            }
        }

        internal static bool IsUserShare(string name)
        {
            lock (_lock)
            {
                return name != null && Shares.Contains(name);
            }
        }

        static bool Flush()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode list = doc.AppendChild(doc.CreateElement("Configuration")).AppendChild(doc.CreateElement("UserShares"));
            foreach (string share in _shares)
                list.AppendChild(doc.CreateElement("Item")).AppendChild(doc.CreateElement("Name")).InnerText = share;
            XMLConfigurationRW rw = new XMLConfigurationRW(ListFile);
            rw.Document = doc;
            return rw.Save();
        }
    }
}
