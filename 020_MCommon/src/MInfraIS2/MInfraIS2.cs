#define DEBUG_OUT

using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Web;
using CommunicationObjectFaultedException = System.ServiceModel.CommunicationObjectFaultedException;
using System.Security.Principal;
using System.Diagnostics;

namespace MCommon.MInfraIS2
{
using System.Threading;
using OutputHelper = Welvetro.MSystemHlp.OutputHelper;
    /// <summary>
    /// Wraps the duplex named-pipe proxy to the infrastructure service. It caches registration,
    /// mask and scan state so that a faulted channel can be replaced and that state restored
    /// transparently.
    /// </summary>
    internal class ClientInfoClient : IClientInfo, IDisposable
    {
		#region Variable
		private bool _oldserver;
        private Guid _guid;
        private string _Version;
        private bool _reopen;
        private bool _isstarter;
        private int _Prio;
        private StartScanParams _StartScanParams;
        private CMIOBObjectMask _mask;
		private readonly IMInfraISSerivceWatcher _IMInfraISSerivceWatcher;
        private ClientInfoCallback _ClientInfoCallback;
		/// <summary>
		/// The underlying transport channel factory
		/// </summary>
		private DuplexAgentProxyFactory<IClientInfo, IClientInfoCallback, ClientInfoCallback> channelFactory;
		private IClientInfo proxy;
		private int iCounter;
		#endregion

		/// <summary>
		/// Creates a new instance of Client
		/// </summary>
		internal ClientInfoClient(IClientInfoCallback ccb, IMInfraISSerivceWatcher iMInfraISSerivceWatcher)
		{
			_ClientInfoCallback = new ClientInfoCallback(ccb);
			_IMInfraISSerivceWatcher = iMInfraISSerivceWatcher;
			// The named-pipe binding is configured here, before the factory is built from it.
			var pipe = ABC.NamedPipeBinding as NetNamedPipeBinding;
		    // Each limit is 1 MiB (1,048,576 bytes), and the buffer pool is 8 MiB. WCF requires
		    // MaxBufferSize not to exceed MaxReceivedMessageSize for buffered transfer, so both
		    // must be changed together. Larger adapter or device lists need both raised.
		    pipe.MaxBufferSize = 1024*1024;
		    pipe.MaxBufferPoolSize = 8*1024*1024;
		    pipe.MaxReceivedMessageSize = 1024*1024;
			channelFactory = new DuplexAgentProxyFactory<IClientInfo, IClientInfoCallback, ClientInfoCallback>(_ClientInfoCallback, pipe);
            // Impersonation level lets the service act as the calling Windows user on this
            // machine, which per-user calls such as SetUserProxy and SetUserRasPhonebook may
            // depend on.
            channelFactory.Credentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
            channelFactory.Credentials.Windows.AllowNtlm = true;
            _oldserver = false;
		}

        public void Dispose()
        {
            DebugOut("Dispose");
            var ccom = proxy as ICommunicationObject;
            if (null != ccom)
            {
                // Closing a faulted channel throws, and that case is ignored so that the factory
                // is still closed below.
                try { ccom.Close(); }   
                catch(CommunicationObjectFaultedException) { } 
            }
			
			proxy = null;
			// After Dispose the factory is null, so any later call through Channel throws
			// NullReferenceException.
			channelFactory.Close();
			channelFactory = null;
        }

