/*
 * Serves one client session of a duplex WCF contract: each call from the client is logged and then
 * forwarded to a shared signal manager taken from Managers. Register must come first; it stores
 * the client id, wraps the client's callback channel in a handler keyed by that id, and hands both
 * to the manager, keeping the manager reference only on a successful or already-registered result.
 * Every later forwarding method tests that reference, so calls made before Register, after
 * UnRegister or after a failed Register do nothing or return a default. The list getters read
 * Managers' database object instead, but also require registration. Disposal unregisters the
 * stored id. Defining EXTDEBUG_OUT here keeps the Conditional DebugOut calls compiled into this
 * file.
 */
#define EXTDEBUG_OUT

namespace MInfraIS2Mgmt
{
    using EmbeddedAssemblies;
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp;
    using Welvetro.MSystemHlp.Container;
    using Welvetro.MSystemHlp.Web;
    using MgmtShared;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Text;

    /// <summary>
    /// PerSession gives each client session its own instance, so the fields below hold that one
    /// client's registration. Reentrant lets another call on the same session enter while this
    /// instance is making an outgoing call, so a handler may see fields changed by that re-entering
    /// call.
    /// </summary>
    [ServiceBehavior(
        Namespace="MInfraIS2AgentsUH",
        InstanceContextMode=InstanceContextMode.PerSession,
        ConcurrencyMode=ConcurrencyMode.Reentrant)]
    public sealed class ClientInfoIF:
        MgmtBase<IClientInfo, IClientInfoCallback>,
        IClientInfo
    {
        /// <summary>
        /// Non-null only from a successful Register until UnRegister, so it doubles as the
        /// "registered" flag that every forwarding method tests.
        /// </summary>
        private ISrvManagSignals _SrvManagSignals=null;
        /// <summary>
        /// Holds the client's callback channel keyed by client id; the same instance is passed to
        /// the manager in Register and again in UnRegister.
        /// </summary>
        private ClientInfoCallbackHandler _ClientInfoCallbckHndl=null;
        /// <summary>
        /// Id from the last Register call, Guid.Empty before one; OnDispose passes it to
        /// UnRegister.
        /// </summary>
        private Guid _ClientInfoId=Guid.Empty;
        /// <summary>
        /// Callback channel of the client, read from the operation context during Register because
        /// that context exists only while a service call is running.
        /// </summary>
        private IClientInfoCallback _CallBackChannelBack=null;
        /// <summary>
        /// Captured once, when the per-session instance is created inside the first call of the
        /// session. SetStarter later uses this stored identity, not the identity of the thread
        /// running that call. Null where the call has no security context (no transport security).
        /// </summary>
        private WindowsIdentity _WindowsIdentity=System.ServiceModel.ServiceSecurityContext.Current==null?null:System.ServiceModel.ServiceSecurityContext.Current.WindowsIdentity;

        /// <summary>
        /// Unregisters the stored id when the session instance is disposed. If Register never
        /// succeeded, UnRegister finds both references null and only logs, so disposing an
        /// unregistered session does not reach the manager.
        /// </summary>
        protected 
        override
        void
        OnDispose()
            {
                // Logged before unregistering so the session's last lines show disposal started
                // even if UnRegister throws.
                DebugOut(ResourceLoader.GetString(1));
                this.UnRegister(_ClientInfoId);
                _SrvManagSignals=null;
                // UnRegister has already cleared these two references; clearing them again leaves
                // the instance unregistered whatever UnRegister did.
                _ClientInfoCallbckHndl=null;
            }

        /// <summary>
        /// Registers the calling client with the signal manager and returns the manager's result.
        /// An empty id is refused with Failed before any field changes. A repeated call on the same
        /// session builds a new handler and registers again with the manager.
        /// </summary>
        public 
        ClientRegisterReturn
        Register(
            Guid id, 
            ClientType clientType, 
            string version, 
            string user)
            {
                DebugOut(ResourceLoader.GetString(52)+id.ToString()
                    +ResourceLoader.GetString(77)+((object)clientType).ToString()
                    +ResourceLoader.GetString(77)+user);
                // Rejected before _ClientInfoId is set, so a failed empty-id call leaves any
                // earlier registration's id in place.
                if(id.Equals(Guid.Empty))
                    {
                        return ClientRegisterReturn.Failed;
                    };
                _ClientInfoId=id;
                if(null!=_ClientInfoCallbckHndl)
                    {
                        _ClientInfoCallbckHndl=null;
                    };
                // Each Register gets a fresh handler named with the short session id, so the
                // single Add below never meets a duplicate key.
                _ClientInfoCallbckHndl=new ClientInfoCallbackHandler(GetShortSessionID());
                // Must be read here, inside an operation, because OperationContext.Current is only
                // set during a service call.
                _CallBackChannelBack=OperationContext.Current.GetCallbackChannel<IClientInfoCallback>();
                _ClientInfoCallbckHndl.Callbacks.Add(id, _CallBackChannelBack);
                ISrvManagSignals signals=Managers.SrvManagSignals;
                _SrvManagSignals=Managers.SrvManagSignals;
                // The manager also receives this instance and the short session id, tying the
                // client id to this session.
                ClientRegisterReturn result=_SrvManagSignals.Register(
                    id, 
                    _ClientInfoCallbckHndl, 
                    clientType, 
                    version, 
                    user,
                    this, 
                    GetShortSessionID());
                // Only Success or AlreadyRegistered keep the manager and handler; any other
                // result, e.g. Failed from the manager, clears both, so later calls on this
                // session become no-ops. _ClientInfoId stays set either way.
                if((ClientRegisterReturn.Success!=result)&&(ClientRegisterReturn.AlreadyRegistered!=result))
                    {
                        _SrvManagSignals=null;
                        _ClientInfoCallbckHndl=null;
                    };
                return result;
            }

        /// <summary>
        /// Notifies the manager first, passing the handler while it is still set so the manager
        /// receives the same handler it got in Register, then empties and drops the handler. The id
        /// argument goes to the manager unchanged and is not compared with _ClientInfoId. A second
        /// call finds both references null and only logs.
        /// </summary>
        public 
        void
        UnRegister(
            Guid id)
            {
                DebugOut(ResourceLoader.GetString(82)+id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.UnRegister(
                            id, 
                            _ClientInfoCallbckHndl, 
                            GetShortSessionID());
                        _SrvManagSignals=null;
                    };
                if(null!=_ClientInfoCallbckHndl)
                    {
                        _ClientInfoCallbckHndl.Callbacks.Clear();
                        _ClientInfoCallbckHndl=null;
                    };
            }

        /// <summary>
        /// Forwards a scan request with its priority and parameters; a null parameter object is
        /// still forwarded, only the log line differs.
        /// </summary>
        public 
        void
        StartScan(
            Guid id, 
            int Prio, 
            StartScanParams StartScanParams)
            {
                // Proxy settings are shown in the log when present, with a placeholder text when
                // they are null.
                if(null!=StartScanParams)
                    {
                        DebugOut(ResourceLoader.GetString(111)
                            +Prio.ToString()
                            +ResourceLoader.GetString(138)
                            +( 
                                null==StartScanParams.UserProxySettings
                                    ?ResourceLoader.GetString(143)
                                    :((object)StartScanParams.UserProxySettings).ToString())
                            +ResourceLoader.GetString(156)
                            +id.ToString());
                    }
                    else
                    {
                        DebugOut(ResourceLoader.GetString(111)+Prio.ToString()+ResourceLoader.GetString(165)+id.ToString());
                    };
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.StartScan(
                            id, 
                            Prio, 
                            StartScanParams);
                    };
            }

