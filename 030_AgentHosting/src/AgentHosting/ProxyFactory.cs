/*
 * Implements IProxyFactory by matching the requested contract type. For IManagMIOBDatabase,
 * IManagMIOBSignals or IClientInfo it creates a service host for the matching implementation,
 * keeps the host record in a field and returns a proxy bound to that host with the given callback
 * object. Any other type yields null.
 */
using System.Security.Permissions;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBSignals;
using MInfraIS2Agents;
using System.Windows.Forms;

namespace AgentHosting
{
  internal sealed class ProxyFactory : IProxyFactory
  {
    HostRecord databaseHost;
    HostRecord signalsHost;
    HostRecord clientInfoHost;

    public ProxyFactory ( )
    {
    }

    #region Methods

    public I GenerateProxy4Host<I> ( object CallbackClass )
        where I : class
    {
      if ( typeof ( I ) == typeof ( IManagMIOBDatabase ) )
      {
        // Each call builds a new host and overwrites the record, so two requests for the database
        // contract leave only the second host in databaseHost.
        databaseHost = InProcFactory.CreateServiceHost<
              ManagMIOBDatabaseIF,
              IManagMIOBDatabase
           > ( );

        return InProcFactory.GenerateProxy4Host<I> ( databaseHost, CallbackClass );
      }

      if ( typeof ( I ) == typeof ( IManagMIOBSignals ) )
      {
        signalsHost = InProcFactory.CreateServiceHost<
              ManagMIOBSignalsIF,
              IManagMIOBSignals
           > ( );

        return InProcFactory.GenerateProxy4Host<I> ( signalsHost, CallbackClass );
      }

      if ( typeof ( I ) == typeof ( IClientInfo ) )
      {
        clientInfoHost = InProcFactory.CreateServiceHost<
              ClientInfoIF,
              IClientInfo
           > ( );

        return InProcFactory.GenerateProxy4Host<I> ( clientInfoHost, CallbackClass );
      }
      return null;
    }
    #endregion
  }

}
