/*
 * Callback that starts a push notification update given new notification and icon version strings.
 */
namespace LORRAVEX.Model.INetAvailManager {

	public interface IPushInfoUpdateSignal {
		void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion);
	}
}
