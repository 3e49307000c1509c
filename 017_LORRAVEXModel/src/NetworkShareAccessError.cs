namespace LORRAVEX.Model {
	/// <summary>
	/// Why a network share of another computer could not be opened.
	/// </summary>
	public enum NetworkShareAccessError {
		ErrorUnknown,
		ErrorUserNotLoggedIn,
		ErrorLoginToNetworkShareFailed,
		ErrorLoginToNetworkShareFailedPasswordInvalid
	}
}
