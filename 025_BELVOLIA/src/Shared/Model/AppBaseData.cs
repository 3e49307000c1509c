/*
 * Exposes installer settings, read from AppBase.ini beside the executable, as static properties
 * that load the file through AppBaseIniData on first use. Every property calls Init before reading
 * its value from AppBaseIniData. GetInstallVersionString and GetInstallVersionDecimal build on the
 * Version property and fall back to the assembly version when the file gives none.
 */
using System;
using System.IO;
using System.Reflection;

using Welvetro.MSystemHlp;
using BELVOLIA.Shared.Settings;

namespace BELVOLIA.Shared.Model
{
    static class AppBaseData
	{
        /// <summary>
        /// Cached ini path; it is built only while empty, so once set it is reused on every later
        /// load attempt.
        /// </summary>
        static string _Filename;

        /// <summary>Value of the Silent and Upgrade install flags that means no action.</summary>
        public const string LORRAVEX_INIT_VALUE_UPDATE_ACTION_NONE = "none";

        #region Properties

        /// <summary>
        /// Each getter follows the same pattern: call Init, then return the matching AppBaseIniData
        /// value.
        /// </summary>
        public static string Version 
        {
            get
            {
                Init();
                return AppBaseIniData.Version;
            }
        }

        public static string Title
        {
            get
            {
                Init();
                return AppBaseIniData.Title;
            }
        }

        public static string Company
        {
            get
            {
                Init();
                return AppBaseIniData.Company;
            }
        }

        public static string Date
        {
            get
            {
                Init();
                return AppBaseIniData.Date;
            }
        }

        public static string Time
        {
            get
            {
                Init();
                return AppBaseIniData.Time;
            }
        }

        public static string SupportDir
        {
            get
            {
                Init();
                return AppBaseIniData.SupportDir;
            }
        }

        public static string UnInstallLink
        {
            get
            {
                Init();
                return AppBaseIniData.UnInstallLink;
            }
        }

        public static string CmdLine
        {
            get
            {
                Init();
                return AppBaseIniData.CmdLine;
            }
        }

        public static string ProductCode
        {
            get
            {
                Init();
                return AppBaseIniData.ProductCode;
            }
        }

        public static string RevisionCode
        {
            get
            {
                Init();
                return AppBaseIniData.RevisionCode;
            }
        }

        public static string Language
        {
            get
            {
                Init();
                return AppBaseIniData.Language;
            }
        }

        public static string EngineCache
        {
            get
            {
                Init();
                return AppBaseIniData.EngineCache;
            }
        }

        public static string Silent
        {
            get
            {
                Init();
                return AppBaseIniData.Silent;
            }
        }

        public static string Upgrade
        {
            get
            {
                Init();
                return AppBaseIniData.Upgrade;
            }
        }

        #endregion Properties

        private static void Init()
        {
            // For as long as AppBaseIniData reports it is not initialized, each property access
            // calls Load again.
            if( ! AppBaseIniData.IsInit )
            {
                // The path is the executable's directory combined with the fixed file name
                // AppBase.ini.
                if (String.IsNullOrEmpty(_Filename))
                    _Filename = Path.Combine(BELVOLIA.Shared.Settings.Environment.ExePath, @"AppBase.ini");

                Welvetro.MSystemHlp.OS.SystemErrorCodes code = AppBaseIniData.Load(_Filename);
            }
        }

        /// <summary>
        /// Reads the version from the name of the executing assembly, the one containing this
        /// class.
        /// </summary>
        private static Version GetAssemblyVersion()
        {
            Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            Version nameVersion = thisExe.GetName().Version;
            return nameVersion;
        }

        private static string GetAssemblyVersionString()
        {
            Version nameVersion = GetAssemblyVersion();
            return nameVersion.Major.ToString("0") + "." + nameVersion.Minor.ToString("0");
        }

        public static string GetInstallVersionString()
        {
            // Reading Version runs Init; an empty or missing Version in the ini makes the assembly
            // version the result.
            if (String.IsNullOrEmpty(Version))
                return GetAssemblyVersionString();

            return Version;
        }

        public static decimal GetInstallVersionDecimal()
        {
            string version = GetInstallVersionString();
            // Invariant culture treats '.' as the decimal point whatever the system locale, so
            // "4.2" parses to 4.2. Text such as "4.2.1" or non-numeric text makes decimal.Parse
            // throw FormatException.
            return decimal.Parse(version, System.Globalization.NumberFormatInfo.InvariantInfo);
        }
    }
}
