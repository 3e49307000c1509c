using System;
using System.IO;

namespace ELBEREN.CoreStorage {
	/// <summary>
	/// The folders the storage library and the program keep their files in: the program folder,
	/// the user's data folder and the machine-wide data folder, each named Netzmanager.
	/// </summary>
	public static class ELBERENEnvironment {
		const string AppFolder = "Netzmanager";

		public static string ExePath {
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
		}

		public static string RootPath {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppFolder); }
		}

		public static string DataPath {
			get { return RootPath; }
		}

		public static string ProgramDataPath {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), AppFolder); }
		}
	}
}
