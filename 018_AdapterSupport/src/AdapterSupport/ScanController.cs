/*
 * Bundles the manager callback, database worker, adapter monitor and scan parameters used for
 * scanning. The constructor stores the three references it is given, and Dispose sets the disposed
 * flag and nulls them.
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
    internal sealed partial class ScanController : IDisposable
    {
        private volatile bool disposed;
        private IManagAdapterCallback managCallback;
        private DBCMIOBWorker dbWorker;
        private IManagMIOBDatabase database;
        private AdapterMonitor adapterMonitor;

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        private ServiceScanModeParams scanParams;



        internal ScanController(IManagAdapterCallback mbrSend, DBCMIOBWorker mIOBWorker, AdapterMonitor tR64DevCallbackHandler)
        {
            this.managCallback = mbrSend;
            this.dbWorker = mIOBWorker;
            this.adapterMonitor = tR64DevCallbackHandler;
            this.database = this.dbWorker;
        }

        /// <summary>
        /// Two format strings, each with one {0} placeholder for a device test name: index 0 is the
        /// in-progress text and index 1 the completed text.
        /// </summary>
        private static string[] messages = new string[]
        {
            "Cleaning up device test \"{0}\"...",
            "Cleaned up device test \"{0}\""
        };

        /// <summary>
        /// The scan parameters are not cleared here.
        /// </summary>
        public void Dispose()
        {
            this.disposed = true;
            this.managCallback = null;
            this.dbWorker = null;
            this.adapterMonitor = null;
            this.database = null;
        }
    }
}
