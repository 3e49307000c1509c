/*
 * Exposes two private fields read-only: LastSeen, which starts at DateTime.MinValue, and
 * IsConnected, which starts false. Neither property has a setter, so code outside the class cannot
 * change them.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using MInfraIS2Mgmt.MIOBSignals;
using MInfraIS2Mgmt.MIOBDatabase;
using System.Runtime.CompilerServices;

namespace AgentHosting
{
  internal sealed class MiobMonitor
  {
    DateTime lastSeen = DateTime.MinValue;
    ManagMIOBSignalsImpl signalsImpl;  
    ManagMIOBDatabaseImpl databaseImpl;
    bool isConnected;

    public MiobMonitor ( )
    {
    }

    internal DateTime LastSeen
    {
      get
      {
        return lastSeen;
      }
    }

    internal bool IsConnected
    {
      get
      {
        return isConnected;
      }
    }
  }
}
