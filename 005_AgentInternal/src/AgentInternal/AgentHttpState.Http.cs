/*
 * Adds a probe logging overload that joins two resource strings, a message and the exception's
 * full text into one entry.
 */
using System;
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal abstract partial class ProbeBase<T0> : f.IStateMachine, IProbeSession<T0>, IDisposable
  {
    private void Log ( Exception ex, string message )
    {
      this.Log ( StringResources.Get ( 471 ) + message + StringResources.Get ( 498 ) + Environment.NewLine + ex.ToString () );
    }
  }
}
