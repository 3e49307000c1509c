using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Win32;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Process;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace MCommon
{
	// This to make the generic interface public to client applications, so that the client can subclass this to implement the callback methods
	/// <summary>
	/// Client callback object that handles CMIOB list changes. On Linux systems, this is only neccessary to have a up to date WifiAdapterList. On Windows it has no use at all
	/// </summary>
	/// <remarks>
	/// Subclass this interface implementation to handle the List changes, that are signaled by the infrastructure. The framework is ListSyncing-capable, which 
	/// means whenever it detects a list loss because of library call errors within the infrastructure, the complete list is resignaled by this interface implementation.
	/// In this case the application need to clear his list and do a full resync. Mostly, sooner or later the client will want to access the favored list in the 4GLib instance. If
	/// issuing a (e.g.) lib.UPnPDeviceList, a list signal gets triggered (because of accessing, which the framework is not aware of). If the list already has been synced, nothing
	/// will happen, else the framework clears the application list first and fill it up again.
	/// <para/>
	/// IMPORTANT is to set the <see cref="MInfraISConnectionInit.UseShadowLists"/> to true in the construction of the communication instance of the generic 4GLib interface.
	/// </remarks>
	
	public class MInfraISClientInfoCBImpl : IClientInfoCallback
	{
		/// <summary>
		/// For compatibility reasons with 4GLibraryCS. Querry the interface again for the lists
		/// </summary>
		/// <param name="info"></param>
		public void FillLists(IClientInfo info)
		{
			// Kept for compatibility with 4GLibraryCS. The shadow lists are filled on demand by
			// the Get*List methods instead.
			if (UseShadowLists)
			{ 
			}
		}
		/// <summary>
		/// Changed event handler of CMIOB_ComputerExtended list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_ComputerExtended>> InfoCMIOB_ComputerExtended_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_IPMac list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>> InfoCMIOB_IPMac_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_Adapter list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>> InfoCMIOB_Adapter_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_Connection list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_Connection>> InfoCMIOB_Connection_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_TR64Router list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_TR64Router>> InfoCMIOB_TR64Router_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_RASEntry list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_RASEntry>> InfoCMIOB_RASEntry_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_WLanBssid list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_WLanBssid>> InfoCMIOB_WLanBssid_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_WLanProfile list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_WLanProfile>> InfoCMIOB_WLanProfile_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_UPnPDevice list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_UPnPDevice>> InfoCMIOB_UPnPDevice_Changed;
		/// <summary>
		/// Changed event handler of CMIOB_MedienCenter list changes
		/// </summary>
		public event EventHandler<MISCBCustomEventArgs<CMIOB_MedienCenter>> InfoCMIOB_MedienCenter_Changed;
		/// <summary>
		/// Event handler of client command events (request insclient to return an error report, for instance)
		/// </summary>
		public event EventHandler<ClientCommandEventArgs> ClientCommand_Changed;
		/// <summary>
		/// Last known service state
		/// </summary>
		public ServiceState ServiceState { get; private set; }

		/// <summary>
		/// Event handler for Speedport firmware upgrades
		/// </summary>
		public event EventHandler<LEASpeedportFWUpgradeEventArgs> LEASpeedportFWUpgrade_Changed;

		/// <summary>
		/// Pattern shared by all InfoCMIOB_* callbacks. The watcher is told first that the service
		/// is alive, because any incoming notice counts as a sign of life. The shadow list is only
		/// updated when enabled. A container created here holds just the signalled objects until a
		/// Get*List call finds GotList false and fetches the full list.
		/// </summary>
		public void InfoCMIOB_ComputerExtended(SignalTyp Typ, CMIOB_ComputerExtended CMIOB_ComputerExtended)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				// The container is created lazily, because a change notice can arrive before the
				// application has ever requested this list.
				if (_ListComputerExtended == null) _ListComputerExtended = new ListCMIOBs<CMIOB_ComputerExtended>();
				_ListComputerExtended.Signal(CMIOB_ComputerExtended);
			}
			// The handler is copied to a local variable so that an unsubscribe on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			EventHandler<MISCBCustomEventArgs<CMIOB_ComputerExtended>> handler = this.InfoCMIOB_ComputerExtended_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_ComputerExtended>(CMIOB_ComputerExtended) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_Adapter(SignalTyp Typ, CMIOB_Adapter CMIOB_Adapter)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListAdapter == null) _ListAdapter = new ListCMIOBs<CMIOB_Adapter>();
				_ListAdapter.Signal(CMIOB_Adapter);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_Adapter>> handler = this.InfoCMIOB_Adapter_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_Adapter>(CMIOB_Adapter) { SignalTyp = Typ });
			}
		}
	
		public void InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac CMIOB_IPMac)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListIPMac == null) _ListIPMac = new ListCMIOBs<CMIOB_IPMac>();
				_ListIPMac.Signal(CMIOB_IPMac);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_IPMac>> handler = this.InfoCMIOB_IPMac_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_IPMac>(CMIOB_IPMac) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection CMIOB_Connection)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListConnection == null) _ListConnection = new ListCMIOBs<CMIOB_Connection>();
				_ListConnection.Signal(CMIOB_Connection);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_Connection>> handler = this.InfoCMIOB_Connection_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_Connection>(CMIOB_Connection) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router CMIOB_TR64Router)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListTR64Router == null) _ListTR64Router = new ListCMIOBs<CMIOB_TR64Router>();
				_ListTR64Router.Signal(CMIOB_TR64Router);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_TR64Router>> handler = this.InfoCMIOB_TR64Router_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_TR64Router>(CMIOB_TR64Router) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry CMIOB_RASEntry)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListRASEntry == null) _ListRASEntry = new ListCMIOBs<CMIOB_RASEntry>();
				_ListRASEntry.Signal(CMIOB_RASEntry);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_RASEntry>> handler = this.InfoCMIOB_RASEntry_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_RASEntry>(CMIOB_RASEntry) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid CMIOB_WLanBssid)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListWLanBssid == null) _ListWLanBssid = new ListCMIOBs<CMIOB_WLanBssid>();
				_ListWLanBssid.Signal(CMIOB_WLanBssid);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_WLanBssid>> handler = this.InfoCMIOB_WLanBssid_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_WLanBssid>(CMIOB_WLanBssid) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile CMIOB_WLanProfile)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListWLanProfile == null) _ListWLanProfile = new ListCMIOBs<CMIOB_WLanProfile>();
				_ListWLanProfile.Signal(CMIOB_WLanProfile);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_WLanProfile>> handler = this.InfoCMIOB_WLanProfile_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_WLanProfile>(CMIOB_WLanProfile) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice CMIOB_UPnPDevice)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListUPnPDevice == null) _ListUPnPDevice = new ListCMIOBs<CMIOB_UPnPDevice>();
				_ListUPnPDevice.Signal(CMIOB_UPnPDevice);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_UPnPDevice>> handler = this.InfoCMIOB_UPnPDevice_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_UPnPDevice>(CMIOB_UPnPDevice) { SignalTyp = Typ });
			}
		}

		public void InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter CMIOB_MedienCenter)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (UseShadowLists)
			{
				if (_ListMedienCenter == null) _ListMedienCenter = new ListCMIOBs<CMIOB_MedienCenter>();
				_ListMedienCenter.Signal(CMIOB_MedienCenter);
			}
			EventHandler<MISCBCustomEventArgs<CMIOB_MedienCenter>> handler = this.InfoCMIOB_MedienCenter_Changed;
			if (handler != null)
			{
				handler(this, new MISCBCustomEventArgs<CMIOB_MedienCenter>(CMIOB_MedienCenter) { SignalTyp = Typ });
			}
		}

		/// <summary>
		/// The first ServiceState received is adopted as it is. Later ones are merged into it, so
		/// fields missing from a partial update keep their last known values.
		/// </summary>
		public void RequestAlive(ServiceState newServiceState)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			if (ServiceState == null)
				ServiceState = newServiceState;
			else
				ServiceState.Merge(newServiceState);
			// The IsAlive reply goes back only once ClientInfoClient has been assigned. Until
			// then, keep-alive requests are only recorded locally.
			if (ClientInfoClient != null)
				ClientInfoClient.Info.IsAlive(ClientInfoClient.ClientGuid);
		}

		/// <summary>
		/// Client must implement that for insclients
		/// </summary>
		/// <param name="Typ"></param>
		/// <param name="newServiceState"></param>
		public void InfoServiceState(SignalTyp Typ, ServiceState newServiceState)
		{
			// The watcher gets the new state before the local merge, even when that state is null.
			// A null state changes nothing locally.
			_IMInfraISSerivceWatcher.InfoServiceState(newServiceState);
			if (newServiceState != null)
			{
				if (ServiceState == null)
					ServiceState = newServiceState;
				else
					ServiceState.Merge(newServiceState);
			}
			// Counts as a sign of life only after the state has been handled.
			_IMInfraISSerivceWatcher.SignalRequestAlive();
		}


		/// <summary>
		/// The guid parameter is not passed on to the handlers. They receive only the command and
		/// its two parameters.
		/// </summary>
		public void ClientCommand(System.Guid guid, Welvetro.MInfraIS2.ClientCommand cmd, string param1, string param2)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			EventHandler<ClientCommandEventArgs> handler = this.ClientCommand_Changed;
			if (handler != null)
			{
				handler(this, new ClientCommandEventArgs(cmd, param1, param2));
			}
		}

		public void LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac)
		{
			_IMInfraISSerivceWatcher.SignalRequestAlive();
			EventHandler<LEASpeedportFWUpgradeEventArgs> handler = this.LEASpeedportFWUpgrade_Changed;
			if (handler != null)
			{
				handler(this, new LEASpeedportFWUpgradeEventArgs(progress, ec, res, mac));
			}
		}

		/// <summary>
		/// Related client infrastructure, needed to be set for the Implementation to be able to call an Alive() without recursive dependency
		/// </summary>
		public MInfraISClientInfo ClientInfoClient { get; set; }

		/// <summary>
		/// List container lock object
		/// </summary>
		private object _lockLists = new object();

		/// <summary>
		/// Constructor for internal package library use only
		/// </summary>
		/// <param name="watcher"></param>
		/// <param name="UseShadowLists"></param>
		internal MInfraISClientInfoCBImpl(IMInfraISSerivceWatcher watcher, bool UseShadowLists)
		{
			// The watcher is required. Every callback calls it without a null check.
			this._IMInfraISSerivceWatcher = watcher;
			this.UseShadowLists = UseShadowLists;
		}

		internal void SignalPowerEvent(PowerModes Mode)
		{
			_IMInfraISSerivceWatcher.SignalPowerEvent(Mode);
		}

		/// <summary>
		/// Called when the infrastructure detects a list loss. Every shadow list is emptied and
		/// signalled so that the application resyncs from scratch.
		/// </summary>
		internal void SyncListLost()
		{
			ClearAllListsWithSignals();
		}
		/// <summary>
		/// Readonly, so the watcher stays the same for the lifetime of the object.
		/// </summary>
		internal readonly IMInfraISSerivceWatcher _IMInfraISSerivceWatcher = null;

		// Shadow lists
		public readonly bool UseShadowLists;

		/// <summary>
		/// Each list stays null until its first signal or first Get*List call. A null field is what
		/// tells Get*List to fetch the complete list.
		/// </summary>
		private ListCMIOBs<CMIOB_ComputerExtended> _ListComputerExtended = null;
		private ListCMIOBs<CMIOB_IPMac> _ListIPMac = null;
		private ListCMIOBs<CMIOB_Adapter> _ListAdapter = null;
		private ListCMIOBs<CMIOB_Connection> _ListConnection = null;
		private ListCMIOBs<CMIOB_TR64Router> _ListTR64Router = null;
		private ListCMIOBs<CMIOB_RASEntry> _ListRASEntry = null;
		private ListCMIOBs<CMIOB_WLanBssid> _ListWLanBssid = null;
		private ListCMIOBs<CMIOB_WLanProfile> _ListWLanProfile = null;
		private ListCMIOBs<CMIOB_UPnPDevice> _ListUPnPDevice = null;
		private ListCMIOBs<CMIOB_MedienCenter> _ListMedienCenter = null;

		/// <summary>
		/// Sends one event per object of the given array, each marked SignalTyp.ListLost, so the
		/// application can drop every entry it holds. An empty array raises no events, and neither
		/// does a null handler. The handler is cloned first so that subscribers added or removed
		/// while the loop runs do not change who receives this batch.
		/// </summary>
		private void HandleListSIgnal<T>(T[] tList, EventHandler<MISCBCustomEventArgs<T>> eventHandler) where T : CMIOB_BaseOb, IDBHelper<T>
		{
			if (eventHandler != null)
			{
				EventHandler<MISCBCustomEventArgs<T>> handler = (EventHandler<MISCBCustomEventArgs<T>>)eventHandler.Clone();
				if (handler != null)
				{
					foreach (T CMOB in tList)
					{
						handler(this, new MISCBCustomEventArgs<T>(CMOB) { SignalTyp = SignalTyp.ListLost });
					}
				}
			}
		}

		/// <summary>
		/// Used on a list loss to empty every shadow list and tell the application about each
		/// object it held. Does nothing unless shadow lists are enabled. Signals are raised while
		/// _lockLists is held, so a handler that calls ClearAllListsWithSignals or ClearAllLists on
		/// another thread will wait until all lists have been signalled.
		/// </summary>
		public void ClearAllListsWithSignals()
		{
			if (UseShadowLists)
			{
				lock (_lockLists)
				{
					if (_ListComputerExtended != null)
					{
						// The field is set to null before any signal goes out. A handler that then
						// calls GetComputerExtendedList finds no container and fetches the
						// complete list again, instead of reading a half-cleared one.
						ListCMIOBs<CMIOB_ComputerExtended> listContainer = _ListComputerExtended;
						_ListComputerExtended = null;
						// Copy the entries before ClearList empties the container, so the objects
						// can still be passed to the handlers.
						CMIOB_ComputerExtended[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_ComputerExtended ob in tmpList)
						{
							// Each object is reset with DBInit and then marked Deleted, so the
							// receiver sees it as removed and not as an update.
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_ComputerExtended>(tmpList, this.InfoCMIOB_ComputerExtended_Changed);
					}
					if (_ListIPMac != null)
					{
						ListCMIOBs<CMIOB_IPMac> listContainer = _ListIPMac;
						_ListIPMac = null;
						CMIOB_IPMac[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_IPMac ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_IPMac>(tmpList, this.InfoCMIOB_IPMac_Changed);
					}
					if (_ListAdapter != null)
					{
						ListCMIOBs<CMIOB_Adapter> listContainer = _ListAdapter;
						_ListAdapter = null;
						CMIOB_Adapter[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_Adapter ob in tmpList)
						{
							ob.DBInit();
							// Adapters carry no Visibility flag here. Setting the state to 0 is
							// what marks them as gone.
							ob._AdapterState = 0;
						}
						this.HandleListSIgnal<CMIOB_Adapter>(tmpList, this.InfoCMIOB_Adapter_Changed);
					}
					if (_ListConnection != null)
					{
						ListCMIOBs<CMIOB_Connection> listContainer = _ListConnection;
						_ListConnection = null;
						CMIOB_Connection[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_Connection ob in tmpList)
						{
							ob.DBInit();
							// Only WLAN connections have their state reset, to wlan_not_ready.
							// Other connection types are passed on with just the DBInit reset.
							if (ob.eConnectionType == ConnectionType.WLAN)
							{
								ob.WLANConnectedState = WlanConnectionState.wlan_not_ready;
							}
						}
						this.HandleListSIgnal<CMIOB_Connection>(tmpList, this.InfoCMIOB_Connection_Changed);
					}
					if (_ListTR64Router != null)
					{
						ListCMIOBs<CMIOB_TR64Router> listContainer = _ListTR64Router;
						_ListTR64Router = null;
						CMIOB_TR64Router[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_TR64Router ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_TR64Router>(tmpList, this.InfoCMIOB_TR64Router_Changed);
					}
					if (_ListRASEntry != null)
					{
						ListCMIOBs<CMIOB_RASEntry> listContainer = _ListRASEntry;
						_ListRASEntry = null;
						CMIOB_RASEntry[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_RASEntry ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_RASEntry>(tmpList, this.InfoCMIOB_RASEntry_Changed);
					}
					if (_ListWLanBssid != null)
					{
						ListCMIOBs<CMIOB_WLanBssid> listContainer = _ListWLanBssid;
						_ListWLanBssid = null;
						CMIOB_WLanBssid[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_WLanBssid ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_WLanBssid>(tmpList, this.InfoCMIOB_WLanBssid_Changed);
					}
					if (_ListWLanProfile != null)
					{
						ListCMIOBs<CMIOB_WLanProfile> listContainer = _ListWLanProfile;
						_ListWLanProfile = null;
						CMIOB_WLanProfile[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_WLanProfile ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_WLanProfile>(tmpList, this.InfoCMIOB_WLanProfile_Changed);
					}
					if (_ListUPnPDevice != null)
					{
						ListCMIOBs<CMIOB_UPnPDevice> listContainer = _ListUPnPDevice;
						_ListUPnPDevice = null;
						CMIOB_UPnPDevice[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_UPnPDevice ob in tmpList)
						{
							ob.DBInit();
							ob._Visibility = Welvetro.MInfraIS2.Info.Visibility.Deleted;
						}
						this.HandleListSIgnal<CMIOB_UPnPDevice>(tmpList, this.InfoCMIOB_UPnPDevice_Changed);
					}
					if (_ListMedienCenter != null)
					{
						ListCMIOBs<CMIOB_MedienCenter> listContainer = _ListMedienCenter;
						_ListMedienCenter = null;
						CMIOB_MedienCenter[] tmpList = listContainer.ToArray();
						listContainer.ClearList();
						listContainer = null;
						foreach (CMIOB_MedienCenter ob in tmpList)
						{
							ob.DBInit();
							// Media centers are reset by clearing isSignaled instead of setting a
							// Visibility value.
							ob.isSignaled = false;
						}
						this.HandleListSIgnal<CMIOB_MedienCenter>(tmpList, this.InfoCMIOB_MedienCenter_Changed);
					}
				}
			}
		}

		/// <summary>
		/// Force all shadow lists to be cleared and empty
		/// </summary>
		public void ClearAllLists()
		{
			if (UseShadowLists)
			{
				lock (_lockLists)
				{
					if (_ListComputerExtended != null)
					{
						_ListComputerExtended.Clear();
					}
					if (_ListIPMac != null)
					{
						_ListIPMac.Clear();
					}
					if (_ListAdapter != null)
					{
						_ListAdapter.Clear();
					}
					if (_ListConnection != null)
					{
						_ListConnection.Clear();
					}
					if (_ListTR64Router != null)
					{
						_ListTR64Router.Clear();
					}
					if (_ListRASEntry != null)
					{
						_ListRASEntry.Clear();
					}
					if (_ListWLanBssid != null)
					{
						_ListWLanBssid.Clear();
					}
					if (_ListWLanProfile != null)
					{
						_ListWLanProfile.Clear();
					}
					if (_ListUPnPDevice != null)
					{
						_ListUPnPDevice.Clear();
					}
					if (_ListMedienCenter != null)
					{
						_ListMedienCenter.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Pattern shared by all Get*List methods. With no container yet, the full list is fetched
		/// once and kept, and that same fetched array is returned. If the container exists but
		/// GotList is false, because a signal arrived after the last refresh, the list is fetched
		/// again and merged with FillFromList. Otherwise no remote call is made. After the first
		/// request the result is always a fresh array from ToArray, so callers can change it
		/// without touching the cache.
		/// </summary>
		public CMIOB_ComputerExtended[] GetComputerExtendedList(IClientInfo info)
		{
			if (_ListComputerExtended == null)
			{
				// first request. gets the complete list
				CMIOB_ComputerExtended[] tmpList = info.GetCMIOB_ComputerExtendedList();
				_ListComputerExtended = new ListCMIOBs<CMIOB_ComputerExtended>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListComputerExtended.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_ComputerExtended[] newList = info.GetCMIOB_ComputerExtendedList();
					_ListComputerExtended.FillFromList(newList);
				}
			}
			return _ListComputerExtended.ToArray();
		}

		public CMIOB_IPMac[] GetIPMacList(IClientInfo info)
		{
			if (_ListIPMac == null)
			{
				// first request. gets the complete list
				CMIOB_IPMac[] tmpList = info.GetCMIOB_IPMacList();
				_ListIPMac = new ListCMIOBs<CMIOB_IPMac>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListIPMac.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_IPMac[] newList = info.GetCMIOB_IPMacList();
					_ListIPMac.FillFromList(newList);
				}
			}
			return _ListIPMac.ToArray();
		}

		public CMIOB_Adapter[] GetAdapterList(IClientInfo info)
		{
			if (_ListAdapter == null)
			{
				// first request. gets the complete list
				CMIOB_Adapter[] tmpList = info.GetCMIOB_AdapterList();
				_ListAdapter = new ListCMIOBs<CMIOB_Adapter>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListAdapter.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_Adapter[] newList = info.GetCMIOB_AdapterList();
					_ListAdapter.FillFromList(newList);
				}
			}
			return _ListAdapter.ToArray();
		}

		public CMIOB_Connection[] GetConnectionList(IClientInfo info)
		{
			if (_ListConnection == null)
			{
				// first request. gets the complete list
				CMIOB_Connection[] tmpList = info.GetCMIOB_ConnectionList();
				_ListConnection = new ListCMIOBs<CMIOB_Connection>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListConnection.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_Connection[] newList = info.GetCMIOB_ConnectionList();
					_ListConnection.FillFromList(newList);
				}
			}
			return _ListConnection.ToArray();
		}

		public CMIOB_TR64Router[] GetTR64RouterList(IClientInfo info)
		{
			if (_ListTR64Router == null)
			{
				// first request. gets the complete list
				CMIOB_TR64Router[] tmpList = info.GetCMIOB_TR64RouterList();
				_ListTR64Router = new ListCMIOBs<CMIOB_TR64Router>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListTR64Router.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_TR64Router[] newList = info.GetCMIOB_TR64RouterList();
					_ListTR64Router.FillFromList(newList);
				}
			}
			return _ListTR64Router.ToArray();
		}

		public CMIOB_RASEntry[] GetRASEntryList(IClientInfo info)
		{
			if (_ListRASEntry == null)
			{
				// first request. gets the complete list
				CMIOB_RASEntry[] tmpList = info.GetCMIOB_RASEntryList();
				_ListRASEntry = new ListCMIOBs<CMIOB_RASEntry>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListRASEntry.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_RASEntry[] newList = info.GetCMIOB_RASEntryList();
					_ListRASEntry.FillFromList(newList);
				}
			}
			return _ListRASEntry.ToArray();
		}

		public CMIOB_WLanBssid[] GetWLanBssidList(IClientInfo info)
		{
			if (_ListWLanBssid == null)
			{
				// first request. gets the complete list
				CMIOB_WLanBssid[] tmpList = info.GetCMIOB_WLanBssidList();
				_ListWLanBssid = new ListCMIOBs<CMIOB_WLanBssid>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListWLanBssid.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_WLanBssid[] newList = info.GetCMIOB_WLanBssidList();
					_ListWLanBssid.FillFromList(newList);
				}
			}
			return _ListWLanBssid.ToArray();
		}

		public CMIOB_WLanProfile[] GetWLanProfileList(IClientInfo info)
		{
			if (_ListWLanProfile == null)
			{
				// first request. gets the complete list
				CMIOB_WLanProfile[] tmpList = info.GetCMIOB_WLanProfileList();
				_ListWLanProfile = new ListCMIOBs<CMIOB_WLanProfile>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListWLanProfile.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_WLanProfile[] newList = info.GetCMIOB_WLanProfileList();
					_ListWLanProfile.FillFromList(newList);
				}
			}
			return _ListWLanProfile.ToArray();
		}

		public CMIOB_UPnPDevice[] GetUPnPDeviceList(IClientInfo info)
		{
			if (_ListUPnPDevice == null)
			{
				// first request. gets the complete list
				CMIOB_UPnPDevice[] tmpList = info.GetCMIOB_UPnPDeviceList();
				_ListUPnPDevice = new ListCMIOBs<CMIOB_UPnPDevice>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListUPnPDevice.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_UPnPDevice[] newList = info.GetCMIOB_UPnPDeviceList();
					_ListUPnPDevice.FillFromList(newList);
				}
			}
			return _ListUPnPDevice.ToArray();
		}

		public CMIOB_MedienCenter[] GetMedienCenterList(IClientInfo info)
		{
			if (_ListMedienCenter == null)
			{
				// first request. gets the complete list
				CMIOB_MedienCenter[] tmpList = info.GetCMIOB_MedienCenterList();
				_ListMedienCenter = new ListCMIOBs<CMIOB_MedienCenter>(tmpList);
				return tmpList;
			}
			else
			{
				if (!_ListMedienCenter.GotList)
				{
					// got a signal, which is newer than the last refresh
					CMIOB_MedienCenter[] newList = info.GetCMIOB_MedienCenterList();
					_ListMedienCenter.FillFromList(newList);
				}
			}
			return _ListMedienCenter.ToArray();
		}

		/// <summary>
		/// Calls to DebugOut are compiled in only when the DEBUGOUT symbol is defined. In other
		/// builds, the argument expressions are not even evaluated.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUGOUT")]
		private void DebugOut(string str)
		{
			Welvetro.MSystemHlp.OutputHelper.WriteLine("cbi: " + str);
		}
	}

}