        protected IClientInfo Channel
		{
			get
			{
				// Only a Faulted proxy, or one that is not an ICommunicationObject, is discarded.
				// A proxy in any other state, including Closed, is returned as it is.
				if (proxy != null)
				{
                var ccom = proxy as ICommunicationObject;
                if (null != ccom)
                {
                    switch (ccom.State)
                    {
					    case CommunicationState.Faulted: 
                        DebugOut("proxy is in Faulted state so open again");
						proxy = null;
                        // A non-empty _guid means Register has already been called, so a
                        // replacement channel must restore the registration on the service.
                        if (_guid.CompareTo(Guid.Empty) != 0)
                        {
                            _reopen = true;
                        }

						break;
                    }
                }
                else
                {
                    DebugOut("proxy as communication unusable, so open again");
                    proxy = null;
                    if (_guid.CompareTo(Guid.Empty) != 0)
                    {
                        _reopen = true;
                    }
                }
				}

				// A new channel is created lazily on first use and after a fault. Every public
				// call goes through this getter, so any of them can trigger the reconnect and
				// replay below.
				if (proxy == null)
				{
					proxy = channelFactory.CreateChannel();
					// The replay order matters: Register first, because the service needs the
					// client id before any scan call. Then the mask, then StartScan with the last
					// priority and parameters.
					if (_reopen)
					{
					    // The watcher is told about the new service before the replayed calls, so
					    // it knows the connection was re-established even if one of them throws.
					    _IMInfraISSerivceWatcher.SignalConnected2NewService();     
                        DebugOut("proxy reopen, so register again " + (_isstarter?"and StartScan":""));
                        // The replay registers as ClientType.CtApplication with the current
                        // Windows user name, whatever type and user were passed to the first
                        // Register call.
                        proxy.Register(_guid, ClientType.CtApplication, _Version, Environment.UserName);
                        // _isstarter is set only by a successful StartScan and cleared by
                        // StopScan, so a scan is restarted only if this client started it and has
                        // not stopped it.
                        if (_isstarter)
                        {
                            DebugOut("proxy reopen and _isstarter, so startScan again ");
                            // the next call will cause a RemoteEndpointAddress is null from the sever if it is an old MInfraIS version older than 1.3.0.1
                            // so only call it if server is new
                            if (!_oldserver)
                            {
                                proxy.SelectMask(_guid, _mask);
                            }
						    // _Prio and _StartScanParams hold the values from the last successful
						    // StartScan, or the newer priority from ChangePrio.
						    proxy.StartScan(_guid, _Prio, _StartScanParams);
                        }

						_IMInfraISSerivceWatcher.SignalRequestAlive();
					}
				}
				return proxy;
			}
		}

        #region IClientInfo Members
        /// <summary>
        /// Use this command any time when ClientAPI will need information  This command will Create an entry in internal list of all Clients and return clientInfo struct with all information required for Client
        /// </summary>
        /// <param name="id">don't change the GUID in the next call</param>
        public ClientRegisterReturn Register(Guid id, ClientType clientType, string version, string user)
        {
            DebugOut(string.Format("Register; {0}; {1}; {2}; {3}", id.ToString(), clientType.ToString(), version.ToString(), user));
			ClientRegisterReturn retVal = ClientRegisterReturn.ErrorUnknown;
            try
            {
                // _guid and _Version are stored before the call. If Channel reconnects inside this
                // call, the replay already uses the new id and then registers a second time below.
                _guid = id;
                _Version = version;
				retVal = Channel.Register(id, clientType, version, user);
            	// The server-age flag changes only on a successful registration. On any other
            	// result it keeps its previous value, which is false after construction.
            	if (retVal == ClientRegisterReturn.Ok || retVal == ClientRegisterReturn.OkServerTooOld)
				{
					// The flag is set when the service answers OkServerTooOld, or when the version
					// string this client passed in equals IFVersion.v100. While it is set,
					// SelectMask is neither sent nor replayed.
					if (retVal == ClientRegisterReturn.OkServerTooOld || _Version.Equals(IFVersion.v100.ToString())) 
						_oldserver = true; 
					else 
						_oldserver = false;
				}
				_IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("Register catch " + e.Message);
                retVal = Channel.Register(id, clientType, version, user);
            }

			return retVal;
        }

        public void SetStarter()
        {
            DebugOut(string.Format("SetStarter; "));
            try
            {
                Channel.SetStarter();
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetStarter catch " + e.Message);
                Channel.SetStarter();
            }
		}

