/*
 * Holds per-adapter snapshot state and a list of IP/MAC records for an adapter host, together with
 * a database worker that is also kept through its IManagMIOBDatabase interface. Each collection
 * has its own lock object. Dispose sets the disposed flag first, then clears and nulls both
 * collections under their locks, and finally drops the host and database references, so any later
 * access to the collections must handle null.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SystemNetwork;
using MInfraIS2Agents;

namespace AdapterSupport
{
    internal sealed partial class AdapterMonitor : IAgentAdapterCallback, IAgentBaseCallback, IDisposable
    {
        /// <summary>
        /// Volatile so a disposal on one thread is seen by other threads without taking either
        /// lock.
        /// </summary>
        private volatile bool disposed;

        private IAdapterHost host;

        private DBCMIOBWorker dbWorker;

        private IManagMIOBDatabase database;

        /// <summary>
        /// Starts null; Dispose checks for null before locking, so an instance that never filled
        /// this list disposes without error.
        /// </summary>
        private List<CMIOB_IPMac> ipMacs;

        private object ipMacsLock = new object();

        /// <summary>
        /// Keyed by a string; entries are struct values, so a value read from here is a copy.
        /// </summary>
        private Dictionary<string, AdapterSnapshot> snapshots = new Dictionary<string, AdapterSnapshot>();

        private object snapshotsLock = new object();

        public AdapterMonitor(IAdapterHost sender, DBCMIOBWorker dbw)
        {
            this.host = sender;
            this.dbWorker = dbw;
            // Both fields refer to the same object, which is used through its own type and through
            // the IManagMIOBDatabase interface.
            this.database = this.dbWorker;

        }

        public void Dispose()
        {
            this.disposed = true;

            // The null check is repeated on every Dispose call; after the first call the field is
            // null and the block is skipped.
            if (this.snapshots != null)
            {
                lock (this.snapshotsLock)
                {
                    this.snapshots.Clear();
                    this.snapshots = null;
                }
            }

            if (this.ipMacs != null)
            {
                lock (this.ipMacsLock)
                {
                    this.ipMacs.Clear();
                    this.ipMacs = null;
                }
            }

            this.host = null;
            this.dbWorker = null;
            this.database = null;
        }

        public delegate void AdapterChangedHandler(string DeviceID, IAgentAdapter agentAdapterProxy, CMIOB_Adapter adapter);


        /// <summary>
        /// Because this is a struct, changing a field of a snapshot read from the dictionary has no
        /// effect until the value is stored back under its key.
        /// </summary>
        private struct AdapterSnapshot
        {
            public IAgentAdapter proxy;

            public CMIOB_Adapter adapter;

            /// <summary>
            /// Kept beside adapter so a current and an earlier adapter value can be held together
            /// in one entry.
            /// </summary>
            public CMIOB_Adapter previous;
            
            public AdapterInfoChanges changes;
        }

    }
}
