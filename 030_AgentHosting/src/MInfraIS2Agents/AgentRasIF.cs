using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Ras;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The RAS agent: reads the entries of the system phonebook and of the user's phonebook and
    /// the active dial-up connections through the RAS API (MSystemHlp.Ras) into the CMIOB
    /// database, and reports them to its clients. Init reads once, ForceRasRefresh and a new user
    /// phonebook read again. Where the RAS API is missing the read fails with its error and the
    /// agent stays up.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, Namespace = "MInfraIS2AgentsBH")]
    public sealed class AgentRasIF : AgentBase<IAgentRas, IAgentRasCallback>, IAgentRas
    {
        private readonly object readLock = new object();
        private DBCMIOBWorker dbWorker;
        private string user;
        private string userPhonebook;

        public AgentRasIF()
            : base(AgentType.AgentRas, false)
        {
        }

        protected override ICallbackHandler<IAgentRasCallback> CreateCallbackInstance()
        {
            return new AgentRasCallbackHandler(this);
        }

        protected override void OnDispose()
        {
            StopDatabase();
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            dbWorker = new DBCMIOBWorker();
            dbWorker.StartManagMIOBs("AgentRas");
            SetState(AgentState.Init);
            ReadLater(null);
            return AgentReturn.OK;
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            if (ret != AgentReturn.OK)
                return ret;
            lock (readLock)
            {
                StopDatabase();
            }
            SetState(AgentState.NotInit);
            return AgentReturn.OK;
        }

        public AgentReturn Pause()
        {
            return CheckPause();
        }

        public AgentReturn Resume()
        {
            return CheckResume();
        }

        public AgentReturn Abort()
        {
            return CheckAbort();
        }

        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            SetPrioSuccess(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return new Footprint(0, 0, 0, 0, 0);
        }

        public void ForceRasRefresh(string EntryName)
        {
            AddCallback();
            ReadLater(string.IsNullOrEmpty(EntryName) ? null : EntryName);
        }

        public void SetUserRasPhonebook(string User, string PhoneBookPath)
        {
            AddCallback();
            user = User;
            userPhonebook = PhoneBookPath;
            ReadLater(null);
        }

        private void StopDatabase()
        {
            if (dbWorker != null)
                dbWorker.StopManagMIOBs();
            dbWorker = null;
        }

        private void ReadLater(string entryName)
        {
            ThreadPool.QueueUserWorkItem(delegate { Read(entryName); });
        }

        /// <summary>
        /// Reads the entries (only entryName when given) and the connections; the clients get
        /// the entries read.
        /// </summary>
        private void Read(string entryName)
        {
            lock (readLock)
            {
                if (dbWorker == null)
                    return;
                try
                {
                    List<CMIOB_RASEntry> entries = new List<CMIOB_RASEntry>();
                    ReadEntries(null, entryName, entries);
                    if (!string.IsNullOrEmpty(userPhonebook))
                        ReadEntries(userPhonebook, entryName, entries);
                    GetCallbackInstance().EntryListReceived(entries.ToArray());
                    ReadConnections(entries);
                }
                catch (Exception ex)
                {
                    // No RAS API (rasapi32) on this system.
                    SetLastError(ex is DllNotFoundException || ex is EntryPointNotFoundException ? (int)RasError.ERROR_INVALID_FUNCTION : -1);
                    MTraceBase.Trace("AgentRas read failed: " + ex.Message);
                }
            }
        }

        private void ReadEntries(string phonebook, string entryName, List<CMIOB_RASEntry> entries)
        {
            string[] names, phonebooks;
            bool[] allUsers;
            RasError err = RasHelper.RasEnumEntries(phonebook, out names, out phonebooks, out allUsers);
            if (err != RasError.ERROR_SUCCESS)
            {
                SetLastError((int)err);
                return;
            }
            for (int i = 0; i < names.Length; i++)
            {
                if (entryName != null && names[i] != entryName)
                    continue;
                string book = string.IsNullOrEmpty(phonebooks[i]) ? phonebook : phonebooks[i];
                RasEntry entry = new RasEntry();
                string[] alternates = null;
                if (RasHelper.RasGetEntryProperties(book, names[i], ref entry, ref alternates) != RasError.ERROR_SUCCESS)
                    continue;
                CMIOB_RASEntry ob = dbWorker.GetOrCreateCMIOB_RASEntry(entry.guidId);
                ob.EntryName = names[i];
                ob.PhonebookPath = book;
                ob.bAllUsers = allUsers[i];
                ob.User = allUsers[i] ? null : user;
                ob.szAreaCode = entry.szAreaCode;
                ob.szLocalPhoneNumber = entry.szLocalPhoneNumber;
                ob.szDeviceType = entry.szDeviceType;
                ob.szDeviceName = entry.szDeviceName;
                ob.dwType = entry.dwType;
                ob.Visibility = Visibility.Detected;
                dbWorker.InfoCMIOB_RASEntryChange(ob);
                entries.Add(ob);
            }
            // A stored entry of this phonebook that it no longer lists is no longer detected.
            foreach (CMIOB_RASEntry gone in dbWorker.GetCMIOB_RASEntryList())
            {
                bool ofThisPhonebook = phonebook != null ? gone.PhonebookPath == phonebook
                    : string.IsNullOrEmpty(userPhonebook) || gone.PhonebookPath != userPhonebook;
                if (!ofThisPhonebook || gone.Visibility == Visibility.NotDetected || Array.IndexOf(names, gone.EntryName) >= 0
                    || (entryName != null && gone.EntryName != entryName))
                    continue;
                gone.Visibility = Visibility.NotDetected;
                dbWorker.InfoCMIOB_RASEntryChange(gone);
            }
        }

        /// <summary>
        /// One RAS connection object per entry: connected while RAS lists it as active.
        /// </summary>
        private void ReadConnections(List<CMIOB_RASEntry> entries)
        {
            RasConn[] active;
            if (RasHelper.RasEnumConnections(out active) != RasError.ERROR_SUCCESS)
                return;
            foreach (CMIOB_RASEntry entry in entries)
            {
                bool connected = Array.Exists(active, c => c.guidEntry == entry.Guid);
                CMIOB_Connection connection = connected
                    ? dbWorker.GetOrCreateCMIOB_Connection(ConnectionType.RAS, entry.Guid.ToString())
                    : dbWorker.FindCMIOB_Connection(ConnectionType.RAS, entry.Guid.ToString());
                if (connection == null || (connection.RASConnected == connected && connection.RASEntryName == entry.EntryName))
                    continue;
                connection.RASConnected = connected;
                connection.RASEntryName = entry.EntryName;
                connection.RASGuidEntry_Key = entry.Guid;
                dbWorker.InfoCMIOB_ConnectionChange(connection);
                GetCallbackInstance().ConnectionStateReceived(connection);
            }
        }
    }
}
