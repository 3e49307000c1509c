/*
 * Step handler bound to the StartRequest step of an HttpWorker, which it also keeps in a field.
 */
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed partial class StartRequestProbe : StepHandlerBase<ProbeBase<HttpState>, HttpState>
  {
    private HttpWorker worker;

    public StartRequestProbe ( HttpWorker doubleScan )
      : base ( doubleScan, HttpState.StartRequest )
    {
      this.worker = doubleScan;
    }
  }
}
