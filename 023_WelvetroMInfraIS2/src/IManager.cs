/*
 * Declares the WCF contracts between a manager service and its clients, plus one plain interface
 * and a shared state enum. Three duplex service contracts each name a callback interface that the
 * client implements and supplies when it opens the channel, so the service can push notifications
 * back over the same session. Every callback operation is one-way, so the service never waits for
 * a client to process a notification. ISrvManagSignals has no WCF attributes and is called
 * directly, with most members taking the caller's Guid id. ManagerState is the enum returned by
 * the GetAlive and GetState operations and passed to IsInited and StateChanged.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace Welvetro.MInfraIS2
{

    /// <summary>
    /// Because of CallbackContract, the binding must support duplex sessions and the client must
    /// provide an IManagAdapterCallback implementation, on which StateChanged and firmware-upgrade
    /// reports arrive.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IManagAdapterCallback))]
    public interface IManagAdapter
    {
        /// <summary>
        /// Request-reply, so the caller blocks until the bool result arrives; the root path and
        /// scanning parameters travel together in this one call.
        /// </summary>
        [OperationContract]
        bool Init(string ClientDataRootPath,
                  ServiceScanModeParams ScanningMode);

        /// <summary>
        /// Returns a bool like Init; the void control operations below are still request-reply, so
        /// the caller waits for each to finish and a service fault reaches it as an exception.
        /// </summary>
        [OperationContract]
        bool Resume();

        //Service starten
        [OperationContract]
        void Start();

        //Service beenden
        [OperationContract]
        void Stop();

        //Prio-Level des Services ändern
        [OperationContract]
        void ChangePrio(Int32 prio);


        //Thread abschalten
        [OperationContract]
        void Abort();

        //Garbage aufräumen
        [OperationContract]
        void Cleanup();

        /// <summary>
        /// WithCallback lets the caller ask for a reply over the callback channel in addition to
        /// the returned state.
        /// </summary>
        [OperationContract]
        ManagerState GetAlive(bool WithCallback);


        /// <summary>
        /// One-way: the call returns once the message is sent, so the caller gets neither a result
        /// nor a fault; Param1 and Param2 are free-form strings read according to cmd.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Command(ServiceCmd cmd, string Param1, string Param2);

        /// <summary>
        /// Starts the upgrade; progress and the final result come back later through the
        /// LEASpeedportFWUpgrade callback, which carries a MAC address so reports can be matched to
        /// the device.
        /// </summary>
        [OperationContract]
        void StartLEASpeedportFWUpgrade(MACAddress mac, MACAddress adapterMac, string FWPath);

    }



    /// <summary>
    /// Implemented by the client and invoked by the service; IManagAdapter names it as its callback
    /// contract, so it needs no ServiceContract attribute of its own.
    /// </summary>
    public interface IManagAdapterCallback
    {
        /// <summary>
        /// Being one-way, the service's call returns once the message is sent, and an exception in
        /// the client's handler does not travel back to the service.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PrioChanged();

        //wird nur bei Fehlerfall angefordert
        [OperationContract(IsOneWay = true)]
        void Database2WMIError(string str);

        //wird nur bei erfolgreichem Kommunikationstest angefordert
        [OperationContract(IsOneWay = true)]
        void IsAlive();

        /// <summary>
        /// Sends both the new and the previous state, so a handler can react to a specific
        /// transition, such as Init to Error, without keeping its own copy.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void StateChanged(ManagerState newState,
                          ManagerState oldState);

        /// <summary>
        /// Identifies the adapter by its DeviceID string, the same key that
        /// GetOrCreateCMIOB_Adapter uses.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SignalAdapterActionModeChanged(String DeviceID,
                                            AdapterActionModeParams ActionModeParams,
                                            Boolean MasterSetNotInSync);

        /// <summary>
        /// Progress and result of a LEA firmware upgrade started with StartLEASpeedportFWUpgrade.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void LEASpeedportFWUpgrade(MSystemHlp.SELROLIA.Firmware.HomeplugUpgradeProgress progress,
                                   MSystemHlp.OS.SystemErrorCodes ec,
                                   MSystemHlp.SELROLIA.Firmware.LEAUpgradeResult res,
                                   MACAddress mac);




    }





    /// <summary>
    /// Every object type has a GetOrCreate and a Find operation with the same key parameters, plus
    /// a List operation that returns an array.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IManagMIOBDatabaseCallback))]
    public interface IManagMIOBDatabase
    {
        //http://msdn.microsoft.com/en-us/library/ms734699.aspx
        [OperationContract]
        void SaveAllCMIOBs();

        /// <summary>
        /// The key is both MAC addresses together, so the same MacAddress paired with a different
        /// MACAddressNBUnitID is a different key.
        /// </summary>
        [OperationContract]
        CMIOB_IPMac GetOrCreateCMIOB_IPMac(MACAddress MacAddress,
                                           MACAddress MACAddressNBUnitID);

        [OperationContract]
        CMIOB_IPMac FindCMIOB_IPMac(MACAddress MacAddress,
                                    MACAddress MACAddressNBUnitID);

        [OperationContract]
        CMIOB_IPMac[] GetCMIOB_IPMacList();

        /// <summary>
        /// Returns an array, so one IP string may yield several entries.
        /// </summary>
        [OperationContract]
        CMIOB_IPMac[] FindCMIOB_IPMac4IP(String Ip);

        [OperationContract]
        CMIOB_Adapter GetOrCreateCMIOB_Adapter(String DeviceID);

        [OperationContract]
        CMIOB_Adapter FindCMIOB_Adapter(String DeviceID);

        /// <summary>
        /// A second lookup path for adapters, by Guid instead of the DeviceID string used above.
        /// </summary>
        [OperationContract]
        CMIOB_Adapter FindCMIOB_Adapter2Guid(Guid guid);

        [OperationContract]
        CMIOB_Adapter[] GetCMIOB_AdapterList();

        [OperationContract]
        CMIOB_ComputerExtended GetOrCreateCMIOB_ComputerExtended(Guid Guid);

        [OperationContract]
        CMIOB_ComputerExtended FindCMIOB_ComputerExtended(Guid Guid);

        [OperationContract]
        CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList();


        [OperationContract]
        CMIOB_TR64Router GetOrCreateCMIOB_TR64Router(String Serialnumber);

        [OperationContract]
        CMIOB_TR64Router FindCMIOB_TR64Router(String Serialnumber);

        [OperationContract]
        CMIOB_TR64Router[] GetCMIOB_TR64RouterList();

        /// <summary>
        /// The key is the connection type together with one string, so the same string under two
        /// connection types is two different keys.
        /// </summary>
        [OperationContract]
        CMIOB_Connection GetOrCreateCMIOB_Connection(ConnectionType eConnectionType,
                                                     String SerialnumberOrBSSIDOrMACOrGuid);

        [OperationContract]
        CMIOB_Connection FindCMIOB_Connection(ConnectionType eConnectionType,
                                              String SerialnumberOrBSSIDOrMACOrGuid);

        [OperationContract]
        CMIOB_Connection[] GetCMIOB_ConnectionList();


        [OperationContract]
        CMIOB_RASEntry GetOrCreateCMIOB_RASEntry(Guid Guid);

        [OperationContract]
        CMIOB_RASEntry FindCMIOB_RASEntry(Guid Guid);

        [OperationContract]
        CMIOB_RASEntry[] GetCMIOB_RASEntryList();

        /// <summary>
        /// BSSID keys are scoped to an adapter DeviceID, so one BSSID seen through two adapters
        /// gives two keys; WLan profiles are scoped the same way by profile name.
        /// </summary>
        [OperationContract]
        CMIOB_WLanBssid GetOrCreateCMIOB_WLanBssid(MACAddress Bssid,
                                                   string AdapterDeviceID);

        [OperationContract]
        CMIOB_WLanBssid FindCMIOB_WLanBssid(MACAddress Bssid,
                                            string AdapterDeviceID);

        [OperationContract]
        CMIOB_WLanBssid[] GetCMIOB_WLanBssidList();

        [OperationContract]
        CMIOB_WLanProfile GetOrCreateCMIOB_WLanProfile(string ProfileName,
                                                       string AdapterDeviceID);

        [OperationContract]
        CMIOB_WLanProfile FindCMIOB_WLanProfile(string ProfileName,
                                                string AdapterDeviceID);
        [OperationContract]
        CMIOB_WLanProfile[] GetCMIOB_WLanProfileList();



        [OperationContract]
        CMIOB_UPnPDevice GetOrCreateCMIOB_UPnPDevice(String UDN);

        [OperationContract]
        CMIOB_UPnPDevice FindCMIOB_UPnPDevice(String UDN);

        [OperationContract]
        CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList();

        [OperationContract]
        CMIOB_MedienCenter GetOrCreateCMIOB_MedienCenter(string userName);


        [OperationContract]
        CMIOB_MedienCenter FindCMIOB_MedienCenter(string userName);

        [OperationContract]
        CMIOB_MedienCenter[] GetCMIOB_MedienCenterList();



        [OperationContract]
        void CleanUp();

        /// <summary>
        /// Same WithCallback pattern as IManagAdapter.GetAlive; GetState returns the state with no
        /// callback option.
        /// </summary>
        [OperationContract]
        ManagerState GetAlive(bool WithCallback);


        [OperationContract]
        ManagerState GetState();
    }



    /// <summary>
    /// Callback side of the database contract; IsInited hands the client a ManagerState value.
    /// </summary>
    public interface IManagMIOBDatabaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void IsInited(ManagerState State);

        //wird nur bei erfolgreichem Kommunikationstest angefordert
        [OperationContract(IsOneWay = true)]
        void IsAlive();
    }




    /// <summary>
    /// The caller pushes one changed object per call, with one operation for each object type of
    /// the database contract. These operations are request-reply, unlike the callbacks, so the
    /// caller waits until each change is accepted.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IManagMIOBSignalsCallback))]
    public interface IManagMIOBSignals
    {
        //http://msdn.microsoft.com/en-us/library/ms734699.aspx
        [OperationContract]
        void InfoCMIOB_AdapterChange(CMIOB_Adapter CMIOB_Adapter);

        [OperationContract]
        void InfoCMIOB_IPMacChange(CMIOB_IPMac CMIOB_IPMac);

        [OperationContract]
        void InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended CMIOB_ComputerExtended);

        [OperationContract]
        void InfoCMIOB_ConnectionChange(CMIOB_Connection CMIOB_Connection);

        [OperationContract]
        void InfoCMIOB_TR64RouterChange(CMIOB_TR64Router CMIOB_TR64Router);

        [OperationContract]
        void InfoCMIOB_RASEntryChange(CMIOB_RASEntry CMIOB_RASEntry);

        [OperationContract]
        void InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid CMIOB_WLanBssid);

        [OperationContract]
        void InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile CMIOB_WLanProfile);


        [OperationContract]
        void InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice CMIOB_UPnPDevice);

        [OperationContract]
        void InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter CMIOB_MedienCenter);

        [OperationContract]
        ManagerState GetState();

        /// <summary>
        /// Unlike the other GetAlive operations, this one also sends the caller's ServiceState to
        /// the service.
        /// </summary>
        [OperationContract]
        ManagerState GetAlive(bool WithCallback,
                              ServiceState ServiceState);
    }



    public interface IManagMIOBSignalsCallback
    {
        [OperationContract(IsOneWay = true)]
        void IsInited(ManagerState State);

        //wird nur bei erfolgreichem Kommunikationstest angefordert
        [OperationContract(IsOneWay = true)]
        void IsAlive();
    }




    /// <summary>
    /// All members take the client Guid id first except SetMedienCenterInfos, SetStarter and
    /// GetStarter.
    /// </summary>
    public interface ISrvManagSignals
    {
        /// <summary>
        /// UnRegister takes the same id, callback handler and short session id, so a client has to
        /// keep all three from registration until it unregisters.
        /// </summary>
        ClientRegisterReturn Register(Guid id,
                                      IClientInfoCallback InfoCallbackHandler,
                                      ClientType clientType,
                                      string version,
                                      string user,
                                      IClientInfo client,
                                      String ShortSessionID);

        void UnRegister(Guid id, IClientInfoCallback InfoCallbackHandler, String ShortSessionID);

        void StartScan(Guid id, Int32 Prio, StartScanParams StartScanParams);

        void StopScan(Guid id);

        void ChangePrio(Guid id, Int32 prio);

        void AutoScan(Guid id, Boolean On);

        void SetUserInfos(Guid id, Guid BaseObID, CMIOBObjectType Type, UserInfo UserInfo);

        void SetMedienCenterInfos(string userName, MSystemHlp.WebDAVDriveInfo info);

        void SetUserProxy(Guid id, MSystemHlp.Web.InternetProxySettings UserProxySettings);

        void SetOnlineCheckParams(Guid id,
                                  String onlineCheckURI,
                                  Int32 onlineCheckInterval);

        void SetUserRasPhonebook(Guid id, String User, String PhoneBookPath);

        void SetHotspotSsids(Guid id,
                             System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> HotspotSsidsWhispr,
                             System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> HotspotSsidsManual);

        void IsAlive(Guid id);

        ServiceState GetServiceState(Guid id);

        void Command(Guid id, ServiceCmd cmd, string Param1, string Param2);

        /// <summary>
        /// Takes a WindowsIdentity with no client id, and GetStarter returns one, so these two
        /// members are not tied to any registered client.
        /// </summary>
        void SetStarter(System.Security.Principal.WindowsIdentity callerWindowsIdentity);

        System.Security.Principal.WindowsIdentity GetStarter();


        void StartLEASpeedportFWUpgrade(Guid id, MACAddress mac, MACAddress adapterMac, string FWPath);

        CommonReturn SelectMask(Guid id, CMIOBObjectMask mask);


        /// <summary>
        /// Same parameters as Register; its counterpart UnRegisterInternally, unlike UnRegister,
        /// takes no ShortSessionID.
        /// </summary>
        ClientRegisterReturn RegisterInternally(Guid id,
                                                IClientInfoCallback InfoCallbackHandler,
                                                ClientType clientType,
                                                string version,
                                                string user,
                                                IClientInfo client,
                                                String ShortSessionID);

        void UnRegisterInternally(Guid id,
                                  IClientInfoCallback InfoCallbackHandler);


    }


    /// <summary>
    /// Only members marked EnumMember form the data contract, so its serialized values are NotInit
    /// = 0, Init = 1 and Error = 2.
    /// </summary>
    [DataContract]
    public enum ManagerState
    {
        [EnumMember()]
        NotInit = 0,
        [EnumMember()]
        Init,
        [EnumMember()]
        Error,
        /// <summary>
        /// Aliases that share the numeric values of NotInit and Error, so NotInitialized == NotInit
        /// and Dead == Error are true. A received 0 or 2 is the same enum value whichever name the
        /// code uses.
        /// </summary>
        NotInitialized = NotInit,
        Dead = Error
    }

}
