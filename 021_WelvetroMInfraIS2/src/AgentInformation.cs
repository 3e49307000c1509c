/*
 * Defines the serializable records exchanged about agents: a state transition, a priority
 * transition, the priority value itself, an error report and a five-value footprint. StateChange
 * and PrioChange each pair a current value and time with the previous value and time, and
 * PrioChange uses AgentPrio for both sides. AgentFault builds its Message text once, in its
 * constructors. The ToString overrides give one-line text forms for logging.
 */
namespace Welvetro.MInfraIS2
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace="Welvetro.MInfraIS2")]
    public sealed class StateChange
    {
        /// <summary>
        /// Date and time of request for actual agent state change
        /// </summary>
        [DataMember(Order=2, IsRequired=true)]
        public DateTime actStateDateTimeOfChange;
        /// <summary>
        /// Actual agent state
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public AgentState actState;
        /// <summary>
        /// Last agent state
        /// </summary>
        [DataMember(Order = 3, IsRequired = true)]
        public AgentState lastState;
        /// <summary>
        /// Date and time of request for last agent state change
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public DateTime lastStateDateTimeOfChange;
        /// <summary>
        /// Last error occured on agent (exception id for easier mapping in sources)
        /// </summary>
        [DataMember(Order = 5, IsRequired = true)]
        public int lastError;

        /// <summary>
        /// agentType and AgentID are optional, so payloads without them still deserialize and leave
        /// these fields at their defaults.
        /// </summary>
        [DataMember(Order = 6, IsRequired = false)]
        public Welvetro.MInfraIS2.AgentType agentType;
        [DataMember(Order = 7, IsRequired = false)]
        public string AgentID;

        public StateChange() { }
    }

    [DataContract(Namespace = "Welvetro.MInfraIS2!")]
    public sealed class PrioChange
    {
        /// <summary>
        /// Date and time of request for actual agent Prioriry change
        /// </summary>
        [DataMember(Order=2, IsRequired=true)]
        public DateTime actPrioDateTimeOfChange;
        /// <summary>
        /// Actual agent Priority
        /// </summary>
        [DataMember(Order=1, IsRequired=true)]
        public AgentPrio actPrio;
        /// <summary>
        /// Last agent Priority
        /// </summary>
        [DataMember(Order=3, IsRequired=true)]
        public AgentPrio lastPrio;
        /// <summary>
        /// Date and time of request for last agent Priority change
        /// </summary>
        [DataMember(Order=4, IsRequired=true)]
        public DateTime lastPrioDateTimeOfChange;

        public PrioChange() { }

        /// <summary>
        /// Prints the previous priority first and the current one, labelled nextPrio, e.g.
        /// "LastPrio: 2 at &lt;time&gt; nextPrio: 5 at &lt;time&gt;". Each AgentPrio prints through
        /// its own ToString, and a null one adds nothing.
        /// </summary>
        public override string ToString()
        {
            return ((((("LastPrio: " + this.lastPrio) + " at " + this.lastPrioDateTimeOfChange) + " nextPrio: " + this.actPrio) + " at " + this.actPrioDateTimeOfChange));
        }
    }

    [DataContract(Namespace = "Welvetro.MInfraIS2")]
    public sealed class AgentPrio
    {
        private int _prio;

        /// <summary>
        /// There is no parameterless constructor. The data contract serializer does not need one,
        /// but any other code that creates an AgentPrio must supply the value.
        /// </summary>
        public AgentPrio(int pri)
        {
            this.Prio = pri;
        }
        [DataMember(Order = 1)]
        public int Prio { get { return this._prio; } set { this._prio = value; } }

        public override string ToString()
        {
            return this.Prio.ToString();
        }
    }

    [DataContract(Namespace = "Welvetro.MInfraIS2")]
    public sealed class AgentFault
    {
        private string _message;
        private Exception _inner;
        private AgentType _source;

        /// <summary>
        /// Each constructor puts the source agent in front of the text, so AgentFault(src,
        /// "timeout") yields "Agent-Error occured at Agent: &lt;src&gt;, Error: timeout". This
        /// overload appends null, which adds nothing and leaves the text ending in "Error: ".
        /// </summary>
        public AgentFault(AgentType Source)
        {
            this._source = Source;
            this._message = "Agent-Error occured at Agent: " + Source.ToString() + ", Error: " + null;
        }

        public AgentFault(AgentType Source, string message)
        {
            this._source = Source;
            this._message = "Agent-Error occured at Agent: " + Source.ToString() + ", Error: " + message;
        }

        public AgentFault(AgentType Source, string message, Exception inner)
        {
            this._source = Source;
            this._message = "Agent-Error occured at Agent: " + Source.ToString() + ", Error: " + message;
            this._inner = inner;
        }

        /// <summary>
        /// Setting Message replaces the whole text, including the prefix the constructors built.
        /// </summary>
        [DataMember(Order=1)]
        public string Message { get { return this._message; } set { this._message = value; } }
        [DataMember(Order=2)]
        public Exception InnerException { get { return this._inner; } set { this._inner = value; } }
        [DataMember(Order=3)]
        public AgentType SourceAgent { get { return this._source; } set { this._source = value; } }
    }

    [DataContract(Namespace = "Welvetro.MInfraIS2")]
    public sealed class Footprint
    {
        private int[] _values;

        public Footprint(int f1, int f2, int f3, int f4, int f5)
        {
            // The constructor always allocates exactly five slots. ToString reads indexes 0 to 4,
            // so an array assigned later through Values needs at least five entries.
            this.Values = new int[5];
            this.Values[0] = f1;
            this.Values[1] = f2;
            this.Values[2] = f3;
            this.Values[3] = f4;
            this.Values[4] = f5;
        }

        [DataMember(Order=1)]
        public int[] Values { get { return this._values; } set { this._values = value; } }

        public override string ToString()
        {
            return ("Footprint: " + this.Values[0] + "  " + this.Values[1] + "  " + this.Values[2] + "  " + this.Values[3] + "  " + this.Values[4]);
        }
    }
}
