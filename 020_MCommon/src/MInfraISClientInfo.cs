/*
 * Wraps a lazily created ClientInfoClient service proxy and answers list queries either straight
 * from it or through the callback object's shadow lists, chosen per call by
 * _cbImpl.UseShadowLists. The constructor subscribes to system power and user-preference events,
 * and Dispose removes both handlers. On suspend, scanning stops. On resume, the callback is told
 * its synchronized lists are lost; after a 6-second delay the mask, priority and root path last
 * stored on _main are reapplied and scanning restarts. A preference change reads the current proxy
 * settings and sends them to the service for ClientGuid.
 */
#define DEBUG_OUT

using System;
using System.Diagnostics;
using System.ServiceModel;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Web;
using MCommon.MInfraIS2;
using Microsoft.Win32;

namespace MCommon
{
	public class MInfraISClientInfo : IDisposable
	{
		private readonly MInfraISClientInfoMain _main;
		private MInfraISClientInfoCBImpl _cbImpl;

		public Guid ClientGuid { get; set; }

		public MInfraISClientInfo(
			MInfraISClientInfoCBImpl cbImpl,
			MInfraISClientInfoMain main)
		{
			_cbImpl = cbImpl;
			_main = main;
			// SystemEvents events are static, so these handlers keep this instance reachable until
			// Dispose unsubscribes them.
			SystemEvents.UserPreferenceChanged +=
				SystemEvents_UserPreferenceChanged;
			SystemEvents.PowerModeChanged +=
				SystemEvents_PowerModeChanged;
		}

		/// <summary>
		/// Used only when the resume thread cannot be started; it holds the fallback timer until
		/// that timer's first callback disposes it.
		/// </summary>
		System.Threading.Timer _stateTimer;
		/// <summary>
		/// Starts unsignaled, so the resume thread's WaitOne runs its full 6000 ms unless something
		/// sets it.
		/// </summary>
		System.Threading.ManualResetEvent _manuRestartEvent =
			new System.Threading.ManualResetEvent(false);

		void SystemEvents_PowerModeChanged(object sender,
			PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				case PowerModes.Suspend:
					Debugout(@">>Power-Suspend -> StopScan");
					// The callback is signaled before StopScan runs, so it learns of the suspend
					// while scanning is still active.
					_cbImpl.SignalPowerEvent(e.Mode);
					_main.StopScan();
					Debugout(@"<<Power-Suspend -> StopScan");
					break;
				case PowerModes.Resume:
					Debugout(@">>Power-Resume -> StartScan");
					try
					{
						// The resume work runs on a background thread so this handler returns at
						// once; the instance is passed as the thread state and read back as @this.
						new System.Threading.Thread(
							//ParameterizedThreadStart ... data kind of flexible
							state =>
							{
								try
								{
									Debugout(@" Power-Resume -> thread ");
									var @this = (MInfraISClientInfo)state;
									// The lost-list signal is sent immediately, before the delay,
									// while the restart waits.
									@this._cbImpl.SyncListLost();
									//delay to cancel delayed just started scnas
									_manuRestartEvent.WaitOne(6000, false);
									Debugout(@">>Power-Resume -> delayed processing StartScan");
									@this._cbImpl.SignalPowerEvent(PowerModes.Resume);
									// Reapplying the stored mask before StartScan lets the new
									// scan use the same selection, priority and root path as
									// before the suspend.
									@this._main.SelectMask(_main._selectedMask);
									@this._main.StartScan(_main._prio, _main._ClientDataRootPath);
									Debugout(@"<<Power-Resume -> delayed processing StartScan");
								}
								catch(Exception ex)
								{
									Debugout(@" Power-Resume 3 Exception: " + ex.ToString());
								}
							}){Name = "wlanScanner AbortCleanup", IsBackground = true}.Start(this);
					}
					catch(Exception )
					{
						// Reached only if the thread could not be created or started; the same
						// restart is then scheduled on a timer, and any earlier timer is disposed
						// first.
						try
						{
							if (_stateTimer != null)
							{
								_stateTimer.Dispose();
								_stateTimer = null;
							}
						}
						catch(Exception ex)
						{
							Debugout(@" Power-Resume 1 Exception: " + ex.ToString());
						}

						_cbImpl.SyncListLost();
						// Due time and period are both 6000 ms, but the callback disposes the
						// timer after its first run, so normally it fires once.
						_stateTimer = new System.Threading.Timer(
							//TimerCallback regular... tick, tock, tick, tock
							state =>
							{
								try
								{
									Debugout(@">>Power-Resume -> delayed processing StartScan");
									var @this = (MInfraISClientInfo)state;
									@this._cbImpl.SignalPowerEvent(PowerModes.Resume);
									@this._main.SelectMask(_main._selectedMask);
									@this._main.StartScan(_main._prio, _main._ClientDataRootPath);
									Debugout(@"<<Power-Resume -> delayed processing StartScan");
								}
								catch(Exception ex)
								{
									Debugout(@" Power-Resume 2 Exception: " + ex.ToString());
								}

								// Kept in a separate try so the timer is released even if the
								// restart above threw.
								try
								{
									Debugout(@" Power-Resume -> delayed timer delete");
									var @this = (MInfraISClientInfo)state;
									@this._stateTimer.Dispose();
									@this._stateTimer = null;
								}
								catch(Exception ex)
								{
									Debugout(@" Power-Resume 3 Exception: " + ex.ToString());
								}
							}, this, 6000, 6000);
					}
					Debugout(@"<<Power-Resume -> StartScan");
					break;
				case PowerModes.StatusChange:
				default:
					Debugout(@"<>Power-StatusChange");
					break;
			}
		}

