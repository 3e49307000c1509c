/*
 * Builds ready-to-show notification objects for connection, hotspot, service-login, volume and
 * network-device events. Each public static factory creates a new instance, fills its text
 * properties from numbered Q.B values and its icons from NotificationIconType, and returns it.
 * Nothing is cached or shared between calls, so callers get a fresh object every time. Only the
 * online and network factories branch on their input. The online one picks an icon from the
 * connection type, and the network one picks a subtype and gets its icon from GetImageForMessage.
 */
using System;
using System.Text;
using NotificationSystem;
using A;


namespace BELVOLIA {
	internal class NotificationCreator {

		/// <summary>
		/// The constructor is empty; every factory is static, so no instance is needed to use them.
		/// </summary>
		public NotificationCreator () {}


		/// <summary>
		/// Fills the info, command and hint texts. The OK-button icon goes on the hint rather than
		/// the command, and CommandImage stays unset.
		/// </summary>
		public static HotSpotSessionAliveErrNotification CreateHotSpotSessionAliveErrNotification () {
			HotSpotSessionAliveErrNotification bapSignedFailedNotification = new HotSpotSessionAliveErrNotification ();

			bapSignedFailedNotification.InfoString = Q.B (84418);
			bapSignedFailedNotification.InfoImage = NotificationIconType.Verbindungszustand_Ausserhalb_Datenverbindung_gestoert_BS_W;

			bapSignedFailedNotification.CommandString = Q.B (84596);

			bapSignedFailedNotification.HintString = Q.B (84629);
			bapSignedFailedNotification.HintImage = NotificationIconType.Push_botton_Ok_W;

			return bapSignedFailedNotification;
		}
		/// <summary>
		/// The four SELROLIA login factories below share one layout. Each uses the same Q.B(13221)
		/// lead text, a blank line made by two NewLine values, a variant-specific second part and
		/// the same command text Q.B(84799). Only the WizConnectionStartMode and the OK-button icon
		/// vary; this variant uses start mode 9 and the _W icon.
		/// </summary>
		public static SELROLIAServiceAuthenticationFailedNotification CreateSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification () {
			SELROLIAServiceAuthenticationFailedNotification exc = new SELROLIAServiceAuthenticationFailedNotification ();
			exc.WizConnectionStartMode = 9;
			exc.InfoString = Q.B (13221) + Environment.NewLine + Environment.NewLine + Q.B (13326);
			exc.CommandString = Q.B (84799);
			exc.CommandImage = NotificationIconType.Push_botton_Ok_W;
			return exc;
		}

		/// <summary>
		/// Same layout as the login-data variant, but with start mode 12 and the _R OK icon.
		/// </summary>
		public static SELROLIAServiceAuthenticationFailedNotification CreateSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification () {
			SELROLIAServiceAuthenticationFailedNotification exc = new SELROLIAServiceAuthenticationFailedNotification ();
			exc.WizConnectionStartMode = 12;
			exc.InfoString = Q.B (13221) + Environment.NewLine + Environment.NewLine + Q.B (13510);
			exc.CommandString = Q.B (84799);
			exc.CommandImage = NotificationIconType.Push_botton_Ok_R;
			return exc;
		}

		/// <summary>
		/// Same layout again, with start mode 11 and the _P OK icon.
		/// </summary>
		public static SELROLIAServiceAuthenticationFailedNotification CreateSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification () {
			SELROLIAServiceAuthenticationFailedNotification exc = new SELROLIAServiceAuthenticationFailedNotification ();
			exc.WizConnectionStartMode = 11;
			exc.InfoString = Q.B (13221) + Environment.NewLine + Environment.NewLine + Q.B (13648);
			exc.CommandString = Q.B (84799);
			exc.CommandImage = NotificationIconType.Push_botton_Ok_P;
			return exc;
		}

		/// <summary>
		/// Returns SELROLIAServiceBandwidthLoginFailedNotification rather than the
		/// authentication-failed type, with start mode 14 and the _BA icon. The text layout matches
		/// the other three login factories.
		/// </summary>
		public static SELROLIAServiceBandwidthLoginFailedNotification CreateSELROLIAServiceAuthFailedUnauthorizedBandbreitenLoginNotification () {
			SELROLIAServiceBandwidthLoginFailedNotification exc = new SELROLIAServiceBandwidthLoginFailedNotification ();
			exc.WizConnectionStartMode = 14;
			exc.InfoString = Q.B (13221) + Environment.NewLine + Environment.NewLine + Q.B (13792);
			exc.CommandString = Q.B (84799);
			exc.CommandImage = NotificationIconType.Push_botton_Ok_BA;
			return exc;
		}

