using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Timers;
using System.Threading;
using System.Xml.Serialization;

using Welvetro.MInfraIS2;
using Welvetro.RtrAgent;
using MInfraIS2Agents;


namespace Interop
{
   internal interface IAgentHost
   {
      string GetAgentName();

      int GetStatusCode();

      TRtrAgent GetRouterAgent();

      RouterScanController.ScanPhase GetAgentInfo();

      /// <summary>
      /// A ManualResetEvent stays signalled until it is reset, so every waiter sees the stop
      /// request.
      /// </summary>
      ManualResetEvent GetStopEvent();

      /// <summary>
      /// An AutoResetEvent releases one waiter per Set and then resets itself.
      /// </summary>
      AutoResetEvent GetWorkEvent();

   }

}
