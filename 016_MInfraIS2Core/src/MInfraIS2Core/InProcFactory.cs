using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;

namespace MInfraIS2Core
{
    /// <summary>
    /// Hosts a service class in this process and hands out proxies to it. The loopback binding is
    /// net.tcp on 127.0.0.1 without transport security: it runs on Windows and on Mono, which has
    /// no duplex net.pipe. Each host listens on a port of its own that the system picks.
    /// </summary>
    public static class InProcFactory
    {
        private const string LoopbackAddress = "net.tcp://127.0.0.1";
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Proxy → the channel factory that made it and, for GenerateHostWithProxy, the host made
        /// for it; CloseProxy closes both.
        /// </summary>
        private static readonly Dictionary<object, KeyValuePair<ChannelFactory, ServiceHost>> proxies =
            new Dictionary<object, KeyValuePair<ChannelFactory, ServiceHost>>();
        private static NetTcpBinding binding;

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
            return CreateProxy<I>(record, callback, null);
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
                return CreateProxy<TIf>(record, callback, record.Host);
            }
            catch
            {
                record.Host.Abort();
                throw;
            }
        }

        /// <summary>
        /// Closes the proxy, its factory and a host made for it. Closing a faulted channel throws
        /// CommunicationObjectFaultedException after the factory and host are released.
        /// </summary>
        public static void CloseProxy<T>(T proxy)
            where T : class
        {
            if (proxy == null)
                return;
            KeyValuePair<ChannelFactory, ServiceHost> owners;
            bool known;
            lock (syncRoot)
            {
                known = proxies.TryGetValue(proxy, out owners);
                proxies.Remove(proxy);
            }
            try
            {
                ((ICommunicationObject)proxy).Close();
            }
            catch (CommunicationObjectFaultedException)
            {
                ((ICommunicationObject)proxy).Abort();
                throw;
            }
            finally
            {
                if (known)
                {
                    Release(owners.Key);
                    Release(owners.Value);
                }
            }
        }

        private static I CreateProxy<I>(HostRecord record, object callback, ServiceHost ownHost)
            where I : class
        {
            ChannelFactory<I> factory;
            EndpointAddress endpoint = new EndpointAddress(record.Address);
            if (callback != null)
                factory = new DuplexChannelFactory<I>(new InstanceContext(callback), Binding, endpoint);
            else
                factory = new ChannelFactory<I>(Binding, endpoint);
            I proxy = factory.CreateChannel();
            ((ICommunicationObject)proxy).Open();
            lock (syncRoot)
            {
                proxies[proxy] = new KeyValuePair<ChannelFactory, ServiceHost>(factory, ownHost);
            }
            return proxy;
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