		public void Dispose()
		{
			SystemEvents.PowerModeChanged -=
				SystemEvents_PowerModeChanged;
			SystemEvents.UserPreferenceChanged -=
				SystemEvents_UserPreferenceChanged;
		}

		/// <summary>
		/// The getter creates the proxy on first use from _cbImpl and its service watcher.
		/// Assigning null disposes the old proxy and swallows communication faults so a broken
		/// channel can still be reset. Assigning a different non-null proxy replaces the old one
		/// without disposing it.
		/// </summary>
		internal ClientInfoClient Info
		{
			get 
			{
				if (info == null)
				{
					info = new ClientInfoClient(_cbImpl, _cbImpl._IMInfraISSerivceWatcher);
				}
				return info;
			}
			set
			{
				if (!ReferenceEquals(info, value))
				{
					if (value == null)
					{
						try
						{
							if (info != null)
								((IDisposable) info).Dispose();
						}
						catch(CommunicationObjectFaultedException)
						{
						}
						catch(CommunicationException)
						{
						}
					}
					info = value;
				}
			}
		}
		private ClientInfoClient info;

		void SystemEvents_UserPreferenceChanged(object sender,
			UserPreferenceChangedEventArgs e)
		{
			try
			{
				InternetProxySettings settings;
				var err = IpRoutingHelper.GetProxySettings(out settings);
				// If the proxy settings cannot be read, a default InternetProxySettings is sent
				// instead.
				if (err != SystemErrorCodes.ERROR_SUCCESS)
					settings = new InternetProxySettings();
				try
				{
					// The service call runs on a background thread; if that thread cannot be
					// started, the catch makes the same call synchronously on the event thread.
					new System.Threading.Thread(
						() =>
						{
							try
							{
								Info.SetUserProxy(ClientGuid, settings);
							}
							catch (Exception ex)
							{
								Debugout(@" UserPreferenceChanged Exception: " + ex.ToString());
							}
						}){Name = "UserPreferenceChanged", IsBackground = true}.Start();
				}
				catch (Exception)
				{
					Info.SetUserProxy(ClientGuid, settings);
				}
			}
			catch(Exception ex)
			{
				Debugout(@" UserPreferenceChanged Exception: " + ex.ToString());
			}
		}

		/// <summary>
		/// Each Get method below follows this pattern: with shadow lists the callback builds the
		/// result and is handed the proxy, otherwise the proxy's list call answers directly.
		/// </summary>
		public CMIOB_Adapter[] GetAdapterList()
		{
			CMIOB_Adapter[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetAdapterList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_AdapterList();
			}
			return ret;
		}

		public CMIOB_IPMac[] GetIPMacObjects()
		{
			CMIOB_IPMac[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetIPMacList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_IPMacList();
			}
			return ret;
		}

		public CMIOB_Connection[] GetConnectionObjects()
		{
			CMIOB_Connection[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetConnectionList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_ConnectionList();
			}
			return ret;
		}

		public CMIOB_TR64Router[] GetTR64RouterObjects()
		{
			CMIOB_TR64Router[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetTR64RouterList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_TR64RouterList();
			}
			return ret;
		}

		public CMIOB_RASEntry[] GetRASEntryObjects()
		{
			CMIOB_RASEntry[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetRASEntryList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_RASEntryList();
			}
			return ret;
		}

		public CMIOB_WLanBssid[] GetWLanBssidObjects()
		{
			CMIOB_WLanBssid[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetWLanBssidList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_WLanBssidList();
			}
			return ret;
		}

		public CMIOB_WLanProfile[] GetWLanProfileObjects()
		{
			CMIOB_WLanProfile[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetWLanProfileList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_WLanProfileList();
			}
			return ret;
		}

		public CMIOB_ComputerExtended[] GetComputerExtendedObjects()
		{
			CMIOB_ComputerExtended[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetComputerExtendedList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_ComputerExtendedList();
			}
			return ret;
		}

		public CMIOB_UPnPDevice[] GetUPnPDeviceObjects()
		{
			CMIOB_UPnPDevice[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetUPnPDeviceList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_UPnPDeviceList();
			}
			return ret;
		}

		public CMIOB_MedienCenter[] GetMedienCenterObjects()
		{
			CMIOB_MedienCenter[] ret = null;
			if (_cbImpl.UseShadowLists)
			{
				ret = _cbImpl.GetMedienCenterList(Info);
			}
			else
			{
				ret = Info.GetCMIOB_MedienCenterList();
			}
			return ret;
		}

		/// <summary>
		/// Calls to this method, including building their argument strings, are compiled only while
		/// DEBUG_OUT is defined.
		/// </summary>
		[Conditional("DEBUG_OUT")]
		private void Debugout(string str)
		{
			OutputHelper.WriteLine("mci: " + str);
		}
	}
}
