using System;
using System.IO;
using MInfraIS2Core;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MInfraIS2;

namespace Project.Tests.Agents
{
    /// <summary>
    /// The service's CMIOB database and signals in a temporary folder, reachable for the agents'
    /// DBCMIOBWorker as in the service: Managers.IProxyFactory hosts the WCF ends in process.
    /// </summary>
    public sealed class AgentDatabase : IProxyFactory, IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "agentdb-" + Guid.NewGuid().ToString("N"));
        public readonly IManagMIOBDatabase Database;
        public readonly ManagMIOBSignalsImpl Signals = new ManagMIOBSignalsImpl();

        public AgentDatabase()
        {
            Database = new ManagMIOBDatabaseImpl(Root);
            Managers.MIOBSignals = Signals;
            Managers.IProxyFactory = this;
        }

        public I GenerateProxy4Host<I>(object CallbackClass) where I : class
        {
            if (typeof(I) == typeof(IManagMIOBDatabase))
                return InProcFactory.GenerateHostWithProxy<ManagMIOBDatabaseIF, IManagMIOBDatabase>(CallbackClass) as I;
            if (typeof(I) == typeof(IManagMIOBSignals))
                return InProcFactory.GenerateHostWithProxy<ManagMIOBSignalsIF, IManagMIOBSignals>(CallbackClass) as I;
            return null;
        }

        public void Dispose()
        {
            Managers.IProxyFactory = null;
            Managers.MIOBSignals = null;
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
