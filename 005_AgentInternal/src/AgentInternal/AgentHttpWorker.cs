using System;
using System.Net;
using MInfraIS2Agents;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// The HTTP agent's work: each start runs one probe (main page or special device) on its own
  /// thread; its result is kept for the Get*Result calls and sent to the clients, and the agent is
  /// ready for the next start. Abort and Cleanup stop a running probe.
  /// </summary>
  internal sealed class AgentHttpWorker : IDisposable
  {
    private readonly IAgentBaseMainProtected<IAgentHttpCallback> agent;
    private readonly FootprintMethodes footprints = new FootprintMethodes ();
    private readonly object sync = new object ();
    private f.IStateMachine probe;
    private MainPageResult mainPageResult;
    private HTTPSpecialDevice specialDeviceResult;

    internal AgentHttpWorker ( IAgentBaseMainProtected<IAgentHttpCallback> agent )
    {
      this.agent = agent;
    }

    internal AgentReturn Init ()
    {
      agent.SetState ( AgentState.Init );
      return AgentReturn.OK;
    }

    internal AgentReturn Cleanup ()
    {
      StopProbe ();
      agent.SetState ( AgentState.Stopped );
      return AgentReturn.OK;
    }

    internal AgentReturn Pause ()
    {
      if ( AgentState.Running == agent.GetState ().actState )
        agent.SetState ( AgentState.Paused );
      return AgentReturn.OK;
    }

    internal AgentReturn Resume ()
    {
      if ( AgentState.Paused == agent.GetState ().actState )
        agent.SetState ( probe != null ? AgentState.Running : AgentState.Init );
      return AgentReturn.OK;
    }

    internal AgentReturn Abort ()
    {
      StopProbe ();
      agent.SetState ( AgentState.Init );
      return AgentReturn.OK;
    }

    internal void ChangePrio ( AgentPrio prio )
    {
      agent.SetPrioSuccess ( prio );
    }

    internal Footprint GetFootprintTable ( int label )
    {
      return footprints.GetCompleteFootprint ( label );
    }

    internal AgentReturn StartGetMainPage ( IPAddress ipAddr )
    {
      lock ( sync )
      {
        mainPageResult = null;
        StartProbe ( new HttpWorker ( this ), ipAddr );
      }
      return AgentReturn.OK;
    }

    internal MainPageResult GetMainPageResult ()
    {
      return mainPageResult;
    }

    internal AgentReturn StartGetSpecialPage ( IPAddress ipAddr, HTTPSpecialDetectType detectionType )
    {
      lock ( sync )
      {
        specialDeviceResult = null;
        StartProbe ( new SpecialDeviceWorker ( this, detectionType ), ipAddr );
      }
      return AgentReturn.OK;
    }

    internal HTTPSpecialDevice GetSpecialDevicePageResult ()
    {
      return specialDeviceResult;
    }

    internal void OnMainPageFinished ( MainPageResult result )
    {
      mainPageResult = result;
      ProbeDone ();
      agent.GetCallbackInstance ().MainPageFinished ( result );
    }

    internal void OnSpecialPageFinished ( HTTPSpecialDevice result, HTTPSpecialDetectType detectionType )
    {
      specialDeviceResult = result;
      ProbeDone ();
      agent.GetCallbackInstance ().SpecialPageFinished ( result, detectionType );
    }

    public void Dispose ()
    {
      StopProbe ();
    }

    private void StartProbe ( f.IStateMachine next, IPAddress ipAddr )
    {
      if ( probe != null )
        probe.Abort ();
      probe = next;
      agent.SetState ( AgentState.Running );
      next.Start ( ipAddr );
    }

    private void ProbeDone ()
    {
      lock ( sync )
      {
        probe = null;
      }
      agent.SetState ( AgentState.Init );
    }

    private void StopProbe ()
    {
      lock ( sync )
      {
        if ( probe != null )
          probe.Abort ();
        probe = null;
      }
    }
  }
}
