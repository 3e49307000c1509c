using System;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Internet state.
	/// </summary>
	[Serializable]
	public enum EINETSTATE
		: int
		{
			/// <summary>
			/// Unknown state, communication problem with router.
			/// </summary>
			UNKNOWN = 8,
			/// <summary>
			/// Internet works.
			/// </summary>
			INETCONNECTED = 7,
			/// <summary>
			/// After disconnection from Internet.
			/// </summary>
			INETOFFLINE = 6,
			/// <summary>
			/// Internet access via PPP protocol is blocked. 
			/// </summary>
			INETBLOCKED = 5,
			/// <summary>
			/// The server responded "NO DSL" for an sufficiently long time. 
			/// </summary>
			NODSLACCESS = 4,
			/// <summary>
			/// DSL works, but with non-DSL AccData (USB pre-activation with PK 0110), 
			/// the authentication does fail, and the LED doesn't flash. 
			/// </summary>
			BROKENACCESSDATA = 1,
			/// <summary>
			/// No valid Access Data available.
			/// </summary>
			NOACCESSDATA = 0,
		}

	/// <summary>
	/// Result code of the TAgent.DoAction() call
	/// </summary>
	[Serializable]
	public enum E_ACTIONRESULT
		: int
		{
			/// <summary>
			/// Action is carried out by the user.
			/// </summary>
			USERBREAK = 9,
			/// <summary>
			/// A connection could not be established to the SOAP server, because an abort was initiated by the server.
			/// </summary>
			CLIENTEXCEPTION = 8,
			/// <summary>
			/// Unathorized element error. 
			/// </summary>
			AUTHORIZATION_ERROR = 7,
			/// <summary>
			/// The only distinguished thing from CLIENTERROR: 
			/// It is thrown by the HttpsClientWrapper when GetResponse call needs to be inside try-catch block, although isn't. 
			/// </summary>
			INVALIDOPERATIONEXEPTION = 6,
			/// <summary>
			/// The only distinguished thing from CLIENTERROR: 
			/// It is thrown by the HttpsClientWrapper when GetResponse call needs to be inside try-catch block, although isn't.
			/// </summary>
			PROTOCOLVIOLATIONEXEPTION = 5,
			/// <summary>
			/// The only distinguished thing from CLIENTERROR: 
			/// It is thrown by the HttpsClientWrapper when GetResponse call needs to be inside try-catch block, although isn't.
			/// </summary>
			WEBEXCEPTIONNOSOAPFAULTPACKET = 4,
			/// <summary>
			/// Empty calll response from router.
			/// </summary>
			EXPECTEDVALUENOTFOUND = 3,
			/// <summary>
			/// No complete addressing information of the router is available.
			/// </summary>
			CLIENTERROR = 2,
			/// <summary>
			/// Transport route to server is ruined.
			/// </summary>
			CPEERROR = 1,
			/// <summary>
			/// Success of the calllled operation.
			/// </summary>
			OK = 0,
			SUCCESS = OK,
			ACTIONRESULT_SUCCESS = OK,
			/// <summary>Spellings of the router page: the router refused the password; the router answered with a TR-064 error code.</summary>
			CFGMANAGER_ERROR = AUTHORIZATION_ERROR,
			E_FATAL_ERROR = CPEERROR,
		}

	/// <summary>
	/// Connection status of the router.
	/// </summary>
	[Serializable]
	public enum E_CONNECTION_STATUS
		: int
		{
			/// <summary>
			/// Unknown state, communication problem with router.
			/// </summary>
			UNKNOWN = 7,
			/// <summary>
			/// After disconnection from Internet.
			/// </summary>
			DISCONNECTED = 6,
			/// <summary>
			/// In process of disconnection from Internet.
			/// </summary>
			DISCONNECTING = 5,
			/// <summary>
			/// Disconnection is pending.
			/// </summary>
			PENDING_DISCONNECTED = 4,
			/// <summary>
			/// Internet works.
			/// </summary>
			CONNECTED = 3,
			/// <summary>
			/// Authentication is in progress.
			/// </summary>
			AUTHENTICATING = 2,
			/// <summary>
			/// Connection is being established.
			/// </summary>
			CONNECTING = 1,
			/// <summary>
			/// Invalid Access Data, Disconnect() called.
			/// </summary>
			UNCONFIGURED = 0,
		}

	/// <summary>
	/// Defintion of Last Connection Error.
	/// </summary>
	[Serializable]
	public enum E_PPP_LAST_CONNECTION_ERROR
		: int
		{
            /// <summary>
			/// Error X_PPP_LastConnectionError = 21 for DHCP.
			/// </summary>
			ERROR_IP_CONFIGURATION = 21,
            /// <summary>
			/// X_PPP_LastConnectionError = 20
			/// </summary>
			ERROR_TOO_MANY_LINE_ERRORS = 20,
			/// <summary>
			/// X_PPP_LastConnectionError = 19
			/// </summary>
			ERROR_UNSUPPORTED_BITSPERSECOND = 19,
			/// <summary>
			/// X_PPP_LastConnectionError = 18
			/// </summary>
			ERROR_LINE_BUSY = 18,
			/// <summary>
			/// X_PPP_LastConnectionError = 17
			/// </summary>
			ERROR_NO_ANSWER = 17,
			/// <summary>
			/// X_PPP_LastConnectionError = 16
			/// </summary>
			ERROR_NO_CARRIER = 16,
			/// <summary>
			/// X_PPP_LastConnectionError = 15
			/// </summary>
			ERROR_NO_DIALTONE = 15,
			/// <summary>
			/// X_PPP_LastConnectionError = 14
			/// </summary>
			ERROR_AUTHENTICATION_FAILURE = 14,
			/// <summary>
			/// X_PPP_LastConnectionError = 13
			/// </summary>
			ERROR_PASSWORD_EXPIRED = 13,
			/// <summary>
			/// X_PPP_LastConnectionError = 12
			/// </summary>
			ERROR_ACCOUNT_EXPIRED = 12,
			/// <summary>
			/// X_PPP_LastConnectionError = 11
			/// </summary>
			ERROR_ACCOUNT_DISABLED = 11,
			/// <summary>
			/// X_PPP_LastConnectionError = 10
			/// </summary>
			ERROR_RESTRICTED_LOGON_HOURS = 10,
			/// <summary>
			/// X_PPP_LastConnectionError = 9
			/// </summary>
			ERROR_SERVER_OUT_OF_RESOURCES = 9,
			/// <summary>
			/// X_PPP_LastConnectionError = 8
			/// </summary>
			ERROR_FORCED_DISCONNECT = 8,
			/// <summary>
			/// X_PPP_LastConnectionError = 7
			/// </summary>
			ERROR_IDLE_DISCONNECT = 7,
			/// <summary>
			/// X_PPP_LastConnectionError = 6
			/// </summary>
			ERROR_ISP_DISCONNECT = 6,
			/// <summary>
			/// X_PPP_LastConnectionError = 5
			/// </summary>
			ERROR_USER_DISCONNECT = 5,
			/// <summary>
			/// X_PPP_LastConnectionError = 4
			/// </summary>
			ERROR_BAD_PHONE_NUMBER = 4,
			/// <summary>
			/// X_PPP_LastConnectionError = 3
			/// </summary>
			ERROR_NOT_ENABLED_FOR_INTERNET = 3,
			/// <summary>
			/// At Start X_PPP_LastConnectionError = 2
			/// </summary>
			ERROR_COMMAND_ABORTED = 2,
			/// <summary>
			/// At Start X_PPP_LastConnectionError = 1
			/// </summary>
			ERROR_ISP_TIME_OUT = 1,
			/// <summary>
			/// At Start X_PPP_LastConnectionError = 0
			/// </summary>
			ERROR_NONE = 0,
			/// <summary>
			/// Coding error, we do not know this error
			/// </summary>
			ERROR_UNKNOWN = 22,
		}

	/// <summary>
	/// Defintion of Connection Trigger.
	/// </summary>
	[Serializable]
	public enum E_CONNECTION_TRIGGER
		: int
		{
			/// <summary>
			/// User can open or close an internet connection.
			/// </summary>
			MANUAL = 2,
			/// <summary>
			/// Internet connection is maintained automatically.
			/// </summary>
			ALWAYSON = 1,
			/// <summary>
			/// User calls Connect() method on the UTC and connection is maintained until Disconnect() is called.
			/// </summary>
			ONDEMAND = 0,
		}

	/// <summary>
	/// Types of action options that the router supports.
	/// </summary>
	[Serializable]
	public enum E_TRT_CONFIG_ACTIONS : int
		{
			/// <summary>
			/// Starts/ends configuration, to get Radio off render the router inactive/unavailable.
			/// </summary>
			START_END_CONFIGURATION = 64,
			/// <summary>
			/// Configuration of Radio ON/OFF support.
			/// </summary>
			SET_ENABLE              = 32,
			/// <summary>
			/// Configuration of What type of ad is used if the router sends a beacon.
			/// </summary>
			SET_BEACONADVERTISEMENT = 16,
			/// <summary>
			/// Configuration of encryption keys.
			/// </summary>
			SET_SECURITYKEYS        = 8,
			/// <summary>
			/// Configuration of beacons like WEP, WPA etc.
			/// </summary>
			SET_BEACONTYPE          = 4,
			/// <summary>
			/// Configuration of SSID.
			/// </summary>
			SET_SSID                = 2,
			/// <summary>
			/// No configuration will be done.
			/// </summary>
			NOTHING                 = 1,
			// Spellings of the wizard's router pages.
			ConfigurationFinished = START_END_CONFIGURATION, Enable = SET_ENABLE, BeaconAdvertisement = SET_BEACONADVERTISEMENT,
			SecurityKeys = SET_SECURITYKEYS, BeaconType = SET_BEACONTYPE, SSID = SET_SSID,
			RTR_CFG_ACTION_ENABLE = SET_ENABLE, RTR_CFG_ACTION_BEACON_ADVERTISEMENT = SET_BEACONADVERTISEMENT, RTR_CFG_ACTION_SSID = SET_SSID,
			RTR_CFG_ACTION_BEACON_TYPE = SET_BEACONTYPE, RTR_CFG_ACTION_SECURITY_PROPERTIES = SET_BEACONTYPE, RTR_CFG_ACTION_ENCRYPTION_KEY = SET_SECURITYKEYS,
		}
	/// <summary>
	/// Options of wireless encryption which the router supports.
	/// </summary>
	[Serializable]
	public enum E_WLAN_BEACON_TYPE
		: int
		{
			/// <summary>
			/// Unknown encryption.
			/// </summary>
			UNKNOWN = 5,
			/// <summary>
			/// Authentication included in beacon.
			/// </summary>
			WPAand11i = 4,
			/// <summary>
			/// The router won't send an authentication code in beacon.
			/// </summary>
			WPA2_11i  = 3,
			/// <summary>
			/// WPA encryption is activated.
			/// </summary>
			WPA       = 2,
			/// <summary>
			/// Basic encryption for wireless.
			/// </summary>
			BASIC     = 1,
			/// <summary>
			/// No secure wireless connection, data is not encrypted.
			/// </summary>
			NONE      = 0,
			// Spellings of the wizard's router pages.
			BEACON_TYPE_WLAN_OFF = NONE, RTR2_WLAN_BCT_NONE = NONE,
			Basic = BASIC, WEP = BASIC, BEACON_TYPE_WLAN_WEP128 = BASIC, RTR2_WLAN_BCT_BASIC = BASIC,
			WPA_PSK = WPA,
			WPA2_PSK = WPA2_11i, BEACON_TYPE_WLAN_WPA2 = WPA2_11i, BEACON_TYPE_WLAN_WPA2_GUEST = WPA2_11i, RTR2_WLAN_BCT_WPA2ONLY = WPA2_11i,
			WPA_WPA2 = WPAand11i, BEACON_TYPE_WLAN_WPA_WPA2 = WPAand11i, RTR2_WLAN_BCT_WPAEITHER = WPAand11i,
		}
}