        /// <summary>
        /// Start the scan for infrastructure, in any case it will automatically do each 6h
        ///  StartScanParams are sent each time, because a starter can change it at any time
        /// </summary>
        public void StartScan(Guid id, int Prio, StartScanParams StartScanParams)
        {
            DebugOut(string.Format("StartScan; {0}; {1}; {2}", id.ToString(), Prio.ToString(), StartScanParams.ToString()));
            try
            {
                // The scan state is cached only after the service accepts the call. A failed
                // StartScan therefore never gets replayed on reconnect.
                Channel.StartScan(id, Prio, StartScanParams);
                _Prio = Prio;
                _StartScanParams = StartScanParams;
                _isstarter = true;
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("StartScan catch " + e.Message);
                Channel.StartScan(id, Prio, StartScanParams);
                _Prio = Prio;
                _StartScanParams = StartScanParams;
                _isstarter = true;
            }
        }
        /// <summary>
        /// Stop the scan for infrastructure
        /// </summary>
        public void StopScan(Guid id)
        {
            DebugOut(string.Format("StopScan; {0}", id.ToString()));
            try
            {
                // The starter flag is cleared before the call, so a reconnect triggered by this
                // call does not restart the scan it is meant to stop.
                _isstarter = false;
                Channel.StopScan(id);         
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("StopScan catch " + e.Message);
                _isstarter = false;
                Channel.StopScan(id);
			}
        }
        /// <summary>
        /// Change the priority in an running StartScan
        /// </summary>
        public void ChangePrio(Guid id, int prio)
        {
            DebugOut(string.Format("StopScan; {0}, {1}", id.ToString(), prio.ToString()));
            try
            {
                // The priority is cached before the call, so a reconnect during this call replays
                // StartScan with the new priority.
                _Prio = prio;
                Channel.ChangePrio(id, prio);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("ChangePrio catch " + e.Message);
                Channel.ChangePrio(id, prio);
			}
        }
        
        /// <summary>
        /// use this command at any time at end of your client. Because we have blocking /weak-reference-behaviour we must know when to really lose a client
        /// </summary>
        public void UnRegister(Guid id)
        {
            DebugOut(string.Format("UnRegister; {0}", id.ToString()));
            try
            {
                // _reopen is cleared before the call, so a reconnect triggered here creates a bare
                // channel and does not register again. _reopen is reset only here, so every later
                // reconnect re-registers until UnRegister is called.
                _reopen = false;
                Channel.UnRegister(id);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("UnRegister catch " + e.Message);
                _reopen = false;
                Channel.UnRegister(id);
			}
        }

        /// <summary>
        /// The service will do by default a scan each 5 min (if really not updatet). If you want, you can switch this by
        /// yourself.
        /// </summary>
        public void AutoScan(Guid id, bool On)
        {
            DebugOut(string.Format("AutoScan; {0}, {1}", id.ToString(), On.ToString()));
            try
            {
                Channel.AutoScan(id, On);
                _IMInfraISSerivceWatcher.SignalRequestAlive();

            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("AutoScan catch " + e.Message);
                Channel.AutoScan(id, On);
			}

        }

        // Return the whole list of all Adapters 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_AdapterCallback

