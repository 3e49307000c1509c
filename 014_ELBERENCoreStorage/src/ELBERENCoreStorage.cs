using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ELBEREN.CoreStorage {
	/// <summary>
	/// Stores XML documents and binary data as files under the folder of a storage location. The
	/// per-user configuration and data documents are kept in memory once read, so a caller edits
	/// the returned document and then writes it back by user and name.
	/// </summary>
	public static class ELBERENCoreStorage {
		static readonly object _lock = new object();
		static readonly Dictionary<string, XmlDocument> _documents = new Dictionary<string, XmlDocument>(StringComparer.OrdinalIgnoreCase);

		public static string MapLocationToPath(ELBERENStorageLocation location, string fileName) {
			string folder;
			switch (location) {
				case ELBERENStorageLocation.Global:
				case ELBERENStorageLocation.ProgramData:
					folder = ELBERENEnvironment.ProgramDataPath;
					break;
				case ELBERENStorageLocation.Root:
					folder = ELBERENEnvironment.RootPath;
					break;
				case ELBERENStorageLocation.Temp:
					folder = Path.Combine(Path.GetTempPath(), "Netzmanager");
					break;
				case ELBERENStorageLocation.Configuration:
					folder = Path.Combine(ELBERENEnvironment.DataPath, "Configuration");
					break;
				case ELBERENStorageLocation.Resources:
					folder = Path.Combine(ELBERENEnvironment.DataPath, "Resources");
					break;
				default:
					folder = ELBERENEnvironment.DataPath;
					break;
			}
			return Path.Combine(folder, fileName);
		}

		public static string GetConfigFilename(string user) {
			return user + "Config.xml";
		}

		public static string GetDataFilename(string user) {
			return user + "Data.xml";
		}

		/// <summary>
		/// A program configuration such as "messages": the user's copy, else the one shipped in the
		/// program's Configuration folder; null when there is none.
		/// </summary>
		public static XmlDocument GetConfiguration(string name) {
			return ReadDocument(ELBERENStorageLocation.Configuration, name + ".xml")
				?? ReadFile(Path.Combine(Path.Combine(ELBERENEnvironment.ExePath, "Configuration"), name + ".xml"));
		}

		public static XmlDocument GetUser2Configuration(string user, string configName) {
			return GetDocument(ELBERENStorageLocation.Configuration, GetConfigFilename(user), configName);
		}

		public static void WriteUser2Configuration(string user, string configName) {
			WriteCached(ELBERENStorageLocation.Configuration, GetConfigFilename(user));
		}

		public static XmlDocument GetUser2Datas(string user, string dataName) {
			return GetDocument(ELBERENStorageLocation.UserSpecData, GetDataFilename(user), dataName);
		}

		public static void WriteUser2Datas(string user, string dataName) {
			WriteCached(ELBERENStorageLocation.UserSpecData, GetDataFilename(user));
		}

		/// <summary>
		/// Reads the file fresh; null when it is missing or no valid XML.
		/// </summary>
		public static XmlDocument ReadDocument(ELBERENStorageLocation location, string fileName) {
			return ReadFile(MapLocationToPath(location, fileName));
		}

		static XmlDocument ReadFile(string path) {
			if (!File.Exists(path))
				return null;
			try {
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				return doc;
			} catch (XmlException) {
				return null;
			}
		}

		/// <summary>
		/// A null document removes the stored file, and the next Get returns an empty document.
		/// </summary>
		public static void WriteDocument(ELBERENStorageLocation location, string fileName, XmlDocument doc) {
			string path = MapLocationToPath(location, fileName);
			lock (_lock) {
				if (doc == null) {
					_documents.Remove(path);
					if (File.Exists(path))
						File.Delete(path);
					return;
				}
				if (_documents.ContainsKey(path))
					_documents[path] = doc;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				doc.Save(path);
			}
		}

		public static byte[] ReadData(ELBERENStorageLocation location, string fileName) {
			string path = MapLocationToPath(location, fileName);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public static void WriteData(ELBERENStorageLocation location, string fileName, byte[] data) {
			string path = MapLocationToPath(location, fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, data ?? new byte[0]);
		}

		static XmlDocument GetDocument(ELBERENStorageLocation location, string fileName, string rootName) {
			string path = MapLocationToPath(location, fileName);
			lock (_lock) {
				XmlDocument doc;
				if (_documents.TryGetValue(path, out doc))
					return doc;
				doc = ReadDocument(location, fileName);
				if (doc == null || doc.DocumentElement == null) {
					doc = new XmlDocument();
					doc.AppendChild(doc.CreateElement(rootName));
				}
				_documents[path] = doc;
				return doc;
			}
		}

		static void WriteCached(ELBERENStorageLocation location, string fileName) {
			string path = MapLocationToPath(location, fileName);
			lock (_lock) {
				XmlDocument doc;
				if (!_documents.TryGetValue(path, out doc))
					return;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				doc.Save(path);
			}
		}
	}
}
