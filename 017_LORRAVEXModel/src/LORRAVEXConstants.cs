namespace LORRAVEX.Model {
	/// <summary>Keys the program's model gives its connection objects.</summary>
	public static class LORRAVEXConstants {
		/// <summary>Router key of the connection object that carries the internet state (its category is that of the network in use).</summary>
		public const string tam = "OnlineState";
	}
}
