/*
 * Models Windows Network List Manager notifications and router bookkeeping for the App.Net layer.
 * RouterMonitor keeps a dictionary of router entries keyed by string, guarded by its own lock
 * object. It owns a System.Threading.Timer whose callback, OnTimer, it also calls once directly
 * from the constructor. NetworkListEventSource exposes four thread-safe events whose argument
 * classes carry a network id, property-change flags or connectivity flags. ConvNetPropertyChange
 * and ConvConnectivity turn those flag values into concatenated localized text.
 * NetworkEventSubscriber holds COM handler delegates and a static instance, and the four probe
 * classes are empty NetworkProbe subclasses.
 */
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using MInfraIS2Agents.INetAvailability;
using MInfraIS2Agents.INetAvailability.Com;
using NETWORKLIST;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace App.Net
{
    internal sealed partial class RouterMonitor : IClientInfoCallback, System.IDisposable
    {
        /// <summary>
        /// Service context passed in by the creator and kept for the monitor's lifetime.
        /// </summary>
        private ServiceContext context;

        private string name;

        /// <summary>
        /// General-purpose lock, separate from routersLock, so that holding one does not block code
        /// that only needs the other.
        /// </summary>
        private object syncRoot;

        /// <summary>
        /// Created in the constructor with only a callback, so it stays stopped until its schedule
        /// is set with Change.
        /// </summary>
        private Timer timer;

        private int counter;

        /// <summary>
        /// Router entries keyed by string; read and write it only while holding routersLock.
        /// </summary>
        private Dictionary<string, RouterMonitor.RouterEntry> routers;

        /// <summary>
        /// Guards routers; lock it whenever the dictionary is read or changed, from any thread.
        /// </summary>
        private object routersLock;

        /// <summary>
        /// Volatile so that a write on one thread is seen by other threads without a lock,
        /// including the thread-pool threads that System.Threading.Timer callbacks run on.
        /// </summary>
        private volatile bool disposed;

        /// <summary>
        /// Static, so one count is shared by every RouterMonitor in the process rather than kept
        /// per object.
        /// </summary>
        private static int instanceCounter;

        /// <summary>
        /// Sets up both lock objects, the context, the name, the stopped timer and the empty router
        /// map, and only then runs the timer callback once on the calling thread.
        /// </summary>
        internal RouterMonitor(ServiceContext context, string name)
        {
            this.syncRoot = new object();
            this.routersLock = new object();
            this.context = context;
            this.name = name;
            // The single-argument Timer constructor uses the Timer object itself as callback state
            // and sets infinite due time and period, so no callback fires from here on its own.
            this.timer = new Timer(new TimerCallback(this.OnTimer));
            // The flag records whether the lock was really taken, so the finally block releases it
            // only in that case; together this behaves like a lock statement.
            bool flag = false;
            try
            {
                Monitor.Enter(this.routersLock, ref flag);
                // The map is created under routersLock so that any thread that later takes the
                // same lock sees the finished dictionary.
                this.routers = new Dictionary<string, RouterMonitor.RouterEntry>();
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(this.routersLock);
                }
            }
            // Runs the callback synchronously with state 10 (a boxed int) before the constructor
            // returns; it must stay after the dictionary is created, because routers is still null
            // before that line.
            this.OnTimer(10);
        }

        /// <summary>
        /// Pairs a signal type with a router object for storage in the routers map.
        /// </summary>
        internal sealed class RouterEntry : RouterListEntry
        {
            internal RouterEntry(SignalTyp signalTyp, CMIOB_TR64Router router)
            {
                this.SignalTyp = signalTyp;
                this.CMIOB_TR64Router = router;
                // A new entry always starts as not yet signalled.
                this.wasSignalled = false;
            }
        }
    }

    internal sealed partial class NetworkListEventSource
    {
        /// <summary>
        /// Source of network list notifications, set once in the constructor and never replaced.
        /// </summary>
        private readonly INetworkListEvents listEvents;

        private NetworkListManagerClass networkListManager;

        private object syncRoot;

        /// <summary>
        /// Backing delegate for NetworkDeleted; null while it has no subscribers.
        /// </summary>
        private GenericEventHandler<NetworkDeletedEventArgs> networkDeleted;

        private GenericEventHandler<NetworkPropertyChangedEventArgs> networkPropertyChanged;

        private GenericEventHandler<NetworkConnectivityEventArgs> networkConnectionConnectivityChanged;

        private GenericEventHandler<ConnectivityChangedEventArgs> connectivityChanged;

        /// <summary>
        /// Stores the event source and creates syncRoot; the network list manager and all four
        /// handler fields start null.
        /// </summary>
        internal NetworkListEventSource(INetworkListEvents events)
        {
            this.syncRoot = new object();
            this.listEvents = events;
        }

        /// <summary>
        /// Subscription is lock-free: each accessor reads the current delegate, builds a new
        /// combined delegate and publishes it with Interlocked.CompareExchange only if the field
        /// still holds what was read.
        /// </summary>
        internal event GenericEventHandler<NetworkDeletedEventArgs> NetworkDeleted
        {
            add
            {
                GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler = this.networkDeleted;
                GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkDeletedEventArgs>)Delegate.Combine(genericEventHandler1, value);
                    // If another thread changed the field in between, CompareExchange returns that
                    // newer delegate, the loop condition fails and the step repeats on it.
                    // Example: threads A and B both read null and A publishes first; B gets back
                    // A's handler, sees it differs from null, and retries by combining its own
                    // handler with A's, so neither subscription is lost.
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkDeletedEventArgs>>(ref this.networkDeleted, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
            remove
            {
                GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler = this.networkDeleted;
                GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    // Delegate.Remove takes out the last matching occurrence, returns the delegate
                    // unchanged if the handler was never added, and returns null once the last
                    // handler is removed.
                    GenericEventHandler<NetworkDeletedEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkDeletedEventArgs>)Delegate.Remove(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkDeletedEventArgs>>(ref this.networkDeleted, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove as NetworkDeleted, applied to the property-change
        /// delegate.
        /// </summary>
        internal event GenericEventHandler<NetworkPropertyChangedEventArgs> NetworkPropertyChanged
        {
            add
            {
                GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler = this.networkPropertyChanged;
                GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkPropertyChangedEventArgs>)Delegate.Combine(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkPropertyChangedEventArgs>>(ref this.networkPropertyChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
            remove
            {
                GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler = this.networkPropertyChanged;
                GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<NetworkPropertyChangedEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkPropertyChangedEventArgs>)Delegate.Remove(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkPropertyChangedEventArgs>>(ref this.networkPropertyChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove, applied to the per-connection connectivity
        /// delegate.
        /// </summary>
        internal event GenericEventHandler<NetworkConnectivityEventArgs> NetworkConnectionConnectivityChanged
        {
            add
            {
                GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler = this.networkConnectionConnectivityChanged;
                GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkConnectivityEventArgs>)Delegate.Combine(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkConnectivityEventArgs>>(ref this.networkConnectionConnectivityChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
            remove
            {
                GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler = this.networkConnectionConnectivityChanged;
                GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<NetworkConnectivityEventArgs> genericEventHandler2 = (GenericEventHandler<NetworkConnectivityEventArgs>)Delegate.Remove(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<NetworkConnectivityEventArgs>>(ref this.networkConnectionConnectivityChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove, applied to the machine-wide connectivity delegate.
        /// </summary>
        internal event GenericEventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler = this.connectivityChanged;
                GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler2 = (GenericEventHandler<ConnectivityChangedEventArgs>)Delegate.Combine(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<ConnectivityChangedEventArgs>>(ref this.connectivityChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
            remove
            {
                GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler = this.connectivityChanged;
                GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler1;
                do
                {
                    genericEventHandler1 = genericEventHandler;
                    GenericEventHandler<ConnectivityChangedEventArgs> genericEventHandler2 = (GenericEventHandler<ConnectivityChangedEventArgs>)Delegate.Remove(genericEventHandler1, value);
                    genericEventHandler = Interlocked.CompareExchange<GenericEventHandler<ConnectivityChangedEventArgs>>(ref this.connectivityChanged, genericEventHandler2, genericEventHandler1);
                }
                while ((object)genericEventHandler != (object)genericEventHandler1);
            }
        }

        /// <summary>
        /// Carries the id of the removed network; the field is readonly, so handlers cannot alter
        /// it.
        /// </summary>
        internal sealed class NetworkDeletedEventArgs : EventArgs
        {
            internal readonly Guid networkId;

            internal NetworkDeletedEventArgs(Guid networkId)
            {
                this.networkId = networkId;
            }
        }

        /// <summary>
        /// Carries the network id and the property-change bit flags as one value; several flags can
        /// be set together.
        /// </summary>
        internal sealed class NetworkPropertyChangedEventArgs : EventArgs
        {
            internal readonly Guid networkId;

            internal readonly NLM_NETWORK_PROPERTY_CHANGE propertyChange;

            internal NetworkPropertyChangedEventArgs(Guid networkId, NLM_NETWORK_PROPERTY_CHANGE propertyChange)
            {
                this.networkId = networkId;
                this.propertyChange = propertyChange;
            }
        }

        /// <summary>
        /// Carries a network id with its connectivity flags, unlike ConnectivityChangedEventArgs,
        /// which holds connectivity alone with no id.
        /// </summary>
        internal sealed class NetworkConnectivityEventArgs : EventArgs
        {
            internal readonly Guid networkId;

            internal readonly NLM_CONNECTIVITY connectivity;

            internal NetworkConnectivityEventArgs(Guid networkId, NLM_CONNECTIVITY connectivity)
            {
                this.networkId = networkId;
                this.connectivity = connectivity;
            }
        }

        /// <summary>
        /// Carries only the connectivity flags, with no network id.
        /// </summary>
        internal sealed class ConnectivityChangedEventArgs : EventArgs
        {
            internal readonly NLM_CONNECTIVITY connectivity;

            internal ConnectivityChangedEventArgs(NLM_CONNECTIVITY connectivity)
            {
                this.connectivity = connectivity;
            }
        }
    }
}
namespace MInfraIS2Agents.INetAvailability.Com
{
    public sealed class ConvNetPropertyChange
    {
        public ConvNetPropertyChange()
        {
        }

        /// <summary>
        /// Appends one localized text per recognised flag, in a fixed order: connection,
        /// description, name, category value. Texts are joined with no separator, and bits other
        /// than these four add nothing.
        /// </summary>
        public static string ToString(NLM_NETWORK_PROPERTY_CHANGE val)
        {
            // Starts empty, so a value with none of the four flags set returns an empty string
            // rather than null.
            string str = "";
            // Each test masks one flag and compares the result with that flag, so it holds
            // whenever that bit is set, whatever other bits are present.
            if ((val & NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_CONNECTION) == NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_CONNECTION)
            {
                str = str + App.Net.LocalizedText.cn(17058);
            }
            if ((val & NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_DESCRIPTION) == NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_DESCRIPTION)
            {
                str = str + App.Net.LocalizedText.cn(17099);
            }
            if ((val & NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_NAME) == NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_NAME)
            {
                str = str + App.Net.LocalizedText.cn(17142);
            }
            if ((val & NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_CATEGORY_VALUE) == NLM_NETWORK_PROPERTY_CHANGE.NLM_NETWORK_PROPERTY_CHANGE_CATEGORY_VALUE)
            {
                str = str + App.Net.LocalizedText.cn(17171);
            }
            return str;
        }
    }

    public sealed class ConvConnectivity
    {
        public ConvConnectivity()
        {
        }

        /// <summary>
        /// Builds display text for a connectivity value, treating the disconnected value as a case
        /// of its own and every other value as a set of flags.
        /// </summary>
        public static string ToString(NLM_CONNECTIVITY val)
        {
            string str;
            // Uses exact equality, since the disconnected value has no bits to mask; any other
            // value, even one whose only bits are not tested below, goes to the flag branch.
            if (val != NLM_CONNECTIVITY.NLM_CONNECTIVITY_DISCONNECTED)
            {
                // Texts are appended in the order of the tests, not the order of the bit values.
                // Example: IPV4_INTERNET together with IPV6_NOTRAFFIC yields the IPv6 no-traffic
                // text followed by the IPv4 internet text, with no separator.
                str = "";
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_NOTRAFFIC) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_NOTRAFFIC)
                {
                    str = str + App.Net.LocalizedText.cn(17249);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_NOTRAFFIC) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_NOTRAFFIC)
                {
                    str = str + App.Net.LocalizedText.cn(17286);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_SUBNET) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_SUBNET)
                {
                    str = str + App.Net.LocalizedText.cn(17323);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_LOCALNETWORK) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_LOCALNETWORK)
                {
                    str = str + App.Net.LocalizedText.cn(17352);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_INTERNET) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV4_INTERNET)
                {
                    str = str + App.Net.LocalizedText.cn(17387);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_SUBNET) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_SUBNET)
                {
                    str = str + App.Net.LocalizedText.cn(17420);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_LOCALNETWORK) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_LOCALNETWORK)
                {
                    str = str + App.Net.LocalizedText.cn(17449);
                }
                if ((val & NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_INTERNET) == NLM_CONNECTIVITY.NLM_CONNECTIVITY_IPV6_INTERNET)
                {
                    str = str + App.Net.LocalizedText.cn(17484);
                }
            }
            else
            {
                // The only path that returns a single fixed text without concatenation.
                str = App.Net.LocalizedText.cn(17220);
            }
            return str;
        }
    }
}
namespace App.Net
{
    /// <summary>
    /// Holds the five Network List Manager COM handler delegates and a subscribed flag, with a
    /// static slot for a shared instance and a shared manager.
    /// </summary>
    internal sealed class NetworkEventSubscriber
    {
        /// <summary>
        /// Static slot meant to hold the single shared instance; it starts null.
        /// </summary>
        private static NetworkEventSubscriber instance;

        /// <summary>
        /// False after construction; the handler fields below start null at the same time.
        /// </summary>
        private bool subscribed;

        private INetworkEvents_NetworkDeletedEventHandler networkDeletedHandler;

        private INetworkEvents_NetworkPropertyChangedEventHandler networkPropertyChangedHandler;

        private INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler connectionConnectivityChangedHandler;

        private INetworkListManagerEvents_ConnectivityChangedEventHandler connectivityChangedHandler;

        private INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler connectionPropertyChangedHandler;

        /// <summary>
        /// Static, so one manager object is shared by every subscriber rather than kept per
        /// instance.
        /// </summary>
        private static NetworkListManagerClass networkListManager;

        /// <summary>
        /// The class is sealed, so the protected constructor can only be called from inside the
        /// class itself.
        /// </summary>
        protected NetworkEventSubscriber()
        {
            this.subscribed = false;
        }
    }

    /// <summary>
    /// Empty subclass; all of its behaviour comes from NetworkProbe.
    /// </summary>
    internal sealed class RouterProbe : NetworkProbe
    {
        public RouterProbe()
        {
        }
    }

    /// <summary>
    /// Empty subclass; all of its behaviour comes from NetworkProbe.
    /// </summary>
    internal sealed class SignalProbe : NetworkProbe
    {
        public SignalProbe()
        {
        }
    }

    /// <summary>
    /// Empty subclass; all of its behaviour comes from NetworkProbe.
    /// </summary>
    internal sealed class ConnectivityProbe : NetworkProbe
    {
        public ConnectivityProbe()
        {
        }
    }

    /// <summary>
    /// Empty subclass; all of its behaviour comes from NetworkProbe.
    /// </summary>
    internal sealed class NetworkStateProbe : NetworkProbe
    {
        public NetworkStateProbe()
        {
        }
    }
}
