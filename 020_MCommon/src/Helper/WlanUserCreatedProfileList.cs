/*
 * Keeps a persistent set of WLAN profiles, each a GUID plus a profile name, in a dictionary
 * mirrored to an XML file under the common application data folder. The static constructor creates
 * the folder if needed and loads the file once, before first use. AddProfile and RemoveProfile
 * change the dictionary under lockList and then rewrite the whole file from it, so after each
 * successful call the file matches the dictionary. Entries are keyed by
 * WlanUserCreatedProfile.Key, so each GUID and name pair is held at most once. Readers get a
 * copied array snapshot.
 */
#define DEBUG_OUT
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.IO;
using System.Threading;
using System.Xml;
using Welvetro.MSystemHlp;

namespace MCommon.Helper
{
    static class WlanUserCreatedProfileList
    {
        #region Member-Variables
        /// <summary>
        /// Lock for m_profileList, taken by the static constructor, ProfileList, AddProfile and
        /// RemoveProfile.
        /// </summary>
        private static object lockList; 
        private const string m_xmlFile = "WlanUserCreatedProfileList.xml";
        /// <summary>
        /// Ends in a backslash, so XmlPath can append the file name directly.
        /// </summary>
        private static string m_xmlDir;

        #region XML Inhalt
        private const string TAG_CONFIGURATION = "Configuration";
        private const string TAG_USERPROFILES = "UserProfiles";
        private const string TAG_ITEM = "Item";
        private const string TAG_GUID = "Guid";
        private const string TAG_NAME = "Name";
        #endregion

        /// <summary>
        /// Replaced as a whole by LoadProfileList and otherwise changed only by AddProfile and
        /// RemoveProfile.
        /// </summary>
        private static Dictionary<string, WlanUserCreatedProfile> m_profileList;
        #endregion

       
        
        
        #region Properties
        /// <summary>
        /// Copies the values under the lock, so callers can iterate the array while other threads
        /// add or remove profiles; returns an empty array, never null, when no list is loaded.
        /// </summary>
        static internal WlanUserCreatedProfile[] ProfileList
        {
            get
            {
                WlanUserCreatedProfile[] arWlProfile = null;
                lock (lockList)
                {
                    if (m_profileList != null)
                    {
                        arWlProfile = new WlanUserCreatedProfile[m_profileList.Count];
                        m_profileList.Values.CopyTo(arWlProfile, 0);
                    }
                    else
                    {
                        arWlProfile = new WlanUserCreatedProfile[0];
                    }
                }
                return arWlProfile;
            }
        }

        static string XmlPath
        {
            get { return m_xmlDir + m_xmlFile; }
        }
        #endregion

        #region Methods
        static WlanUserCreatedProfileList()
        {
            lockList = new object();
            // Forward slashes become backslashes so the path uses one separator, for example
            // C:/ProgramData becomes C:\ProgramData\Netzmanager\.
            m_xmlDir = (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + "\\Netzmanager\\").Replace('/', '\\');

            lock (lockList)
            {
                // A failure to create the folder is only logged and loading still goes ahead; a
                // thread abort is logged and thrown on.
                try
                {
                    if (!Directory.Exists(m_xmlDir))
                    {
                        Directory.CreateDirectory(m_xmlDir);
                    }
                }
                catch (ThreadAbortException ex)
                {
                    Debugout("WlanUserCreatedProfileList; Exception :" + ex.Message.ToString());
                    throw ex;
                }
                catch (Exception)
                {
                    Debugout("WlanUserCreatedProfileList; Failed to create path for xml document!");

                }

                // Loading fills m_profileList, which AddProfile and RemoveProfile then use without
                // a null check.
                if (!WlanUserCreatedProfileList.LoadProfileList(new FileInfo(XmlPath)))
                {
                    Debugout("WlanUserCreatedProfileList; Failed to load xml document!");
                    
                }
            }
        }


        /// <summary>
        /// Matches by Key, not object identity, so a newly built profile with the same GUID and
        /// name counts as stored.
        /// </summary>
        static internal bool IsUserProfile(WlanUserCreatedProfile profile)
        {
            bool bRet = false;
            if (m_profileList != null)
            {
                bRet = m_profileList.ContainsKey(profile.Key);
            }
            return bRet;
        }

