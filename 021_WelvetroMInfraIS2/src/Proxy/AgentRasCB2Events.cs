/*
 * Turns the two RAS callbacks from the service into events. Each explicitly implemented
 * IAgentRasCallback method wraps its payload in a dedicated EventArgs object. It then passes that
 * object, with this instance as sender, to the matching handler list's SyncRaiseGenericEvent.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Welvetro.MSystemHlp;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2.Proxy
{
    public sealed class AgentRasCB2Events : AgentBaseCB2Events
                           , IAgentRasCallback
    {
        public sealed class EntryListReceivedEventArgs : EventArgs
        {
            public readonly CMIOB_RASEntry[] EntryListReceived;

            public EntryListReceivedEventArgs(CMIOB_RASEntry[] EntryListReceived)
            {
                this.EntryListReceived = EntryListReceived;
            }
        }

        public sealed class ConnectionStateReceivedEventArgs : EventArgs
        {
            public readonly CMIOB_Connection ConnectionStateReceived;

            public ConnectionStateReceivedEventArgs(CMIOB_Connection ConnectionStateReceived)
            {
                this.ConnectionStateReceived = ConnectionStateReceived;
            }
        }

        /// <summary>
        /// These are public fields created with the instance, so subscribers register on them
        /// directly. Each list serves one callback.
        /// </summary>
        public GenericEventHandlerList<EntryListReceivedEventArgs> EntryListReceivedEvent = new GenericEventHandlerList<EntryListReceivedEventArgs>();
        public GenericEventHandlerList<ConnectionStateReceivedEventArgs> ConnectionStateReceivedEvent = new GenericEventHandlerList<ConnectionStateReceivedEventArgs>();

        /// <summary>
        /// The explicit interface implementation keeps the callback methods off the class's public
        /// surface, so they are reachable only through IAgentRasCallback.
        /// </summary>
        void IAgentRasCallback.EntryListReceived(CMIOB_RASEntry[] e)
        {
            this.EntryListReceivedEvent.SyncRaiseGenericEvent(this, new EntryListReceivedEventArgs(e));
        }

        void IAgentRasCallback.ConnectionStateReceived(CMIOB_Connection e)
        {
            this.ConnectionStateReceivedEvent.SyncRaiseGenericEvent(this, new ConnectionStateReceivedEventArgs(e));
        }
    }
}
