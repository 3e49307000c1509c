/*
 * Describes one HTTP check against a single IP address: the address, a target name, the detection
 * type and the listener that receives results. It holds an IAgentHttp proxy, and assigning null to
 * HttpProxy closes that proxy through InProcFactory.CloseProxy. Dispose calls Stop first and then
 * clears the listener, name and address, so the probe cannot be reused after disposal. The
 * completed flag is only read in this file, through IsCompleted.
 */
namespace App.Network
{
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Info;
    using MInfraIS2Core;
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.ServiceModel;

    internal sealed partial class HttpProbe : IAgentBaseCallback, IAgentHttpCallback, IDisposable
    {
        // Fields
        public IPAddress Address;
        private IHttpScanListener listener;
        public string TargetName;
        private bool completed;
        private IAgentHttp httpProxy;
        private HTTPSpecialDetectType detectionType;

        /// <summary>
        /// All four values are stored as given, and none is checked for null.
        /// </summary>
        internal HttpProbe(IPAddress address, IHttpScanListener listener, string targetName, HTTPSpecialDetectType detectionType)
        {
            this.Address = address;
            this.listener = listener;
            this.TargetName = targetName;
            this.DetectionType = detectionType;
        }

        internal HTTPSpecialDetectType DetectionType
        {
            get
            {
                return this.detectionType;
            }
            private set
            {
                this.detectionType = value;
            }
        }

        public void Dispose()
        {
            // Stop runs while the listener, name and address are still set; they are cleared only
            // afterwards.
            this.Stop();
            this.listener = null;
            this.TargetName = null;
            this.Address = null;
        }

        internal bool IsCompleted
        {
            get
            {
                return this.completed;
            }
        }

        internal IAgentHttp HttpProxy
        {
            [DebuggerNonUserCode]
            get
            {
                return this.httpProxy;
            }
            [DebuggerNonUserCode]
            set
            {
                // Only assigning null over an existing proxy closes it. Assigning a non-null value
                // replaces the field without closing the previous proxy, and assigning null when
                // the field is already null just stores null.
                if ((value == null) && (this.httpProxy != null))
                {
                    try
                    {
                        InProcFactory.CloseProxy<IAgentHttp>(this.httpProxy);
                        this.httpProxy = null;
                    }
                    catch (CommunicationObjectFaultedException exception)
                    {
                        // If the close throws because the channel is faulted, the exception and
                        // any inner exception are logged. The field keeps the old reference,
                        // because the null assignment comes after CloseProxy inside the try and
                        // the return skips the final assignment.
                        this.DebugMessage(exception, StringTable.Get(6385));
                        if (exception.InnerException != null)
                        {
                            this.DebugMessage(exception.InnerException, StringTable.Get(6444));
                        }
                    }
                    return;
                }
                this.httpProxy = value;
            }
        }
    }
}
