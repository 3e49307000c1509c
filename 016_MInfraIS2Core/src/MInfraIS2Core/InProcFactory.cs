using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;

namespace MInfraIS2Core
{
    /// <summary>
    /// Hosts a service class in this process and hands out proxies to it. The loopback binding is
    /// net.tcp on 127.0.0.1 without transport security: it runs on Windows and on Mono, which has
    /// no duplex net.pipe. Each host listens on a port of its own that the system picks. The proxies
    /// close their channel within the binding's CloseTimeout and abort it when the close does not
    /// finish in time: Mono never completes the close of a duplex tcp session and would otherwise
    /// block each Close for a minute.
    /// </summary>
    public static class InProcFactory
    {
        private const string LoopbackAddress = "net.tcp://127.0.0.1";
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Proxy (its LoopbackChannel) → the channel factory that made it and the host it talks to;
        /// a host whose last proxy is closed is closed too. Not keyed by the channel: Mono's WCF
        /// channel (a transparent proxy itself) is not found again under its own key.
        /// </summary>
        private static readonly Dictionary<object, KeyValuePair<ChannelFactory, ServiceHost>> proxies =
            new Dictionary<object, KeyValuePair<ChannelFactory, ServiceHost>>();
        private static readonly Dictionary<ServiceHost, int> hostProxies = new Dictionary<ServiceHost, int>();
        private static NetTcpBinding binding;

        static InProcFactory()
        {
            // Mono's net.tcp keeps a pool thread blocked in each open session's receive loop; the
            // hosts' accepts and replies then wait for the pool to grow unless it starts larger.
            ThreadPool.SetMinThreads(200, 200);
        }

        public static NetTcpBinding Binding
        {
            get
            {
                lock (syncRoot)
                {
                    if (binding == null)
                    {
                        // In-process sessions live as long as the service: no idle timeout, and
                        // room for the CMIOB lists of a large network.
                        binding = new NetTcpBinding(SecurityMode.None);
                        binding.ReceiveTimeout = TimeSpan.MaxValue;
                        binding.SendTimeout = TimeSpan.FromMinutes(5);
                        binding.CloseTimeout = TimeSpan.FromMilliseconds(500);
                        binding.MaxReceivedMessageSize = 64L * 1024L * 1024L;
                        binding.MaxBufferSize = 64 * 1024 * 1024;
                        binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                        binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                        binding.ReaderQuotas.MaxDepth = 256;
                    }
                    return binding;
                }
            }
        }

        /// <summary>
        /// Opens a host of TImpl with one endpoint of contract TIf on a free loopback port.
        /// </summary>
        public static HostRecord CreateServiceHost<TImpl, TIf>()
            where TImpl : class, TIf
            where TIf : class
        {
            int port = GetFreePort();
            string tcpAddress = LoopbackAddress + ":" + port.ToString();
            string address = tcpAddress + "/" + typeof(TImpl).Name + "/" + typeof(TIf).Name;
            ServiceHost host = new ServiceHost(typeof(TImpl));
            host.AddServiceEndpoint(typeof(TIf), Binding, address);
            host.Open();
            return new HostRecord(host, address, tcpAddress, port);
        }

        /// <summary>
        /// A proxy to the host's endpoint; with a callback object the channel is duplex and the
        /// host's callbacks reach that object.
        /// </summary>
        public static I GenerateProxy4Host<I>(HostRecord record, object callback)
            where I : class
        {
            return CreateProxy<I>(record, callback);
        }

        /// <summary>
        /// Opens a new host of TImpl and returns a proxy to it; closing the proxy closes the host.
        /// </summary>
        public static TIf GenerateHostWithProxy<TImpl, TIf>(object callback)
            where TImpl : class, TIf
            where TIf : class
        {
            HostRecord record = CreateServiceHost<TImpl, TIf>();
            try
            {
                return CreateProxy<TIf>(record, callback);
            }
            catch
            {
                record.Host.Abort();
                throw;
            }
        }

