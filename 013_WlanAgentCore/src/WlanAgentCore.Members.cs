namespace WlanAgentCore
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;

	using Welvetro.MInfraIS2;
	using Welvetro.MInfraIS2.Info;
	using Welvetro.MSystemHlp;
	using Welvetro.MSystemHlp.Container;
	using Welvetro.MSystemHlp.OS;
	using Welvetro.MSystemHlp.WLAN;
	using MInfraIS2Agents;

	/// <summary>
	/// Stand-in for the WLAN agent's hidden string table (the maker's obfuscated strings): it does
	/// not decode them and answers each id with the placeholder "#" + id.
	/// </summary>
	internal sealed partial class ResourceLoader
	{
		internal static string bk(int id)
		{
			return "#" + id.ToString();
		}
	}

	internal sealed partial class StreamUtil
	{
		/// <summary>
		/// Reads a stream to its end; a missing stream gives null.
		/// </summary>
		internal static byte[] bq(Stream stream)
		{
			if (stream == null)
				return null;
			using (MemoryStream copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}
	}

	/// <summary>
	/// The WLAN scan through Native WiFi: every round triggers a scan of the interface, then reports
	/// the access points seen, the stored profiles and the current connection. Rounds follow each
	/// other after the delays of scanDelays (the last one repeating), at once on a forced refresh;
	/// a stop or abort ends the scan. Windows XP (no Native WiFi) is reported as not supported.
	/// </summary>
	internal sealed partial class WlanScanner
	{
		private const int ScanSettleTime = 4000;
		private const int StopIndex = 0;
		private const int ScanIndex = 1;
		private const int AbortIndex = 2;

		internal void Run()
		{
			isActive = true;
			signalEvents = new AutoResetEvent[] { agentCore.GetStopEvent(), agentCore.GetScanEvent(), agentCore.GetAbortEvent() };
			wlanApi = new WlanApiHelper();
			try
			{
				if (!agentCore.IsWindowsVista())
				{
					RaiseError(SystemErrorCodes.ERROR_NOT_SUPPORTED);
					return;
				}
				SystemErrorCodes ret = wlanApi.WlanOpen();
				if (ret != SystemErrorCodes.ERROR_SUCCESS)
				{
					RaiseError(ret);
					return;
				}
				int round = 0;
				while (true)
				{
					if (ScanRound() != WlanScannerMsg.NoMsg)
						return;
					round = Math.Min(round + 1, scanDelays.Length - 1);
					WlanScannerMsg msg = Wait(scanDelays[round] + scanTimeouts[round] / 8);
					if (msg == WlanScannerMsg.Abort)
						return;
				}
			}
			catch (DllNotFoundException)
			{
				RaiseError(SystemErrorCodes.ERROR_NOT_SUPPORTED);
			}
			finally
			{
				if (wlanApi.IsWlanOpen)
					wlanApi.WlanClose();
				scanState = WlanScanState.Idle;
				isActive = false;
			}
		}

		private WlanScannerMsg ScanRound()
		{
			Guid guid = agentCore.GetInterfaceGuid();
			scanState = WlanScanState.Scanning;
			wlanApi.WlanScan(guid);
			WlanScannerMsg msg = Wait(ScanSettleTime);
			if (msg == WlanScannerMsg.Abort)
				return msg;
			WlanBssidEntryEx[] bssids;
			SystemErrorCodes ret = wlanApi.WlanGetNetworkBssList(guid, out bssids);
			if (ret == SystemErrorCodes.ERROR_SUCCESS)
				Raise(BssidListReceived, new BssidListEventArgs(bssids.Length > 0, null, bssids));
			else
				RaiseError(ret);
			WLanProfileEx[] profiles;
			if (wlanApi.WlanGetProfileList(guid, out profiles) == SystemErrorCodes.ERROR_SUCCESS)
			{
				foreach (WLanProfileEx p in profiles)
				{
					WLanProfile content;
					if (wlanApi.WlanGetProfile(guid, p.Name, out content) == SystemErrorCodes.ERROR_SUCCESS)
						p.Profile = content;
				}
				Raise(ProfilesReceived, new ProfileListEventArgs(profiles));
			}
			WlanConnectionAttributes? attributes;
			wlanApi.WlanQueryCurrentConnection(guid, out attributes);
			Raise(ConnectionChanged, new ConnectionEventArgs(attributes));
			scanState = WlanScanState.Idle;
			return WlanScannerMsg.NoMsg;
		}

		private WlanScannerMsg Wait(int milliseconds)
		{
			int index = WaitHandle.WaitAny(signalEvents, milliseconds, false);
			if (index == StopIndex || index == AbortIndex)
				return WlanScannerMsg.Abort;
			return index == ScanIndex ? WlanScannerMsg.ForceRefresh : WlanScannerMsg.NoMsg;
		}

		private void RaiseError(SystemErrorCodes code)
		{
			Raise(ErrorOccurred, new ErrorEventArgs(code));
		}

		private static void Raise<T>(GenericEventHandler<T> handler, T args)
		{
			if (handler != null)
				handler(args);
		}
	}

	/// <summary>
	/// The WLAN agent's work: StartWLanScan runs the WlanScanner on a worker thread; the access
	/// points it reports go into the CMIOB_WLanBssid records of the adapter, the profiles into its
	/// CMIOB_WLanProfile records. Pause keeps the thread but skips writing, Abort and Cleanup end it.
	/// </summary>
	internal sealed partial class WlanAgent
	{
		private const int StopTimeout = 5000;
		private readonly FootprintMethodes footprints = new FootprintMethodes();
		private bool isVista;

		#region IWlanAgentCore

		public bool IsWindowsVista()
		{
			return isVista;
		}

		public int GetPrio()
		{
			return Priority.Prio;
		}

		public Guid GetInterfaceGuid()
		{
			return InterfaceGuid;
		}

		public string GetShortSessionId()
		{
			return shortSessionId;
		}

		public AutoResetEvent GetStopEvent()
		{
			return StopEvent;
		}

		public AutoResetEvent GetScanEvent()
		{
			return ScanEvent;
		}

		public AutoResetEvent GetAbortEvent()
		{
			return AbortEvent;
		}

		#endregion

		internal AgentReturn Init()
		{
			dbWorker.StartManagMIOBs(string.Format("WLan-WrkDbs[{0}]", shortSessionId));
			StopEvent = new AutoResetEvent(false);
			ScanEvent = new AutoResetEvent(false);
			AbortEvent = new AutoResetEvent(false);
			callingAgent.SetState(AgentState.Init);
			return AgentReturn.OK;
		}

		internal AgentReturn Cleanup()
		{
			StopWorker(StopEvent);
			dbWorker.StopManagMIOBs();
			callingAgent.SetState(AgentState.Stopped);
			return AgentReturn.OK;
		}

		internal void ChangePrio(AgentPrio prio)
		{
			Priority = prio;
			callingAgent.SetPrioSuccess(prio);
		}

		internal AgentReturn Pause()
		{
			IsPaused = true;
			callingAgent.SetState(AgentState.Paused);
			return AgentReturn.OK;
		}

		internal AgentReturn Resume()
		{
			IsPaused = false;
			ScanEvent.Set();
			callingAgent.SetState(AgentState.Running);
			return AgentReturn.OK;
		}

		internal AgentReturn Abort()
		{
			StopWorker(AbortEvent);
			callingAgent.SetState(AgentState.Init);
			return AgentReturn.OK;
		}

		internal Footprint GetFootprintTable(int label)
		{
			return footprints.GetCompleteFootprint(label);
		}

		/// <summary>
		/// A running agent whose worker has ended goes back to Init.
		/// </summary>
		internal StateChange GetAlive(StateChange state)
		{
			Thread worker = workerThread;
			if (AgentState.Running == state.actState && (worker == null || !worker.IsAlive))
			{
				callingAgent.SetState(AgentState.Init);
				state.actState = AgentState.Init;
			}
			return state;
		}

		internal AgentReturn StartWLanScan(AgentPrio prio, Guid guid, bool bVista, string deviceID, string deviceName)
		{
			lock (scanLock)
			{
				Priority = prio;
				InterfaceGuid = guid;
				isVista = bVista;
				AdapterDeviceId = deviceID;
				adapterDeviceName = deviceName;
				IsPaused = false;
				scanner = new WlanScanner(this);
				scanner.BssidListReceived += OnBssidList;
				scanner.ProfilesReceived += OnProfiles;
				scanner.ErrorOccurred += OnError;
				scanner.ConnectionChanged += OnConnection;
				workerThread = new Thread(scanner.Run);
				workerThread.Name = "WlanScanner " + shortSessionId;
				workerThread.IsBackground = true;
				workerThread.Start();
			}
			callingAgent.SetState(AgentState.Running);
			return AgentReturn.OK;
		}

		/// <summary>
		/// A round at once.
		/// </summary>
		internal void ForceProfileRefresh(Guid guid, string profile)
		{
			ProfileName = profile;
			AutoResetEvent scan = ScanEvent;
			if (guid == InterfaceGuid && scan != null)
				scan.Set();
		}

		/// <summary>
		/// A connected adapter is scanned again at once.
		/// </summary>
		internal void SignalAdapterState(AdapterStateValues state)
		{
			adapterState = state;
			AutoResetEvent scan = ScanEvent;
			if (AdapterStateValues.Connected == state && scan != null)
				scan.Set();
		}

		/// <summary>
		/// Dispose: the worker ends.
		/// </summary>
		private void StopTimersAndWorker()
		{
			if (startScanTimer != null)
				startScanTimer.Dispose();
			if (refreshTimer != null)
				refreshTimer.Dispose();
			StopWorker(StopEvent);
		}

		/// <summary>
		/// Dispose: the references go.
		/// </summary>
		private void ReleaseReferences()
		{
			scanner = null;
			database = null;
			callingAgent = null;
		}

		private void StopWorker(AutoResetEvent signal)
		{
			Thread worker;
			lock (scanLock)
			{
				worker = workerThread;
				workerThread = null;
			}
			if (worker == null)
				return;
			if (signal != null)
				signal.Set();
			worker.Join(StopTimeout);
		}

		private void OnError(WlanScanner.ErrorEventArgs e)
		{
			OutputHelper.WriteLine("WLan " + shortSessionId + ": " + e.ErrorCode);
		}

		/// <summary>
		/// The SSIDs of the adapter's current BSS list; a profile of one of them is available.
		/// </summary>
		private volatile List<string> currentSsids = new List<string>();

		/// <summary>
		/// Whether the SSID is among the hotspot SSIDs the client handed the service, and how it
		/// logs in: WISPr, else manually (None).
		/// </summary>
		private static bool IsHotspot(string ssid, out WlanHotspotAuthentication auth)
		{
			ServiceState state = SrvManager.MInfraIS2Server.SrvManag.GetServiceState();
			auth = WlanHotspotAuthentication.None;
			if (ContainsSsid(state.HotspotSsidsWhispr, ssid))
			{
				auth = WlanHotspotAuthentication.Whispr;
				return true;
			}
			return ContainsSsid(state.HotspotSsidsManual, ssid);
		}

		private static bool ContainsSsid(Dictionary<string, List<string>> providers, string ssid)
		{
			if (providers == null || string.IsNullOrEmpty(ssid))
				return false;
			foreach (List<string> ssids in providers.Values)
				if (ssids != null && ssids.Contains(ssid))
					return true;
			return false;
		}

		private static WL802Dot11EcryptType EncryptTypeOf(Dot11CipherAlgorithm cipher)
		{
			switch (cipher)
			{
				case Dot11CipherAlgorithm.CCMP:
					return WL802Dot11EcryptType.aes_ccm;
				case Dot11CipherAlgorithm.TKIP:
					return WL802Dot11EcryptType.tkip;
				case Dot11CipherAlgorithm.WEP:
					return WL802Dot11EcryptType.other_wep;
				default:
					return WL802Dot11EcryptType.none;
			}
		}

		private void OnBssidList(WlanScanner.BssidListEventArgs e)
		{
			List<string> ssids = new List<string>();
			if (e.WlanBssids != null)
				foreach (WlanBssidEntryEx entry in e.WlanBssids)
					ssids.Add(entry.Ssid);
			currentSsids = ssids;
			if (IsPaused || !e.HasResults || e.WlanBssids == null)
				return;
			string deviceID = AdapterDeviceId;
			foreach (WlanBssidEntryEx entry in e.WlanBssids)
			{
				WlanHotspotAuthentication auth;
				MACAddress bssid = new MACAddress(entry.Bssid);
				using (DBCMIOBTransactions2<CMIOB_WLanBssid>.LockTable(bssid.ToString() + deviceID, shortSessionId))
				{
					CMIOB_WLanBssid record = database.GetOrCreateCMIOB_WLanBssid(bssid, deviceID);
					if (record == null)
						continue;
					record.Ssid = entry.Ssid;
					record.SsidUnknown = string.IsNullOrEmpty(entry.Ssid);
					record.DeviceID = deviceID;
					record.DeviceName = adapterDeviceName;
					record.AdapterGuid = InterfaceGuid;
					record.Rssi = entry.Rssi;
					record.ChannelList = new int[] { entry.Channel };
					record.EncryptType = EncryptTypeOf(entry.Cipher);
					record.IsWPSAvailable = entry.IsWpsAvailable;
					record.IsHotspot = IsHotspot(entry.Ssid, out auth);
					record.HotspotAuth = auth;
					record.Visibility = Visibility.Detected;
					dbWorker.InfoCMIOB_WLanBssidChange(record);
				}
			}
		}

		private void OnProfiles(WlanScanner.ProfileListEventArgs e)
		{
			if (IsPaused || e.Profiles == null)
				return;
			string deviceID = AdapterDeviceId;
			foreach (WLanProfileEx p in e.Profiles)
			{
				WlanHotspotAuthentication auth;
				using (DBCMIOBTransactions2<CMIOB_WLanProfile>.LockTable(p.Name + deviceID, shortSessionId))
				{
					CMIOB_WLanProfile record = database.GetOrCreateCMIOB_WLanProfile(p.Name, deviceID);
					if (record == null)
						continue;
					record.DeviceID = deviceID;
					record.DeviceName = adapterDeviceName;
					record.DeviceGUID = InterfaceGuid;
					record.ProfilePosition = p.Position;
					record.ProfileFlags = p.Flags;
					if (p.Profile != null)
					{
						record.SSID = p.Profile.SSID;
						record.ConnectionType = p.Profile.ConnectionType;
						record.ConnectionMode = p.Profile.ConnectionMode;
						record.Authentication = p.Profile.Authentication;
						record.Encryption = p.Profile.Encryption;
						record.KeyIndex = p.Profile.KeyIndex;
						record.SharedKeyProtected = p.Profile.SharedKeyProtected;
						record.NonBroadcast = p.Profile.NonBroadcast;
						record.AccessFlags = p.Profile.AccessFlags;
					}
					record.Availability = record.SSID != null && currentSsids.Contains(record.SSID);
					record.IsHotspot = IsHotspot(record.SSID, out auth);
					record.HotspotAuth = auth;
					record.Visibility = Visibility.Detected;
					dbWorker.InfoCMIOB_WLanProfileChange(record);
				}
			}
		}

		/// <summary>
		/// The BSSID of the adapter's WLAN connection the last round reported, null when none.
		/// </summary>
		private MACAddress connectedBssid;

		/// <summary>
		/// The adapter's current WLAN connection, keyed by its BSSID, reads connected; the
		/// connection of the BSSID before it (after a disconnect or a move to another access
		/// point) reads disconnected.
		/// </summary>
		private void OnConnection(WlanScanner.ConnectionEventArgs e)
		{
			if (IsPaused)
				return;
			string deviceID = AdapterDeviceId;
			WlanConnectionAttributes? attributes = e.ConnectionAttributes;
			MACAddress bssid = null;
			if (attributes.HasValue && attributes.Value.isState == WlanInterfaceState.Connected && attributes.Value.dot11Bssid != null)
				bssid = new MACAddress(attributes.Value.dot11Bssid);
			MACAddress last = connectedBssid;
			if (last != null && !last.Equals(bssid))
				UpdateConnection(last, deviceID, WlanConnectionState.Disconnected, null);
			if (bssid != null)
				UpdateConnection(bssid, deviceID, WlanConnectionState.Connected, attributes.Value.strProfileName);
			connectedBssid = bssid;
		}

		private void UpdateConnection(MACAddress bssid, string deviceID, WlanConnectionState state, string profile)
		{
			string id = bssid.ToString();
			using (DBCMIOBTransactions2<CMIOB_Connection>.LockTable(CMIOB_Connection.ComputeMD5Hash(ConnectionType.WLAN, id), shortSessionId))
			{
				CMIOB_Connection connection = state == WlanConnectionState.Connected
					? database.GetOrCreateCMIOB_Connection(ConnectionType.WLAN, id)
					: database.FindCMIOB_Connection(ConnectionType.WLAN, id);
				if (connection == null)
					return;
				connection.WLANConnectedState = state;
				connection.WLANorRtrDeviceID = deviceID;
				connection.AdapterGUID = InterfaceGuid;
				connection.WLANBSSID_Key = bssid;
				if (profile != null)
					connection.WLANProfile = profile;
				CMIOB_WLanBssid seen = database.FindCMIOB_WLanBssid(bssid, deviceID);
				if (seen != null)
				{
					connection.WLANSSID = seen.Ssid;
					connection.WLANRssi = seen.Rssi;
				}
				dbWorker.InfoCMIOB_ConnectionChange(connection);
			}
		}
	}
}
