/*
 * Reads and writes integer settings under the USSlib root of a settings file, all through one
 * SettingsStore and its cached document. Reads return 0 when the element is missing or empty.
 * WriteStartScan updates or creates the StartScan element, adding USSlib first if it is absent,
 * then saves the whole document.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SrvManager.Config
{
    public sealed class Config
    {
        AgentHosting.SettingsStore store;

        public Config( FileInfo SettingsFile )
        {
            store = new AgentHosting.SettingsStore( SettingsFile );
        }

        public int ReadTraceOn()
        {
            int lTraceOn = 0;
            XmlDocument xmlDoc = store.Document;

            XmlNode newNode = xmlDoc.SelectSingleNode("USSlib/Trace");

            if (newNode != null)
            {
                // Value exists
                if (!string.IsNullOrEmpty(newNode.InnerText))
                {
                    // The text must parse as an int: "1" gives 1, while "on" makes Convert.ToInt32
                    // throw FormatException, which is not caught here.
                    lTraceOn = System.Convert.ToInt32(newNode.InnerText);
                }
            }
            return lTraceOn;
        }

        public int ReadStartScan()
        {
            int lStartScan = 0;

            XmlDocument xmlDoc = store.Document;
            XmlNode newNode = xmlDoc.SelectSingleNode("USSlib/StartScan");

            if (newNode != null)
            {
                // Value exists
                if (!string.IsNullOrEmpty(newNode.InnerText))
                {
                    lStartScan = System.Convert.ToInt32(newNode.InnerText);
                }
            }
            return lStartScan;
        }

        public void WriteStartScan(int value)
        {
            XmlDocument xmlDoc = store.Document;

            // An existing element only has its text overwritten; nothing else is added.
            XmlNode newNode = xmlDoc.SelectSingleNode("USSlib/StartScan");
            if (newNode != null)
            {
                newNode.InnerText = value.ToString();
            }
            else
            {
                // Missing value
                XmlNode node = xmlDoc.SelectSingleNode("USSlib");
                // The root can be absent when the store fell back to an empty document after a
                // load error.
                if (node == null)
                {
                    // The node is missing
                    xmlDoc.AppendChild(xmlDoc.CreateElement("USSlib"));
                    node = xmlDoc.SelectSingleNode("USSlib");
                }
                if (node != null)
                {
                    XmlNode newElem = node.AppendChild(xmlDoc.CreateElement("StartScan"));
                }

                // Searched again to reach the element just appended.
                newNode = xmlDoc.SelectSingleNode("USSlib/StartScan");
                if (newNode != null)
                {
                    newNode.InnerText = value.ToString();
                }
            }

            // Save's result is ignored; if writing fails, the new value stays only in the cached
            // document.
            store.Save();
        }

    }
}