        /// <summary>
        /// Forwards a stop request for the given client id only while registered.
        /// </summary>
        public 
        void
        StopScan(
            Guid id)
            {
                DebugOut(ResourceLoader.GetString(180)+id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.StopScan(id);
                    };
            }

        /// <summary>
        /// Passes the priority through unchanged; no range check or logging happens here.
        /// </summary>
        public 
        void
        ChangePrio(
            Guid id, 
            int prio)
            {
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.ChangePrio(id, prio);
                    };
            }

        /// <summary>
        /// Switches automatic scanning on or off for the client id, forwarded only while
        /// registered.
        /// </summary>
        public 
        void
        AutoScan(
            Guid id, 
            bool On)
            {
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.AutoScan(
                            id,  
                            On);
                    };
            }

        /// <summary>
        /// Forwards user information for a base object; the log shows the object id, its type and
        /// the client id but not the UserInfo content.
        /// </summary>
        public 
        void
        SetUserInfos(
            Guid id, 
            Guid BaseObID, 
            CMIOBObjectType Type, 
            UserInfo UserInfo)
            {
                DebugOut(ResourceLoader.GetString(205)
                    +BaseObID.ToString()
                    +ResourceLoader.GetString(138)
                    +((object)Type).ToString()
                    +ResourceLoader.GetString(156)
                    +id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetUserInfos(
                            id,
                            BaseObID,
                            Type,
                            UserInfo);
                    };
            }

        /// <summary>
        /// Unlike the id-based setters, the target is identified by user name; the log line formats
        /// the drive's display name and its available and used quota.
        /// </summary>
        public
        void
        SetMedienCenterInfos(
            string userName, 
            WebDAVDriveInfo info)
            {
                DebugOut(
                    string.Format(
                        ResourceLoader.GetString(238), 
                        info.DisplayName, 
                        info.QuotaAvailable, 
                        info.QuotaUsed));
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetMedienCenterInfos(
                            userName,
                            info);
                    };
            }

        /// <summary>
        /// A null proxy is logged with a placeholder text and forwarded as null.
        /// </summary>
        public 
        void
        SetUserProxy(
            Guid id, 
            InternetProxySettings UserProxySettings)
            {
                DebugOut(ResourceLoader.GetString(347)
                    +( 
                        null==UserProxySettings
                            ?ResourceLoader.GetString(143)
                            :((object)UserProxySettings).ToString())
                    +ResourceLoader.GetString(156)
                    +id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetUserProxy(
                            id, UserProxySettings);
                    };
            }

        /// <summary>
        /// A null URI is logged with the placeholder; the interval is forwarded as given, without
        /// validation.
        /// </summary>
        public 
        void
        SetOnlineCheckParams(
            Guid id, 
            string onlineCheckURI, 
            int onlineCheckInterval)
            {
                DebugOut(ResourceLoader.GetString(380)
                    +(onlineCheckURI??ResourceLoader.GetString(143))
                    +ResourceLoader.GetString(429)
                    +onlineCheckInterval
                    +ResourceLoader.GetString(156)
                    +id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetOnlineCheckParams(
                            id,
                            onlineCheckURI,
                            onlineCheckInterval);
                    };
            }

        /// <summary>
        /// Both strings are concatenated into the log directly; a null string adds nothing to the
        /// text.
        /// </summary>
        public 
        void
        SetUserRasPhonebook(
            Guid id, 
            string User,
            string PhoneBookPath)
            {
                DebugOut(ResourceLoader.GetString(432)
                    +User
                    +ResourceLoader.GetString(138)
                    +PhoneBookPath
                    +ResourceLoader.GetString(156)
                    +id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetUserRasPhonebook(
                            id,
                            User,
                            PhoneBookPath);
                    };
            }

        /// <summary>
        /// Logs only the number of entries in each dictionary, or a placeholder when it is null;
        /// e.g. three whispr entries and a null manual map log "3" and the placeholder.
        /// </summary>
        public 
        void
        SetHotspotSsids(
            Guid id, 
            Dictionary<string, List<string>> HotspotSsidsWhispr, 
            Dictionary<string, List<string>> HotspotSsidsManual)
            {
                DebugOut(ResourceLoader.GetString(479)
                    +((null!=HotspotSsidsWhispr)?HotspotSsidsWhispr.Count.ToString():ResourceLoader.GetString(534))
                    +ResourceLoader.GetString(537)
                    +((null!=HotspotSsidsManual)?HotspotSsidsManual.Count.ToString():ResourceLoader.GetString(534))
                    +ResourceLoader.GetString(156)
                    +id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetHotspotSsids(
                            id,
                            HotspotSsidsWhispr,
                            HotspotSsidsManual);
                    };
            }

        /// <summary>
        /// Forwards a keep-alive for the client id only while registered; an unregistered session
        /// ignores it.
        /// </summary>
        public
        void
        IsAlive(Guid id)
            {
                DebugOut(ResourceLoader.GetString(558)+id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.IsAlive(id);
                    }
            }

        /// <summary>
        /// An unregistered session returns a freshly constructed ServiceState rather than null, so
        /// callers always get an object.
        /// </summary>
        public 
        ServiceState
        GetServiceState(
            Guid id)
            {
                DebugOut(ResourceLoader.GetString(581)+id.ToString());
                if(null!=_SrvManagSignals)
                    {
                        return _SrvManagSignals.GetServiceState(id);
                    };

                return new ServiceState();
            }

        /// <summary>
        /// Impersonation is required for this operation, but the identity passed on is the one
        /// stored when the session instance was created, not the current thread's.
        /// </summary>
        [OperationBehavior(Impersonation=ImpersonationOption.Required)]
        void
        IClientInfo.SetStarter()
            {
                // Without a captured identity nothing is forwarded and no identity details are
                // logged.
                if(null==this._WindowsIdentity)
                    {
                        DebugOut(ResourceLoader.GetString(620));
                        return;
                    };
                // The identity is forwarded only while registered, yet the details below are
                // logged whether or not the session is registered.
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.SetStarter(this._WindowsIdentity);
                    };
                DebugOut(ResourceLoader.GetString(721)+this._WindowsIdentity.AuthenticationType.ToString());
                // Group membership is logged as one line, each group's SID value appended after a
                // separator.
                IdentityReferenceCollection groups;
                groups=this._WindowsIdentity.Groups;
                if(null!=groups)
                    {
                        StringBuilder groupsText=new StringBuilder(ResourceLoader.GetString(802));
                        foreach(IdentityReference group in groups)
                            {
                                groupsText.Append(ResourceLoader.GetString(823));
                                groupsText.Append(group.Value.ToString());
                            };
                        DebugOut(groupsText.ToString());
                    };
                // One formatted line carries the impersonation level and the anonymous,
                // authenticated, guest and system flags.
                DebugOut(
                    string.Format(
                        ResourceLoader.GetString(830),
                        ((object)this._WindowsIdentity.ImpersonationLevel).ToString(), 
                        this._WindowsIdentity.IsAnonymous.ToString(), 
                        this._WindowsIdentity.IsAuthenticated.ToString(), 
                        this._WindowsIdentity.IsGuest.ToString(), 
                        this._WindowsIdentity.IsSystem.ToString()));
                // Name, owner, token and user SID are logged as the last two lines.
                DebugOut(string.Format(ResourceLoader.GetString(1014),this._WindowsIdentity.Name.ToString(), this._WindowsIdentity.Owner.ToString()));
                DebugOut(string.Format(ResourceLoader.GetString(1061), this._WindowsIdentity.Token.ToString(), this._WindowsIdentity.User.ToString()));
            }

        /// <summary>
        /// Logged before and after forwarding, so a missing second line shows the manager's Command
        /// did not return normally.
        /// </summary>
        void
        IClientInfo.Command(Guid id, ServiceCmd type, string User, string Value)
            {
                DebugOut(ResourceLoader.GetString(1108)
                    +((object)type).ToString()
                    +ResourceLoader.GetString(138)
                    +User
                    +ResourceLoader.GetString(138)
                    +Value
                    +ResourceLoader.GetString(1137));
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.Command(id, type, User, Value);
                    };
                DebugOut(ResourceLoader.GetString(1140)
                    +((object)type).ToString()
                    +ResourceLoader.GetString(138)
                    +User
                    +ResourceLoader.GetString(138)
                    +Value
                    +ResourceLoader.GetString(1137));
            }

        /// <summary>
        /// Reads the adapter list from Managers' database object, not from the signal manager, but
        /// only while registered. Any exception, including the NullReferenceException when the "as"
        /// cast yields null, is logged and swallowed; in that case and when unregistered an empty
        /// array is returned.
        /// </summary>
        CMIOB_Adapter[] IClientInfo.GetCMIOB_AdapterList()
            {
                try
                    {
                        // The conditional expression yields _SrvManagSignals in both branches, so
                        // this is the same registration test used elsewhere.
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_AdapterList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1169));
                    };

                return new List<CMIOB_Adapter>().ToArray();
            }

        /// <summary>
        /// Same pattern as the adapter list: registered sessions read the IP/MAC list from the
        /// database object, any failure or no registration gives an empty array.
        /// </summary>
        CMIOB_IPMac[] IClientInfo.GetCMIOB_IPMacList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_IPMacList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1210));
                    };

                return new List<CMIOB_IPMac>().ToArray();
            }

        /// <summary>
        /// Same pattern for the extended computer list; an exception is logged with its own message
        /// and results in an empty array.
        /// </summary>
        CMIOB_ComputerExtended[] IClientInfo.GetCMIOB_ComputerExtendedList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_ComputerExtendedList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1247));
                    };

                return new List<CMIOB_ComputerExtended>().ToArray();
            }

        /// <summary>
        /// Same pattern for the connection list.
        /// </summary>
        CMIOB_Connection[] IClientInfo.GetCMIOB_ConnectionList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_ConnectionList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1306));
                    };

                return new List<CMIOB_Connection>().ToArray();
            }

        /// <summary>
        /// Same pattern for the TR-064 router list.
        /// </summary>
        CMIOB_TR64Router[] IClientInfo.GetCMIOB_TR64RouterList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_TR64RouterList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1353));
                    };

                return new List<CMIOB_TR64Router>().ToArray();
            }

        /// <summary>
        /// Same pattern for the RAS entry list.
        /// </summary>
        CMIOB_RASEntry[] IClientInfo.GetCMIOB_RASEntryList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_RASEntryList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1400));
                    };

                return new List<CMIOB_RASEntry>().ToArray();
            }

        /// <summary>
        /// Same pattern for the WLAN BSSID list.
        /// </summary>
        CMIOB_WLanBssid[] IClientInfo.GetCMIOB_WLanBssidList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_WLanBssidList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1443));
                    };

                return new List<CMIOB_WLanBssid>().ToArray();
            }

        /// <summary>
        /// Same pattern for the WLAN profile list.
        /// </summary>
        CMIOB_WLanProfile[] IClientInfo.GetCMIOB_WLanProfileList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_WLanProfileList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1488));
                    };

                return new List<CMIOB_WLanProfile>().ToArray();
            }

        /// <summary>
        /// Same pattern for the UPnP device list.
        /// </summary>
        CMIOB_UPnPDevice[] IClientInfo.GetCMIOB_UPnPDeviceList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_UPnPDeviceList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1537));
                    };

                return new List<CMIOB_UPnPDevice>().ToArray();
            }

        /// <summary>
        /// Same pattern for the media center list; unregistered sessions and failures both yield an
        /// empty array.
        /// </summary>
        CMIOB_MedienCenter[] IClientInfo.GetCMIOB_MedienCenterList()
            {
                try
                    {
                        if(null!=(_SrvManagSignals==null?null:_SrvManagSignals))
                            {
                                return (Managers.MioDatabase4Signal as IManagMIOBDatabase).GetCMIOB_MedienCenterList();
                            };
                    }
                catch(Exception e)
                    {
                        DebugOut(e, ResourceLoader.GetString(1584));
                    };

                return new List<CMIOB_MedienCenter>().ToArray();
            }


        /// <summary>
        /// Forwards a firmware upgrade request with both MAC addresses and the new URL; only the
        /// client id is logged.
        /// </summary>
        void
        IClientInfo.StartLEASpeedportFWUpgrade(
            Guid clientInfoID_p,  
            MACAddress deviceMac_p,
            MACAddress ownMac_p,
            string newUrl_p)
            {
                DebugOut(ResourceLoader.GetString(1635)+clientInfoID_p.ToString());
                if(null!=_SrvManagSignals)
                    {
                        _SrvManagSignals.StartLEASpeedportFWUpgrade(
                            clientInfoID_p, 
                            deviceMac_p,
                            ownMac_p,
                            newUrl_p);
                    };
            }

        /// <summary>
        /// Starts from Unexpected, so an unregistered session returns Unexpected instead of calling
        /// the manager.
        /// </summary>
        CommonReturn IClientInfo.SelectMask(
            Guid id, 
            CMIOBObjectMask mask)
            {
                CommonReturn result=CommonReturn.Unexpected;
                DebugOut(ResourceLoader.GetString(1696)+((object)mask).ToString()+ResourceLoader.GetString(1137));
                if(null!=_SrvManagSignals)
                    {
                        result=_SrvManagSignals.SelectMask(id, mask);
                    };
                return result;
            }

        /// <summary>
        /// With EXTDEBUG_OUT undefined, calls to this method and the evaluation of their arguments
        /// are removed. The message is prefixed, followed by a separator, then the full exception
        /// text on a new line.
        /// </summary>
        [Conditional("EXTDEBUG_OUT")]
        private void DebugOut(Exception e, string message)
            {
                DebugOut(ResourceLoader.GetString(1725)+message.ToString()+ResourceLoader.GetString(823)+Environment.NewLine+e.ToString());
            }

        /// <summary>
        /// Every line carries the short session id, so output from concurrent sessions can be told
        /// apart.
        /// </summary>
        [Conditional("EXTDEBUG_OUT")]
        private void
        DebugOut(string message)
            {
                OutputHelper.WriteLine(ResourceLoader.GetString(1752)+GetShortSessionID()+ResourceLoader.GetString(1759)+message);
            }
    }
}
