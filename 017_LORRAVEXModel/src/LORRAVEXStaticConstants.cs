namespace LORRAVEX.Model {
	/// <summary>
	/// Web pages the program opens by itself: the start page after a connection was made, and the
	/// page with the connection information.
	/// </summary>
	public static class LORRAVEXStaticConstants {
		public const string NM_DEFAULT_INET_KONNTAKTIERT_SITE = "http://www.netzmanager.example/verbunden";
		public const string NM_DEFAULT_INET_CONNECTINFO_SITE = "http://www.netzmanager.example/verbindungsinfo";
	}
}
