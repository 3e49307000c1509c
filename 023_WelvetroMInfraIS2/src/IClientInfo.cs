using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The service's interface to its clients (the desktop program): register, start and steer the
    /// scan, read the object lists and hand in the user's settings. Changes come back through
    /// IClientInfoCallback.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", SessionMode = SessionMode.Required, CallbackContract = typeof(IClientInfoCallback))]
    public interface IClientInfo
    {
        [OperationContract]
        ClientRegisterReturn Register(Guid id, ClientType clientType, string version, string user);

        [OperationContract]
        void UnRegister(Guid id);

        [OperationContract]
        void SetStarter();

        [OperationContract]
        void StartScan(Guid id, int Prio, StartScanParams StartScanParams);

        [OperationContract]
        void StopScan(Guid id);

        [OperationContract]
        void ChangePrio(Guid id, int prio);

        [OperationContract]
        void AutoScan(Guid id, bool On);

        [OperationContract]
        CMIOB_Adapter[] GetCMIOB_AdapterList();

        [OperationContract]
        CMIOB_IPMac[] GetCMIOB_IPMacList();

        [OperationContract]
        CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList();

        [OperationContract]
        CMIOB_Connection[] GetCMIOB_ConnectionList();

        [OperationContract]
        CMIOB_TR64Router[] GetCMIOB_TR64RouterList();

        [OperationContract]
        CMIOB_RASEntry[] GetCMIOB_RASEntryList();

        [OperationContract]
        CMIOB_WLanBssid[] GetCMIOB_WLanBssidList();

        [OperationContract]
        CMIOB_WLanProfile[] GetCMIOB_WLanProfileList();

        [OperationContract]
        CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList();

        [OperationContract]
        CMIOB_MedienCenter[] GetCMIOB_MedienCenterList();

        [OperationContract]
        void SetUserInfos(Guid id, Guid BaseObID, CMIOBObjectType Type, UserInfo UserInfo);

        [OperationContract]
        void SetMedienCenterInfos(string userName, WebDAVDriveInfo info);

        [OperationContract]
        void SetUserProxy(Guid id, InternetProxySettings UserProxySettings);

        [OperationContract]
        void SetUserRasPhonebook(Guid id, string User, string PhoneBookPath);

        [OperationContract]
        void SetHotspotSsids(Guid id, Dictionary<string, List<string>> HotspotSsidsWhispr, Dictionary<string, List<string>> HotspotSsidsManual);

        [OperationContract]
        void SetOnlineCheckParams(Guid id, string onlineCheckURI, int onlineCheckInterval);

        [OperationContract]
        void IsAlive(Guid id);

        [OperationContract]
        ServiceState GetServiceState(Guid id);

        [OperationContract(IsOneWay = true)]
        void Command(Guid id, ServiceCmd cmd, string Param1, string Param2);

        [OperationContract]
        void StartLEASpeedportFWUpgrade(Guid id, MACAddress mac, MACAddress adapterMac, string FWPath);

        [OperationContract]
        CommonReturn SelectMask(Guid id, CMIOBObjectMask mask);
    }
}
