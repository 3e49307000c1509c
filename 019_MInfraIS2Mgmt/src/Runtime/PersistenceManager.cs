/*
 * Declares the state for PersistenceManager: one BasePersistent store for each CMIOB type, two
 * file names, a debug flag and a ManagerState. This constructor assigns only the state, set to
 * NotInitialized, and the debug flag.
 */
using System;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using MInfraIS2Mgmt.MIOBDatabase;

namespace MInfraIS2Mgmt.Runtime
{
    #region PersistenceManager
    internal sealed partial class PersistenceManager : IMioDatabase4Signal
    {
        private Boolean _isdebug = false;

        private String _filenameAdapter,
            _filenameTR64Router;
        /// <summary>
        /// Each store is keyed by the type's identifier: a Guid for ComputerExtended and RASEntry,
        /// and a string for the others.
        /// </summary>
        BasePersistent<CMIOB_Adapter, string> AdapterDatabase;
        BasePersistent<CMIOB_TR64Router, string> TR64RouterDatabase;
        BasePersistent<CMIOB_WLanBssid, String> WLanBssidDatabase;
        BasePersistent<CMIOB_IPMac, String> IPMacDatabase;
        BasePersistent<CMIOB_ComputerExtended, Guid> ComputerExtendedDatabase;
        BasePersistent<CMIOB_Connection, String> ConnectionDatabase;
        BasePersistent<CMIOB_RASEntry, Guid> RASEntryDatabase;
        BasePersistent<CMIOB_WLanProfile, String> WLanProfileDatabase;
        BasePersistent<CMIOB_UPnPDevice, String> UPnPDeviceDatabase;
        BasePersistent<CMIOB_MedienCenter, String> MedienCenterDatabase;
        private ManagerState _state;

        public PersistenceManager()
            : base()
        {
            State = ManagerState.NotInitialized;
            _isdebug = false;
        }

        /// <summary>
        /// The setter is private, so other classes can read the state but never change it.
        /// </summary>
        public ManagerState State
        {
            get { return _state; }
            private set { _state = value; }
        }
    }
    #endregion
}
