/*
 * Holds a database worker, also referenced through its IManagMIOBDatabase interface, plus a
 * disposed flag; Dispose sets the flag and drops both references.
 */
using System;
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
    internal sealed partial class InfoCache : IDisposable
    {
        private volatile bool disposed;
        private DBCMIOBWorker dbWorker;
        private IManagMIOBDatabase database;

        public InfoCache(DBCMIOBWorker mIOBWorker)
        {
            this.dbWorker = mIOBWorker;
            this.database = this.dbWorker;
        }

        /// <summary>
        /// Tests one item whose type derives from CMIOB_BaseOb and returns whether it matches.
        /// </summary>
        private delegate bool InfoPredicate<T0>(T0 rtr) where T0 : CMIOB_BaseOb;

        public void Dispose()
        {
            this.disposed = true;
            this.dbWorker = null;
            this.database = null;
        }
    }
}
