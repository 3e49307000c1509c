using System;
using System.ServiceModel;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// What the service pushes to a registered client: changed objects, its state, commands and the
    /// progress of a HomePlug firmware upgrade.
    /// </summary>
    public interface IClientInfoCallback
    {
        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_Adapter(SignalTyp Typ, CMIOB_Adapter InfoCMIOB_Adapter);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_IPMac(SignalTyp Typ, CMIOB_IPMac InfoCMIOB_IPMac);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_ComputerExtended(SignalTyp Typ, CMIOB_ComputerExtended CMIOB_ComputerExtended);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_Connection(SignalTyp Typ, CMIOB_Connection InfoCMIOB_Connection);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_TR64Router(SignalTyp Typ, CMIOB_TR64Router CMIOB_TR64Router);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_RASEntry(SignalTyp Typ, CMIOB_RASEntry InfoCMIOB_RASEntry);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_WLanBssid(SignalTyp Typ, CMIOB_WLanBssid CMIOB_WLanBssid);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_WLanProfile(SignalTyp Typ, CMIOB_WLanProfile InfoCMIOB_WLanProfile);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_UPnPDevice(SignalTyp Typ, CMIOB_UPnPDevice InfoCMIOB_UPnPDevice);

        [OperationContract(IsOneWay = true)]
        void InfoCMIOB_MedienCenter(SignalTyp Typ, CMIOB_MedienCenter InfoCMIOB_MedienCenter);

        [OperationContract(IsOneWay = true)]
        void RequestAlive(ServiceState ServiceState);

        [OperationContract(IsOneWay = true)]
        void InfoServiceState(SignalTyp Typ, ServiceState ServiceState);

        [OperationContract(IsOneWay = true)]
        void ClientCommand(Guid guid, ClientCommand cmd, string Param1, string Param2);

        [OperationContract(IsOneWay = true)]
        void LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac);
    }
}