        /// <summary>
        /// Closes the proxy, its factory and its host when no other proxy uses it; a channel that
        /// does not close in time is aborted. Closing a faulted channel throws CommunicationObjectFaultedException
        /// after the factory and host are released.
        /// </summary>
        public static void CloseProxy<T>(T proxy)
            where T : class
        {
            if (proxy == null)
                return;
            LoopbackChannel loopback = RemotingServices.IsTransparentProxy(proxy) ? RemotingServices.GetRealProxy(proxy) as LoopbackChannel : null;
            object channel = loopback != null ? loopback.Channel : proxy;
            KeyValuePair<ChannelFactory, ServiceHost> owners;
            bool known;
            bool lastOfHost = false;
            lock (syncRoot)
            {
                known = proxies.TryGetValue((object)loopback ?? proxy, out owners);
                proxies.Remove((object)loopback ?? proxy);
                int count;
                if (known && hostProxies.TryGetValue(owners.Value, out count))
                {
                    lastOfHost = count == 1;
                    if (lastOfHost)
                        hostProxies.Remove(owners.Value);
                    else
                        hostProxies[owners.Value] = count - 1;
                }
            }
            try
            {
                ((ICommunicationObject)proxy).Close();
            }
            catch (CommunicationObjectFaultedException)
            {
                ((ICommunicationObject)channel).Abort();
                throw;
            }
            catch (CommunicationException)
            {
                ((ICommunicationObject)channel).Abort();
            }
            finally
            {
                if (known)
                    Release(owners.Key);
                if (lastOfHost)
                    Release(owners.Value);
            }
        }

        private static I CreateProxy<I>(HostRecord record, object callback)
            where I : class
        {
            ChannelFactory<I> factory;
            EndpointAddress endpoint = new EndpointAddress(record.Address);
            if (callback != null)
                factory = new DuplexChannelFactory<I>(new InstanceContext(callback), Binding, endpoint);
            else
                factory = new ChannelFactory<I>(Binding, endpoint);
            I channel = factory.CreateChannel();
            ((ICommunicationObject)channel).Open();
            LoopbackChannel loopback = new LoopbackChannel(typeof(I), channel);
            lock (syncRoot)
            {
                proxies[loopback] = new KeyValuePair<ChannelFactory, ServiceHost>(factory, record.Host);
                int count;
                hostProxies.TryGetValue(record.Host, out count);
                hostProxies[record.Host] = count + 1;
            }
            return (I)loopback.GetTransparentProxy();
        }

        /// <summary>
        /// Hands every call to the channel; Close() closes within the binding's CloseTimeout and
        /// aborts the channel when that runs out.
        /// </summary>
        private sealed class LoopbackChannel : RealProxy, IRemotingTypeInfo
        {
            internal readonly object Channel;

            internal LoopbackChannel(Type contract, object channel)
                : base(contract)
            {
                Channel = channel;
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.IsInstanceOfType(Channel);
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                try
                {
                    object result;
                    if (call.MethodBase.DeclaringType == typeof(ICommunicationObject) && call.MethodName == "Close" && call.ArgCount == 0)
                    {
                        ICommunicationObject communication = (ICommunicationObject)Channel;
                        try
                        {
                            communication.Close(Binding.CloseTimeout);
                        }
                        catch (Exception e) when (e is TimeoutException || e is ArgumentOutOfRangeException)
                        {
                            // Mono reports a close that overran the short timeout as a negative wait.
                            communication.Abort();
                        }
                        result = null;
                    }
                    else if (call.MethodBase.DeclaringType == typeof(object) && call.MethodName == "Equals")
                    {
                        result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
                    }
                    else
                    {
                        result = call.MethodBase.Invoke(Channel, call.Args);
                    }
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    return new ReturnMessage(ex.InnerException, call);
                }
                catch (Exception ex)
                {
                    return new ReturnMessage(ex, call);
                }
            }
        }

        private static void Release(ICommunicationObject owner)
        {
            if (owner == null)
                return;
            try
            {
                owner.Close();
            }
            catch (Exception)
            {
                owner.Abort();
            }
        }

        private static int GetFreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