		/// <summary>
		/// Sets only the info text, the command text and an OK icon; header and info image keep
		/// their defaults.
		/// </summary>
		public static SELROLIAServicesNotification CreateSELROLIAServicesNotification () {
			SELROLIAServicesNotification selroliaServicesNotification = new SELROLIAServicesNotification ();
			selroliaServicesNotification.InfoString = Q.B (84890);
			selroliaServicesNotification.CommandString = Q.B (85122);
			selroliaServicesNotification.CommandImage = NotificationIconType.Push_botton_Ok_W;
			return selroliaServicesNotification;
		}


		/// <summary>
		/// Sets a header, an info text with the _W hotspot-usage icon and a command text;
		/// CommandImage is not set.
		/// </summary>
		public static SELROLIAApollo_VolumeNotification CreateSELROLIAApollo_Volume_StepDownNotification () {
			SELROLIAApollo_VolumeNotification selroliaApollo_VolumeNotification = new SELROLIAApollo_VolumeNotification ();
			selroliaApollo_VolumeNotification.HeaderString = Q.B (85219);
			selroliaApollo_VolumeNotification.InfoString = Q.B (85272);
			selroliaApollo_VolumeNotification.InfoImage = NotificationIconType.Hinweis_zur_HotSpot_Nutzung_W;
			selroliaApollo_VolumeNotification.CommandString = Q.B (85514);
			return selroliaApollo_VolumeNotification;
		}


		public static SELROLIAApollo_VolumeNotification CreateSELROLIAApollo_Volume_SpeedWarningNotification (int usedPerc) {
			// The remaining percentage is 100 minus usedPerc, with no clamping. For example,
			// usedPerc 80 gives "20" and usedPerc 105 gives "-5".
			string restPerc = (100-usedPerc).ToString ();
			SELROLIAApollo_VolumeNotification selroliaApollo_VolumeNotification = new SELROLIAApollo_VolumeNotification ();
			selroliaApollo_VolumeNotification.HeaderString = Q.B (85575);
			selroliaApollo_VolumeNotification.InfoImage = NotificationIconType.Hinweis_zur_HotSpot_Nutzung_R;
			// The number sits between two fixed Q.B parts, so the text reads prefix, then
			// remaining percentage, then suffix.
			selroliaApollo_VolumeNotification.InfoString = Q.B (48671) + restPerc + Q.B (85646);
			selroliaApollo_VolumeNotification.CommandString = Q.B (85673);
			return selroliaApollo_VolumeNotification;
		}

		/// <summary>
		/// The hotspot factories with and without credentials share the info text, the info icon
		/// and the don't-show-again checkbox text. Only the command text and the command icon
		/// differ.
		/// </summary>
		public static HotSpotWithoutCredentialsNotification CreateHotSpotWithoutCredentialsNotification () {
			HotSpotWithoutCredentialsNotification selroliaHotSpotWithoutCredentialsNotification = new HotSpotWithoutCredentialsNotification ();
			selroliaHotSpotWithoutCredentialsNotification.CommandString = Q.B (85716);
			selroliaHotSpotWithoutCredentialsNotification.CommandImage = NotificationIconType.Push_botton_HotSpot_anmelden_R;
			selroliaHotSpotWithoutCredentialsNotification.InfoString = Q.B (85787);
			selroliaHotSpotWithoutCredentialsNotification.InfoImage = NotificationIconType.Verbindungszustand_WLAN_Verbunden_BS_BM;
			selroliaHotSpotWithoutCredentialsNotification.CheckBoxDoNotShowAgainText = Q.B (85874);
			return selroliaHotSpotWithoutCredentialsNotification;
		}

		public static HotSpotWithCredentialsNotification CreateHotSpotWithCredentialsNotification () {
			HotSpotWithCredentialsNotification selroliaHotSpotWithCredentialsNotification = new HotSpotWithCredentialsNotification ();
			selroliaHotSpotWithCredentialsNotification.CommandString = Q.B (85943);
			selroliaHotSpotWithCredentialsNotification.CommandImage = NotificationIconType.Hinweis_zum_Netzstatus_IB_BM;
			selroliaHotSpotWithCredentialsNotification.InfoString = Q.B (85787);
			selroliaHotSpotWithCredentialsNotification.InfoImage = NotificationIconType.Verbindungszustand_WLAN_Verbunden_BS_BM;
			selroliaHotSpotWithCredentialsNotification.CheckBoxDoNotShowAgainText = Q.B (85874);
			return selroliaHotSpotWithCredentialsNotification;
		}

		/// <summary>
		/// Sets only the header; info, command and images keep their defaults.
		/// </summary>
		public static OnlineNotification CreateOnlineNotification4Undefined () {
			OnlineNotification onlineNotification;
			onlineNotification = new OnlineNotification ();
			onlineNotification.HeaderString = Q.B (4914);
			return onlineNotification;
		}


