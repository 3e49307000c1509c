/*
 * Keeps per-user logins, passwords and a VPN flag as attributes of one XML document, loaded lazily
 * from core storage under a normalized Windows user name. Every getter reads an attribute of the
 * document's root element and falls back to an empty string or false. Every setter goes through
 * SetUserConfigData, which saves the document only when the value changed. The lock covers only
 * loading, replacing and resetting the cached document. Before the first load, RepairFile may call
 * ConfigUser.RepairFile with the current and the older form of the storage file name.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Welvetro.MSystemHlp;
using System.Xml;
using System.Security.Cryptography;
using ELBEREN.CoreStorage;

namespace BELVOLIA.Shared.Settings
{
	// Idea of this class:
	// - Manages credentials of the user for several admin functions
	// - Settings are kept per user in the core storage
	static class SecureStore
	{
		/// <summary>
		/// Per-user string, login and flag settings held as attributes of the LORRAVEXUserConfig
		/// element, read lazily and written back to core storage on change.
		/// </summary>
		const string SecureUser = "SecureStore";

		/// <summary>
		/// Guards _UserConfig in the UserConfig accessors and in Reset.
		/// </summary>
		static object _ReadWriteLock = new object();
		static XmlDocument _UserConfig = null;
		/// <summary>
		/// Null until first read, then it caches whether the Windows user name contains
		/// "sampleuser"; RepairFile does nothing when this is false.
		/// </summary>
		static bool? _File4UserNameMigration = null;
		/// <summary>
		/// Computed once per process, so later changes of the user name are ignored.
		/// </summary>
		static string _NormalizedUserName = null;

		/// <summary>
		/// A missing attribute reads as an empty string; each string property below follows the
		/// same pattern with its own attribute name.
		/// </summary>
		public static string MedienCenterUser
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["MedienCenterUser"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "MedienCenterUser");
			}
		}

		public static string MedienCenterPassword
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["MedienCenterPassword"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "MedienCenterPassword");
			}
		}

		public static string MeineDiensteUser
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["MeineDiensteUser"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "MeineDiensteUser");
			}
		}

		public static string MeineDienstePassword
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["MeineDienstePassword"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "MeineDienstePassword");
			}
		}

		public static string BandbreitenAnalyseUser
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["BandbreitenAnalyseUser"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "BandbreitenAnalyseUser");
			}
		}

		public static string BandbreitenAnalysePassword
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["BandbreitenAnalysePassword"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "BandbreitenAnalysePassword");
			}
		}

		public static string EMailUser
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["EMailUser"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "EMailUser");
			}
		}

		public static string EMailKennwort
		{
			get
			{
				string r = string.Empty;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["EMailKennwort"];
				if (a != null)
					r = a.Value;
				return r;
			}
			set
			{
				SetUserConfigData(value, "EMailKennwort");
			}
		}

		public static bool StartGalraTiaVPN
		{
			get
			{
				bool r = false;
				XmlAttribute a = UserConfig.DocumentElement.Attributes["StartGalraTiaVPN"];
				if (a != null)
					r = (bool)Convert.ChangeType(a.Value, typeof(bool));
				return r;
			}
			set
			{
				SetUserConfigData(value, "StartGalraTiaVPN");
			}
		}


		/// <summary>
		/// Writes value.ToString() into the named attribute and saves only on a change, so setting
		/// EMailUser to "a" when it already is "a" writes nothing. Any exception, including one
		/// from a null value, is caught and ignored, so callers get no error.
		/// </summary>
		static void SetUserConfigData(object value, string name)
		{
			try
			{
				bool modified = false;
				// A path with a bare name, evaluated on the document, finds LORRAVEXUserConfig
				// only when it is the root element, which is the element the getters read.
				XmlElement data = UserConfig.SelectSingleNode("LORRAVEXUserConfig") as XmlElement;
				if (data != null)
				{
					// Values are compared as strings, so for StartGalraTiaVPN an attribute "True"
					// matches true.ToString().
					XmlAttribute att = UserConfig.DocumentElement.Attributes[name];
					if (att != null)
					{
						if (!att.Value.Equals(value.ToString()))
						{
							data.SetAttribute(name, value.ToString());
							modified = true;
						}
					}
					else
					{
						data.SetAttribute(name, value.ToString());
						modified = true;
					}
				}
				else
				{
					// The getters read the root element, so the value goes there; a document
					// without a root gets a new LORRAVEXUserConfig element.
					data = UserConfig.DocumentElement ?? (XmlElement)UserConfig.AppendChild(UserConfig.CreateElement("LORRAVEXUserConfig"));
					data.SetAttribute(name, value.ToString());
					modified = true;
				}
				if (modified)
					ELBERENCoreStorage.WriteUser2Datas(NormalizedUserName, "LORRAVEXUserConfig");
			}
			catch (Exception ex)
			{
				
			}
		}

		/// <summary>
		/// Overwrites the user's storage file with a null document and drops the cache, so the next
		/// UserConfig read loads from storage again. On an exception it returns false and the cache
		/// stays as it was.
		/// </summary>
		public static bool Reset()
		{
			try
			{
				string storageName = ELBERENCoreStorage.GetDataFilename(NormalizedUserName);

				ELBERENCoreStorage.WriteDocument(ELBERENStorageLocation.UserSpecData, storageName, null);
				lock (_ReadWriteLock)
					_UserConfig = null;
				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}



		/// <summary>
		/// Loads the document once under the lock, and RepairFile runs just before that first load.
		/// </summary>
		public static XmlDocument UserConfig
		{
			get
			{
				lock (_ReadWriteLock)
				{
					if (_UserConfig != null)
						return _UserConfig;
					RepairFile();
					// Now read the documents
					_UserConfig = ELBERENCoreStorage.GetUser2Datas(NormalizedUserName, "LORRAVEXUserConfig");
					return _UserConfig;
				}
			}
			// Assigning null first saves under the user name and then clears the cache, so the
			// next read reloads; any other value replaces the cache without saving.
			set
			{
				lock (_ReadWriteLock)
				{
					if (value == null)
						ELBERENCoreStorage.WriteUser2Datas(NormalizedUserName, "LORRAVEXUserConfig");
					_UserConfig = value;
				}
			}
		}

		static bool File4UserNameMigration
		{
			get
			{
				if (!_File4UserNameMigration.HasValue)
				{
					_File4UserNameMigration = System.Environment.UserName.Contains("sampleuser");
				}
				return _File4UserNameMigration.Value;
			}
			set
			{
				_File4UserNameMigration = value;
			}
		}

		/// <summary>
		/// Lower-cased, dots turned into underscores, then trimmed; for example "A.B " becomes
		/// "a_b".
		/// </summary>
		static string NormalizedUserName
		{
			get
			{
				if (_NormalizedUserName == null)
				{
					_NormalizedUserName = System.Environment.UserName.ToLower();
					_NormalizedUserName = _NormalizedUserName.Replace('.', '_');
					_NormalizedUserName = _NormalizedUserName.Trim();
				}
				return _NormalizedUserName;
			}
		}






		/// <summary>
		/// Runs only when File4UserNameMigration is true. It passes ConfigUser.RepairFile the
		/// storage file name for the normalized user name and a delegate that yields the file name
		/// for the user name that is only lower-cased, with its dots and spaces kept.
		/// </summary>
		static void RepairFile()
		{
			string uName = NormalizedUserName;
			if (File4UserNameMigration == false)
				return;
			string normName = ELBERENCoreStorage.GetDataFilename(uName);
			ConfigUser.GetOldName oldName = new ConfigUser.GetOldName(() =>
				{ return ELBERENCoreStorage.GetDataFilename(System.Environment.UserName.ToLower()); }
			);

			if (ConfigUser.RepairFile(ELBERENStorageLocation.UserSpecData, normName, oldName))
			{
				File4UserNameMigration = true;
			}
		}







		/// <summary>
		/// Calls to this method are left out unless the DEBUG_OUT symbol is defined.
		/// </summary>
		[Conditional("DEBUG_OUT")]
        static void Debugout(string str)
		{
			OutputHelper.WriteLine("SecureStore class: " + str);
		}

	}
}
