/*
 * Step handler bound to the Port8080 step of an HttpWorker, which it also keeps in a field.
 */
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed partial class Port8080Probe : StepHandlerBase<ProbeBase<HttpState>, HttpState>
  {
    private HttpWorker worker;

    public Port8080Probe ( HttpWorker doubleScan )
      : base ( doubleScan, HttpState.Port8080 )
    {
      this.worker = doubleScan;
    }
  }
}
