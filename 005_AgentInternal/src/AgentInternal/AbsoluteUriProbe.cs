/*
 * Step handler bound to the AbsoluteUri step of an HttpWorker, which it also keeps in a field.
 */
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed partial class AbsoluteUriProbe : StepHandlerBase<ProbeBase<HttpState>, HttpState>
  {
    private HttpWorker worker;

    public AbsoluteUriProbe ( HttpWorker doubleScan )
      : base ( doubleScan, HttpState.AbsoluteUri )
    {
      this.worker = doubleScan;
    }
  }
}
