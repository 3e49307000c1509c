using System;
using System.Configuration;
using System.IO;

namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    public partial class Manager
    {
        /// <summary>
        /// Where update and firmware files are kept locally and fetched from. The update server is
        /// a setting: appSettings "UpdateServerUri" of the program, else UpdateServerUri as set,
        /// else the stand-in update server on this machine.
        /// </summary>
        public class Locations
        {
            const string DefaultUpdateServerUri = "http://127.0.0.1:8733/netzmanager/";
            static string _updateServerUri;

            readonly string _programDataPath;

            public Locations(string programDataPath)
            {
                _programDataPath = programDataPath;
            }

            public string ProgramDataPath
            {
                get { return _programDataPath; }
            }

            /// <summary>
            /// Base address ending in "/"; the files are named relative to it.
            /// </summary>
            public static string UpdateServerUri
            {
                get
                {
                    string uri = _updateServerUri ?? ConfigurationManager.AppSettings["UpdateServerUri"] ?? DefaultUpdateServerUri;
                    return uri.EndsWith("/") ? uri : uri + "/";
                }
                set { _updateServerUri = value; }
            }

            public static string GetUpdateIniUri()
            {
                return UpdateServerUri + "update.ini";
            }

            public static string GetUpdateDirectory(Locations locations)
            {
                return Path.Combine(locations.ProgramDataPath, "Update");
            }
        }
    }
}