        /// <summary>
        /// Get the Cache list of Adapters. The cache will hold all information and by signals it will update to all clients actual information.
        /// This Methot is Blocking!
        /// </summary>
        public CMIOB_Adapter[] GetCMIOB_AdapterList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_AdapterList();
				DebugOut(" if GetCMIOB_AdapterList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_AdapterList catch " + e.Message);
                return Channel.GetCMIOB_AdapterList();
			}
        }

        // Return the whole list of all IPMac 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_IPMacCallback
        public CMIOB_IPMac[] GetCMIOB_IPMacList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_IPMacList();
				DebugOut(" if GetCMIOB_IPMacList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_IPMacList catch " + e.Message);
                return Channel.GetCMIOB_IPMacList();
			}
        }

        // Return the whole list of all ComputerExtended 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_ComputerExtendedCallback
        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_ComputerExtendedList();
				DebugOut(" if GetCMIOB_ComputerExtendedList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_ComputerExtendedList catch " + e.Message);
                return Channel.GetCMIOB_ComputerExtendedList();
			}
        }

        // Return the whole list of all Connection 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_ConnectionCallback
        public CMIOB_Connection[] GetCMIOB_ConnectionList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_ConnectionList();
				DebugOut(" if GetCMIOB_ConnectionList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_ConnectionList catch " + e.Message);
                return Channel.GetCMIOB_ConnectionList();
			}
        }

        // Return the whole list of all TR64Router 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_TR64RouterCallback
        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_TR64RouterList();
				DebugOut(" if GetCMIOB_TR64RouterList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_TR64RouterList catch " + e.Message);
                return Channel.GetCMIOB_TR64RouterList();
			}
        }

        // Return the whole list of all RASEntry 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_RASEntryCallback
        public CMIOB_RASEntry[] GetCMIOB_RASEntryList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_RASEntryList();
				DebugOut(" if GetCMIOB_RASEntryList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_RASEntryList catch " + e.Message);
                return  Channel.GetCMIOB_RASEntryList();
			}
        }

        // Return the whole list of all WLanBssid 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_WLanBssidCallback
        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_WLanBssidList();
				DebugOut(" if GetCMIOB_WLanBssidList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_WLanBssidList catch " + e.Message);
                return Channel.GetCMIOB_WLanBssidList();
			}
        }

        // Return the whole list of all WLanProfile 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_WLanProfileCallback
        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_WLanProfileList();
				DebugOut(" if GetCMIOB_WLanProfileList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {                
                DebugOut("GetCMIOB_WLanProfileList catch " + e.Message);
                return Channel.GetCMIOB_WLanProfileList();
			}
        }

        // Return the whole list of all UPnPDevice 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_UPnPDeviceCallback
        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_UPnPDeviceList();
				DebugOut(" if GetCMIOB_UPnPDeviceList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_UPnPDeviceList catch " + e.Message);
                return Channel.GetCMIOB_UPnPDeviceList();
			}
        }

        // Return the whole list of all MedienCenter 
        // This command must be called at minimum once after Register
        // after that this will be pushed to you through IClientInfoCallback.CMIOB_MedienCenterCallback
        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList()
        {
            try
            {
                var retVal = Channel.GetCMIOB_MedienCenterList();
				DebugOut(" if GetCMIOB_MedienCenterList <GetList> #" + retVal.Length);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
				return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetCMIOB_MedienCenterList catch " + e.Message);
                return  Channel.GetCMIOB_MedienCenterList();
			}
        }

        // client can commit a userInfo
        public void SetUserInfos(Guid id, Guid BaseObID, CMIOBObjectType Type, UserInfo UserInfo)
        {
            DebugOut(string.Format("SetUserInfos; {0},.. {1}, {2}", id.ToString(), Type.ToString(), UserInfo.ToString()));
            try
            {
                Channel.SetUserInfos(id, BaseObID, Type, UserInfo);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetUserInfos catch " + e.Message);
                Channel.SetUserInfos(id, BaseObID, Type, UserInfo);
			}
        }

        public void SetMedienCenterInfos(string userName, WebDAVDriveInfo info)
        {
            DebugOut(String.Format("SetMedienCenterInfos({0}, available: {1}, used: {2})",
                info.DisplayName,
                info.QuotaAvailable,
                info.QuotaUsed));
            try
            {
                Channel.SetMedienCenterInfos(userName, info);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetUserInfos catch " + e.Message);
                Channel.SetMedienCenterInfos(userName, info);
            }
        }

        // client can commit a userProxy
        public void SetUserProxy(Guid id, InternetProxySettings UserProxySettings)
        {
            DebugOut(string.Format("SetUserProxy; {0}, {1}", id.ToString(), UserProxySettings.ToString()));
            try
            {
                Channel.SetUserProxy(id, UserProxySettings);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetUserProxy catch " + e.Message);
                Channel.SetUserProxy(id, UserProxySettings);
			}
        }       

        // client can set the PathToUserRasPhonebook for user
        public void SetUserRasPhonebook(Guid id, string User, string PhoneBookPath)
        {
            DebugOut(string.Format("SetUserRasPhonebook; {0}, {1}, {2}", id.ToString(), User, PhoneBookPath));
            try
            {
                Channel.SetUserRasPhonebook(id, User, PhoneBookPath);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetUserRasPhonebook catch " + e.Message);
                Channel.SetUserRasPhonebook(id, User, PhoneBookPath);
			}
        }

        /// <summary>
        /// Unlike most calls, this one does not signal the watcher as alive, even on success.
        /// </summary>
        public void SetHotspotSsids(Guid id, Dictionary<string, List<string>> HotspotSsidsWhispr, Dictionary<string, List<string>> HotspotSsidsManual)
        {
            try
            {                
                Channel.SetHotspotSsids(id, HotspotSsidsWhispr, HotspotSsidsManual);
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetHotspotSsids catch " + e.Message);
                Channel.SetHotspotSsids(id, HotspotSsidsWhispr, HotspotSsidsManual);
            }
        }

        /// <summary>
        /// No watcher alive signal is sent here, even on success.
        /// </summary>
        public void SetOnlineCheckParams(Guid id, string onlineCheckURI, int onlineCheckInterval)
        {
            try
            {
                Channel.SetOnlineCheckParams(id, onlineCheckURI, onlineCheckInterval);
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SetHotspotSsids catch " + e.Message);
                Channel.SetOnlineCheckParams(id, onlineCheckURI, onlineCheckInterval);
			}
        }

        /// <summary>
        /// After 15 seconds the service will do auto unregister if no IClientInfo::IsAlive is reached within this interval. 
        /// </summary>
        public void IsAlive(Guid id)
        {
            DebugOut(string.Format("IsAlive; {0}", id.ToString()));
            // iCounter counts IsAlive attempts, including the ones skipped during unload. It is
            // not read anywhere in this class.
            iCounter++;
            try
            {
                // user closes app here
                if (AppDomain.CurrentDomain.IsFinalizingForUnload())
                    return;
                Channel.IsAlive(id);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("IsAlive catch " + e.Message);
                Channel.IsAlive(id);
			}
        }
        /// <summary>
        /// client ask for server state
        /// the serice will create a WatchDog Thread to ask the Client with IClientInfoCallback.RequestAlive(ServiceState) if he is alive in 2 sek.
        /// if the client will Answer, nothing changes with the connection. If he don't ansver a close connect will be established
        /// </summary>
        public ServiceState GetServiceState(Guid id)
        {
            DebugOut(string.Format("GetServiceState; {0}", id.ToString()));
            try
            {
                var retVal = Channel.GetServiceState(id);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
                return retVal;
			}
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("GetServiceState catch " + e.Message);
                return Channel.GetServiceState(id);
			}

        }
        public void Command(Guid id, ServiceCmd cmd, string Param1, string Param2)
        {
            DebugOut(string.Format("Command; {0}, {1}, {2}, {3}", id.ToString(), cmd.ToString(), Param1, Param2));
            try
            {
                Channel.Command(id, cmd, Param1, Param2);
                _IMInfraISSerivceWatcher.SignalRequestAlive();
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("Command catch " + e.Message);
                Channel.Command(id, cmd, Param1, Param2);
			}
        }

        /// <summary>
        /// No watcher alive signal is sent here. Progress is reported through the
        /// LEASpeedportFWUpgrade callback.
        /// </summary>
        public void StartLEASpeedportFWUpgrade(Guid id, MACAddress mac, MACAddress adapterMac, string FWPath)
        {
            try
            {
                Channel.StartLEASpeedportFWUpgrade(id, mac, adapterMac, FWPath);
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("StartLEASpeedportFWUpgrade catch " + e.Message);
                Channel.StartLEASpeedportFWUpgrade(id, mac, adapterMac, FWPath);
			}
        }

        public CommonReturn SelectMask(Guid id, CMIOBObjectMask mask)
        {
            var retVal = CommonReturn.ErrorUnknown;
            try
            {
                // For an old server this returns NotSupported without calling it, and without
                // caching the mask.
                if (_oldserver)
                    retVal = CommonReturn.NotSupported;
                else
                {
                    // The mask is cached before the call so the reconnect replay in Channel
                    // restores it even if this call fails.
                    _mask = mask;
                    retVal = Channel.SelectMask(id, mask);
                }
            }
            catch (CommunicationObjectFaultedException e)
            {
                DebugOut("SelectMask catch " + e.Message);
            }

            return retVal;
        }

        #endregion

		#region Helper
		/// <summary>
		/// With DEBUG_OUT undefined, every call to this method and the evaluation of its arguments
		/// are removed, including the ToString calls on parameters.
		/// </summary>
		[Conditional("DEBUG_OUT")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("cic: " + str);
        }
        #endregion
    }


    /// <summary>
    /// This is the callback of infrastructure the user will implement on his code that uses this class
    /// </summary>
    [CallbackBehavior(
    ConcurrencyMode = ConcurrencyMode.Reentrant,
    UseSynchronizationContext = false)]
    public class ClientInfoCallback : IClientInfoCallback
    {
		#region variables
		private IClientInfoCallback _ccb;
		#endregion
		/// <summary>
		/// The wrapped callback is not checked for null. A null value fails only when the first
		/// notification arrives.
		/// </summary>
		public ClientInfoCallback(IClientInfoCallback ccb)
		{
			// All notifications are forwarded unchanged to this instance. The wrapper exists so
			// the factory gets a concrete ClientInfoCallback type.
			_ccb = ccb;
		}
		#region IClientInfoCallback Members
        // Callback for changes in CMIOB_AdapterCallback.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 

		void IClientInfoCallback.InfoCMIOB_Adapter(SignalTyp Typ, CMIOB_Adapter InfoCMIOB_Adapter)
		{
			_ccb.InfoCMIOB_Adapter(Typ, InfoCMIOB_Adapter);
		}
        // Callback for changes in CMIOB_IPMac.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac InfoCMIOB_IPMac)
		{
			_ccb.InfoCMIOB_IPMac(Typ, InfoCMIOB_IPMac);
		}
        // Callback for changes in CMIOB_ComputerExtended.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_ComputerExtended(SignalTyp Typ, CMIOB_ComputerExtended CMIOB_ComputerExtended)
		{
			_ccb.InfoCMIOB_ComputerExtended(Typ, CMIOB_ComputerExtended);
		}
        // Callback for changes in CMIOB_Connection.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection InfoCMIOB_Connection1)
		{
			_ccb.InfoCMIOB_Connection(Typ, InfoCMIOB_Connection1);
		}
        // Callback for changes in CMIOB_TR64Router.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router CMIOB_TR64Router)
		{
			_ccb.InfoCMIOB_TR64Router(Typ, CMIOB_TR64Router);
		}
        // Callback for changes in CMIOB_RASEntry.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry InfoCMIOB_RASEntry1)
		{
			_ccb.InfoCMIOB_RASEntry(Typ, InfoCMIOB_RASEntry1);
		}
        // Callback for changes in CMIOB_WLanBssid.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid CMIOB_WLanBssid)
		{
			_ccb.InfoCMIOB_WLanBssid(Typ, CMIOB_WLanBssid);
		}
        // Callback for changes in CMIOB_WLanProfile.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile InfoCMIOB_WLanProfile1)
		{
			_ccb.InfoCMIOB_WLanProfile(Typ, InfoCMIOB_WLanProfile1);
		}
        // Callback for changes in CMIOB_UPnPDevice.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice InfoCMIOB_UPnPDevice1)
		{
			_ccb.InfoCMIOB_UPnPDevice(Typ, InfoCMIOB_UPnPDevice1);
		}
        // Callback for changes in CMIOB_MedienCenter.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter InfoCMIOB_MedienCenter)
		{
			_ccb.InfoCMIOB_MedienCenter(Typ, InfoCMIOB_MedienCenter);
		}


		// Callback for client. Client must in the next 3sek. send IClientInfo.IsAlive if fails client will automaticly unregister.
		void IClientInfoCallback.RequestAlive(ServiceState ServiceState)
		{
			_ccb.RequestAlive(ServiceState);
		}
        // Callback for ServiceState.
        //         Typ will describe as followed
        //             1 Information has been Changend
        //             2 Information created
        //             3 Information has been Deleted 
		void IClientInfoCallback.InfoServiceState(SignalTyp Typ, ServiceState ServiceState)
		{
			_ccb.InfoServiceState(Typ, ServiceState);
		}

        void IClientInfoCallback.ClientCommand(Guid guid, ClientCommand cmd, string Param1, string Param2)
        {
            _ccb.ClientCommand(guid, cmd, Param1, Param2);
        }

        void IClientInfoCallback.LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec,
                                                       LEAUpgradeResult res, MACAddress mac)
        {
            _ccb.LEASpeedportFWUpgrade(progress, ec, res, mac);
        }

		#endregion

		#region Helper
		[Conditional("DEBUG_OUT")]
        private void DebugOut(string str)
        {
            OutputHelper.WriteLine("cicb: " + str);
        }
        #endregion
    }
}
