/*
 * Exposes a NetBiosProbe's NetBIOS agent proxy through a property whose setter also shuts the
 * proxy down. Assigning null closes an existing proxy with InProcFactory.CloseProxy and clears the
 * field. Any other value is stored directly, so a new proxy replaces the old one without closing
 * it.
 */
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2.NetBios;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Core;
using System;
using System.Diagnostics;
using System.ServiceModel;
namespace App.Network
{
    internal sealed partial class NetBiosProbe : IAgentBaseCallback, IAgentNetBiosCallback, IDisposable
    {
        internal IAgentNetBios NetBiosProxy
        {
            [DebuggerNonUserCode]
            get
            {
                return this.mpNetBiosAgentProxy;
            }
            [DebuggerNonUserCode]
            set
            {
                // If a close fails because the channel is faulted, only the message of the outer
                // exception is logged, while the inner exception is logged in full. The field
                // keeps the faulted proxy because the return skips the final assignment.
                if (value == null)
                {
                    if (this.mpNetBiosAgentProxy != null)
                    {
                        try
                        {
                            InProcFactory.CloseProxy<IAgentNetBios>(this.mpNetBiosAgentProxy);
                            this.mpNetBiosAgentProxy = null;
                        }
                        catch (CommunicationObjectFaultedException exception)
                        {
                            this.DebugMessage(StringTable.Get(8539) + exception.Message);
                            if (exception.InnerException != null)
                            {
                                this.DebugMessage(StringTable.Get(8606) + exception.InnerException.ToString());
                            }
                        }
                        return;
                    }
                }
                this.mpNetBiosAgentProxy = value;
            }
        }
    }
}