        /// <summary>
        /// A null profile, an empty GUID or an empty name returns false and leaves the list
        /// untouched. Otherwise inserts or overwrites the entry with the same Key and returns
        /// whether the file write succeeded; after a failed write the entry stays in memory.
        /// </summary>
        static internal bool AddProfile(WlanUserCreatedProfile wlanProfile)
        {
            bool bRet = true;
            lock (lockList)
            {
                if (wlanProfile != null
                    && (Guid.Empty != wlanProfile.guid) && (!String.IsNullOrEmpty(wlanProfile.profileName)))
                {
                    m_profileList[wlanProfile.Key] = wlanProfile;
                    bRet = WlanUserCreatedProfileList.FlushProfileList(new FileInfo(XmlPath));
                }
                else
                {
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Returns false and writes nothing for an invalid profile or a Key that is not stored;
        /// otherwise removes the entry and returns the result of rewriting the file.
        /// </summary>
        static internal bool RemoveProfile(WlanUserCreatedProfile wlanProfile)
        {
            bool bRet = true;
            lock (lockList)
            {
                if (wlanProfile != null
                    && (Guid.Empty != wlanProfile.guid) && 
                    (!String.IsNullOrEmpty(wlanProfile.profileName)))
                {
                    bRet = m_profileList.Remove(wlanProfile.Key);
                    if (bRet)
                    {
                        bRet = WlanUserCreatedProfileList.FlushProfileList(new FileInfo(XmlPath));
                    }
                }
                else
                {
                    bRet = false;
                }
            }
            return bRet;
        }

        private static bool LoadProfileList(FileInfo ProfileListFile)
        {
            bool bRet = true;
            XMLConfigurationRW XmlRW = new XMLConfigurationRW(ProfileListFile);


            XmlNodeList nodes;
            XmlDocument xmlDoc = XmlRW.Document;
            // Selects every Item under Configuration/UserProfiles, the layout FlushProfileList
            // writes.
            nodes = xmlDoc.SelectNodes("/" + TAG_CONFIGURATION + "/" + TAG_USERPROFILES + "/" + TAG_ITEM);

            // Geladene Knoten nach und nach in Collection uebernehmen
            m_profileList = NodeListToCollection(nodes);
            

            return bRet;
        }

        /// <summary>
        /// Builds a new dictionary. An item without a non-empty Guid or Name child is logged and
        /// skipped. Guid text that cannot be parsed throws inside the try, so that item is skipped
        /// too. A later item with the same Key overwrites an earlier one, and a null node list
        /// gives an empty dictionary.
        /// </summary>
        private static Dictionary<string, WlanUserCreatedProfile> NodeListToCollection(XmlNodeList nodes)
        {
            Dictionary<string, WlanUserCreatedProfile> curWlProfileList = new Dictionary<string, WlanUserCreatedProfile>();
            if (nodes != null)
            {
                foreach (XmlNode xmlN in nodes)
                {
                    try
                    {
                        XmlNode guidNode = xmlN.SelectSingleNode(TAG_GUID);
                        if (guidNode == null || String.IsNullOrEmpty(guidNode.InnerText))
                        {
                            Debugout("NodeListToCollection: error, unexpected null element for <guid>");
                            continue;
                        }
                        Guid wlanGuid = new Guid(guidNode.InnerText);

                        XmlNode profileNameNode = xmlN.SelectSingleNode(TAG_NAME);
                        if (profileNameNode == null || String.IsNullOrEmpty(profileNameNode.InnerText))
                        {
                            Debugout("NodeListToCollection: error, unexpected null element for <name>");
                            continue;
                        }
                        string wlanProfileName = profileNameNode.InnerText;

                        WlanUserCreatedProfile wlProfile = new WlanUserCreatedProfile( wlanGuid, wlanProfileName );
                        curWlProfileList[wlProfile.Key] = wlProfile;
                    }
                    catch (Exception ex)
                    {
                        Debugout("NodeListToCollection; Exception :" + ex.Message.ToString());
                    }
                }
            }

            return curWlProfileList;
        }

        /// <summary>
        /// Rebuilds the file from scratch rather than editing the loaded document: a UTF-8
        /// declaration, then one Item with Guid and Name per profile. Returns the result of
        /// XMLConfigurationRW.Save.
        /// </summary>
        private static bool FlushProfileList(FileInfo ProfileListFile)
        {
            bool bRet = true;
            XMLConfigurationRW XmlRW = new XMLConfigurationRW(ProfileListFile);

            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0",
                    System.Text.Encoding.UTF8.BodyName, null);

            XmlNode xmlElem1 = xmlDoc.AppendChild(xmlDoc.CreateElement(TAG_CONFIGURATION));
            // An XML declaration must come first, so it is inserted before the root element.
            xmlDoc.InsertBefore(xmlDeclaration, xmlDoc.DocumentElement);
            XmlNode xmlElem2 = xmlElem1.AppendChild(xmlDoc.CreateElement(TAG_USERPROFILES));

            if (m_profileList != null)
            {
                foreach (WlanUserCreatedProfile profile in m_profileList.Values)
                {
                    XmlNode xmlItem = xmlElem2.AppendChild(xmlDoc.CreateElement(TAG_ITEM));
                    XmlElement xmlElemItem = xmlDoc.CreateElement(TAG_GUID);

                    // Written in the hyphenated Guid.ToString form, which the Guid constructor in
                    // NodeListToCollection parses back.
                    xmlElemItem.InnerText = profile.guid.ToString();
                    xmlItem.AppendChild(xmlElemItem);

                    // Name
                    xmlElemItem = xmlDoc.CreateElement(TAG_NAME);
                    xmlElemItem.InnerText = profile.profileName;
                    xmlItem.AppendChild(xmlElemItem);
                }
            }

            XmlRW.Document = xmlDoc;
            bRet = XmlRW.Save();

            return bRet;
        }

        /// <summary>
        /// Calls compile only where DEBUG_OUT is defined, and the #define at the top keeps them in
        /// this file.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private static void Debugout(string str)
        {
            Trace.WriteLine("WlanProfileList: " + str);
        }

        #endregion
    }

    class WlanUserCreatedProfile
    {
        #region Member-Variables
        internal Guid guid;             // Guid des Profiles
        internal string profileName;    // Name des Profiles
        #endregion    

        internal WlanUserCreatedProfile(Guid guid, string profileName)
        {
            this.guid = guid;
            this.profileName = profileName;
        }

        internal string Key
        {
            get
            {
                // For example, a GUID with the name Home gives the GUID text followed by _Home, so
                // one name stored under two GUIDs makes two entries.
                return guid.ToString() + "_" + profileName;
            }
        }
    }
}
