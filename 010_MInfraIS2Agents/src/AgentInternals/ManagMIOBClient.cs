/*
 * Holds the two proxy connections, database and signals, that this agent object uses to reach its
 * host. Each proxy is built lazily through the host proxy factory and rebuilt once it leaves a
 * usable state. The instance implements both service interfaces and their callback interfaces, and
 * it passes itself to the factory every time it creates a proxy. Both channel properties take
 * connectLock, so checks, closes and rebuilds of either channel never interleave. Counters in the
 * class record how often each channel had to be rebuilt.
 */
using System;
using System.Runtime.CompilerServices;

using System.ServiceModel;
using System.ServiceModel.Description;

using Welvetro.MInfraIS2;

namespace AgentInternals
{
    internal sealed partial class ManagMIOBClient : IManagMIOBDatabase, IManagMIOBDatabaseCallback, IManagMIOBSignals, IManagMIOBSignalsCallback
    {
        #region Members

        private bool myAgentIsHostInitialized;

        private string myAgentIsHostPropertyName;

        /// <summary>
        /// Proxy for database calls. It stays null until a DataChannel read finds a registered
        /// factory, and it is reset to null when DataChannel is assigned null.
        /// </summary>
        private IManagMIOBDatabase myAgentIsHostDataChannel;

        /// <summary>
        /// Signal-side counterpart of myAgentIsHostDataChannel, managed the same way by
        /// SignalChannel.
        /// </summary>
        private IManagMIOBSignals myAgentIsHostSignalChannel;

        private int myAgentID;

        private int myAgentExCounter;

        private int myAgentExCounterIni;
        private int myAgentExCounterGet;
        private int myAgentExCounterSet;
        private int myAgentExCounterCmd;

        private int myAgentCleanups;

        private int myFullchannelReinits;
        private int myAgentCallCounterIni;
        private int myAgentCallCounterGet;
        private int myAgentCallCounterSet;
        private int myAgentCallCounterCmd;

        /// <summary>
        /// Raised by the SignalChannel and DataChannel getters on each rebuild, including the catch
        /// path, even when no new proxy could be made.
        /// </summary>
        private int mySignalchannelReinits;
        private int myDatachannelReinits;

        /// <summary>
        /// One lock shared by the getters and setters of both channel properties. Any other code
        /// that touches the channel fields has to take it as well to stay ordered with them.
        /// </summary>
        public object connectLock = new object();
        #endregion

        #region Constructors

        public ManagMIOBClient()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns this instance typed as its own database interface, so calls go to the local
        /// implementation instead of a proxy.
        /// </summary>
        private IManagMIOBDatabase LocalDatabase
        {
            get { return this; }
        }

        private IManagMIOBSignals LocalSignals
        {
            get { return this; }
        }

        private IManagMIOBDatabase DataChannel
        {
            get
            {
                lock (connectLock)
                {
                    // On first use the proxy is created only if a factory is registered. Without
                    // one the getter returns null, and the next read tries again.
                    if (myAgentIsHostDataChannel == null)
                    {
                        if (MInfraIS2Mgmt.Managers.IProxyFactory != null)
                        {
                            myAgentIsHostDataChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBDatabase>(this);
                        }
                    }
                    else
                    {
                        try
                        {
                            ICommunicationObject channel = myAgentIsHostDataChannel as ICommunicationObject;
                            // A WCF channel in Created, Opening or Opened is kept. Closing, Closed
                            // or Faulted means it can no longer carry calls, so it is closed and
                            // replaced.
                            if ((channel.State != CommunicationState.Created) &&
                                (channel.State != CommunicationState.Opening) &&
                                (channel.State != CommunicationState.Opened))
                            {
                                MInfraIS2Core.InProcFactory.CloseProxy(channel);
                                // The field is cleared before the rebuild. If the factory call
                                // then throws, for example because no factory is registered, the
                                // catch finds no factory and the field stays null instead of
                                // holding the closed proxy.
                                myAgentIsHostDataChannel = null;
                                myAgentIsHostDataChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBDatabase>(this);
                                myDatachannelReinits++;
                            }
                        }
                        catch (Exception)
                        {
                            // Reached when the stored proxy is not an ICommunicationObject, when
                            // reading its state or closing it throws, or when the rebuild above
                            // throws. A fresh proxy is tried again, and the rebuild is counted
                            // even if none is made.
                            if (MInfraIS2Mgmt.Managers.IProxyFactory != null)
                            {
                                myAgentIsHostDataChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBDatabase>(this);
                            }
                            myDatachannelReinits++;
                        }
                    }

                    return myAgentIsHostDataChannel;
                }
            }
            set
            {
                lock (connectLock)
                {
                    // Only a null assignment closes the held proxy. Assigning another proxy just
                    // replaces the reference and does not close the previous one.
                    if (value == null)
                    {
                        ICommunicationObject channel = myAgentIsHostDataChannel as ICommunicationObject;
                        if (channel != null)
                        {
                            MInfraIS2Core.InProcFactory.CloseProxy(channel);
                        }
                    }

                    myAgentIsHostDataChannel = value;
                }
            }
        }

        /// <summary>
        /// Same lazy creation, state check and rebuild rules as DataChannel, applied to the signal
        /// proxy and counted in mySignalchannelReinits.
        /// </summary>
        private IManagMIOBSignals SignalChannel
        {
            get
            {
                lock (connectLock)
                {
                    if (myAgentIsHostSignalChannel == null)
                    {
                        if (MInfraIS2Mgmt.Managers.IProxyFactory != null)
                        {
                            myAgentIsHostSignalChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBSignals>(this);
                        }
                    }
                    else
                    {
                        try
                        {
                            ICommunicationObject channel = myAgentIsHostSignalChannel as ICommunicationObject;
                            if ((channel.State != CommunicationState.Created) &&
                                (channel.State != CommunicationState.Opening) &&
                                (channel.State != CommunicationState.Opened))
                            {
                                MInfraIS2Core.InProcFactory.CloseProxy(channel);
                                myAgentIsHostSignalChannel = null;
                                myAgentIsHostSignalChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBSignals>(this);
                                mySignalchannelReinits++;
                            }
                        }
                        catch (Exception)
                        {
                            if (MInfraIS2Mgmt.Managers.IProxyFactory != null)
                            {
                                myAgentIsHostSignalChannel = MInfraIS2Mgmt.Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBSignals>(this);
                            }
                            mySignalchannelReinits++;
                        }
                    }

                    return myAgentIsHostSignalChannel;
                }
            }
            set
            {
                lock (connectLock)
                {
                    if (value == null)
                    {
                        ICommunicationObject channel = myAgentIsHostSignalChannel as ICommunicationObject;
                        if (channel != null)
                        {
                            MInfraIS2Core.InProcFactory.CloseProxy(channel);
                        }
                    }

                    myAgentIsHostSignalChannel = value;
                }
            }
        }

        #endregion
    }
}