		/// <summary>
		/// CommandImage is set in every case. When inetConnInfo is null, nothing else is set, so
		/// header, command text, info text and info image stay at their defaults.
		/// </summary>
		public static OnlineNotification CreateOnlineNotification4Online (MVShared.Model.InternetConnectionInfoContainer inetConnInfo) {
			OnlineNotification onlineNotification;
			onlineNotification = new OnlineNotification ();
			onlineNotification.CommandImage = NotificationIconType.Hinweis_zum_Netzstatus_IB_BM;

			if (inetConnInfo != null) {
				onlineNotification.HeaderString = Q.B (85974);
				onlineNotification.CommandString = Q.B (86045);

				// InfoImage is chosen by connection type. A null type, or any type other than
				// Ethernet, WLAN or VPN, leaves it unset. For WLAN, IsTHotSpot picks between the
				// two WLAN-connected icons.
				if (inetConnInfo.Type != null) {
					switch (inetConnInfo.Type) {
						case Welvetro.MInfraIS2.Info.ConnectionType.Ethernet:
							onlineNotification.InfoImage = NotificationIconType.Verbindungszustand_2_LAN_BS_BM;
							break;
						case Welvetro.MInfraIS2.Info.ConnectionType.WLAN:
							if (inetConnInfo.IsTHotSpot) {
								onlineNotification.InfoImage = NotificationIconType.Verbindungszustand_WLAN_Verbunden_BS_BM;
							} else {
								onlineNotification.InfoImage = NotificationIconType.Verbindungszustand_WLAN_2_Verbunden_BS_BM;
							}
							break;
						case Welvetro.MInfraIS2.Info.ConnectionType.VPN:
							onlineNotification.InfoImage = NotificationIconType.Verbindungszustand_VPN_BS_BM;
							break;
					}
				}


				// Q.B(86094) serves as a composite format string with the connection name as
				// argument {0}. When there is no name, a fixed fallback text is used instead.
				if (inetConnInfo.Name != null) {
					StringBuilder builder;
					builder = new StringBuilder ();
					builder.AppendFormat (Q.B (86094), inetConnInfo.Name);
					onlineNotification.InfoString = builder.ToString ();
				} else {
					onlineNotification.InfoString = Q.B (86149);
				}
			}

			return onlineNotification;
		}


		/// <summary>
		/// Creates the subtype that matches messageType. Device is built from the GUID alone, while
		/// Share and Printer also receive name, so name has no effect for devices. Each subtype
		/// gets its own singular and plural friendly names.
		/// </summary>
		public static NetworkNotification CreateNetworkNotification (NetworkNotificationType messageType, Guid cMIOBBaseGuid, string name) {
			NetworkNotification netNot;
			switch (messageType) {

				case NetworkNotificationType.Device:
					DeviceNotification deviceMessage;
					deviceMessage = new DeviceNotification (cMIOBBaseGuid);
					deviceMessage.MessageTypeFriendlyNameSingular = Q.B (86182);
					deviceMessage.MessageTypeFriendlyNamePlural = Q.B (86221);
					netNot = deviceMessage;
					break;

				case NetworkNotificationType.Share:
					ShareNotification shareMessage;
					shareMessage = new ShareNotification (cMIOBBaseGuid, name);
					shareMessage.MessageTypeFriendlyNameSingular = Q.B (86260);
					shareMessage.MessageTypeFriendlyNamePlural = Q.B (86287);
					netNot = shareMessage;
					break;

				case NetworkNotificationType.Printer:
					PrinterNotification printerMessage;
					printerMessage = new PrinterNotification (cMIOBBaseGuid, name);
					printerMessage.MessageTypeFriendlyNameSingular = Q.B (86316);
					printerMessage.MessageTypeFriendlyNamePlural = Q.B (86343);
					netNot = printerMessage;
					break;
				default:
					netNot = null;
					break;
			}
			// The icon is assigned after the switch through GetImageForMessage, so the
			// type-to-icon mapping lives in one method.
			netNot.Image = GetImageForMessage (messageType);
			return netNot;
		}


		/// <summary>
		/// Maps each network notification type to its icon. The return type is nullable so that
		/// types without an icon yield null.
		/// </summary>
		private static NotificationIconType? GetImageForMessage (NetworkNotificationType messageType) {
			switch (messageType) {
				case NetworkNotificationType.Device:
					return NotificationIconType.Meldung_von_einstellungsbedurftigem_Rechner;
				case NetworkNotificationType.Share:
					return NotificationIconType.Freigabe_Meldung_BS;
				case NetworkNotificationType.Printer:
					return NotificationIconType.Hinweis_von_einstellungsbeduerftigem_Drucker_Scanner;
				default:
					return null;
			}
		}
	}
}
