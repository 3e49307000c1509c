/*
 * Supplies shared WCF endpoint settings for local inter-process calls: a fixed named-pipe base
 * address and one NetNamedPipeBinding that is created on first use.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Diagnostics;

namespace MCommon.MInfraIS2
{
    #region public static ABC

    public static class ABC
    {
        public static readonly Uri BaseAddress = new Uri("net.pipe://localhost/BrirenixACM");
        private static Binding namedPipeBinding = null;
        public static Binding NamedPipeBinding
        {
            get
            {
                // Built on first access and cached, so later reads return the same binding object.
                if (namedPipeBinding == null)
                {
                    NetNamedPipeBinding ret = new NetNamedPipeBinding();
                    // Lets transactions flow across calls made over this binding.
                    ret.TransactionFlow = true;

                    if (Debugger.IsAttached)
                    {
                        ret.SendTimeout = TimeSpan.FromMinutes(5);
                    }
                    else
                    {
                        ret.SendTimeout = TimeSpan.FromMinutes(5);
                    }
                    
                    ret.ReceiveTimeout = TimeSpan.FromMinutes(2);
                    ret.MaxConnections = 140;
                    // Sets 1 MiB; in buffered mode WCF requires this to equal
                    // MaxReceivedMessageSize, which is also set to 1 MiB.
                    ret.MaxBufferSize = 1024 * 1024 * 1;
                    ret.MaxBufferPoolSize = 1024L * 1024L * 8L;

                    ret.MaxReceivedMessageSize = 1024L * 1024L * 1;

                    namedPipeBinding = ret;
                }

                return namedPipeBinding;
            }
        }
    }

    #endregion

}
