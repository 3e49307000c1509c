/*
 * Extends IManagMIOBDatabase with ten Save overloads, one per record class; the overload is picked
 * at compile time from the argument's static type, not from the type of the object at runtime.
 */
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace MInfraIS2Mgmt
{
    public interface IMioDatabase4Signal : IManagMIOBDatabase
    {
        void Save(CMIOB_Adapter cMIOB_Adapter);
        void Save(CMIOB_IPMac cMIOB_IPMac);
        void Save(CMIOB_ComputerExtended cMIOB_ComputerExtended);
        void Save(CMIOB_Connection CMIOB_Connection);
        void Save(CMIOB_TR64Router CMIOB_TR64Router);
        void Save(CMIOB_RASEntry CMIOB_RASEntry);
        void Save(CMIOB_WLanBssid CMIOB_WLanBssid);
        void Save(CMIOB_WLanProfile CMIOB_WLanProfile);
        void Save(CMIOB_UPnPDevice CMIOB_UPnPDevice);
        void Save(CMIOB_MedienCenter CMIOB_MedienCenter);
    }
}
