/*
 * Declares two local helper types. ScanStartParams passes a name and a signal sink straight to
 * ThreadScannerStartParams, and KnownDeviceNames holds string constants.
 */
namespace UPnPAgent.Internal
{
	internal sealed class ScanStartParams : MInfraIS2Agents.Scan.ThreadScannerStartParams
	{
		internal ScanStartParams(string name, MInfraIS2Agents.Scan.IThreadScannerSignals signals)
			: base(name, signals)
		{
		}
	}

	/// <summary>
	/// The constants are private, so only code inside this class can use them; they name device
	/// models, a manufacturer and generic base station and adapter labels.
	/// </summary>
	internal sealed class KnownDeviceNames
	{
		const string FritzBox = "FRITZ!Box";
		const string FritzBoxFonWlan7390 = "FRITZ!Box Fon WLAN 7390";
		const string FritzBoxFonWlan7270 = "FRITZ!Box Fon WLAN 7270";
		const string FritzBoxFonWlan7170 = "FRITZ!Box Fon WLAN 7170";
		const string FritzBoxWlan3270 = "FRITZ!Box WLAN 3270";
		const string FritzBoxWlan3170 = "FRITZ!Box WLAN 3170";
		const string TelekomManufacturer = "Deutsche Telekom AG";
		const string SpeedportW102Bridge = "Speedport W102 Bridge";
		const string WlanBaseStation = "WLAN-Basisstation";
		const string WlanAdapter = "WLAN-Adapter";
	}
}
