using System.Diagnostics.Contracts;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    // extends base interface for Agent Pool scanner
    public interface IAgentBaseMainProtected<C> : IAgentBaseMain<C> where C : IAgentBaseCallback
    {

    }

}
