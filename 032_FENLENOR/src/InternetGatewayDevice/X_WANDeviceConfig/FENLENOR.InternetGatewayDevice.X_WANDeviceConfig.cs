/*
 * Client wrappers for three remote actions on a WAN device configuration service, plus the plain
 * objects that carry their inputs and outputs. CX_WANDeviceConfig keeps a service type, a control
 * URL and a SOAP proxy from its constructor. Each action method passes these to InvokeSOAPMessage
 * together with parallel collections of argument names and values. Get methods fill a new response
 * object through a ref parameter only when the call succeeds. Any exception, whether thrown by the
 * proxy or while reading its output, becomes a result marked as a client exception whose fault
 * string holds the exception text.
 */
namespace FENLENOR.InternetGatewayDevice.X_WANDeviceConfig
{
    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;


    /// <summary />
    public sealed class GetalvoZoDeviceStateResponse : IDisposable
    {
        /// <summary>
        /// Holds the value read back from the remote state action; it stays null until the property
        /// is set, even though the DefaultValue attribute names an empty string.
        /// </summary>
        private string strMobileDeviceState;
        /// <summary />
        public GetalvoZoDeviceStateResponse()
        {
        }
        /// <summary />
        [DefaultValue(""), Category("X_WANDeviceConfig")]
        public string strNewMobileDeviceState
        {
            get
            {
                string str;
                str = this.strMobileDeviceState;
                return str;
            }
            set
            {
                this.strMobileDeviceState = value;
            }
        }
        private void DisposeManaged()
        {
        }

        /// <summary />
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            // DisposeManaged is empty, so Dispose(true) releases nothing; it only keeps the usual
            // disposal shape.
            if (flag)
            {
                this.DisposeManaged();
            }
        }

        /// <summary />
        public void Dispose()
        {
            this.Dispose(true);
            // Only the public Dispose suppresses finalization; no finalizer is declared in this
            // class.
            GC.SuppressFinalize(this);
        }
        
    }

}

namespace FENLENOR.InternetGatewayDevice.X_WANDeviceConfig
{
    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    
    /// <summary />
    public sealed class GetWANAccessModeResponse : IDisposable
    {
        private string strWANAccessMode;

        /// <summary />
        public GetWANAccessModeResponse()
        {
        }
        /// <summary />
        [DefaultValue(""), Category("X_VoIP")]
        public string NewWANAccessMode
        {
            get
            {
                string str;
                str = this.strWANAccessMode;
                return str;
            }
            set
            {
                this.strWANAccessMode = value;
            }
        }
        private void DisposeManaged()
        {
        }

        /// <summary />
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            if (flag)
            {
                this.DisposeManaged();
            }
        }

        /// <summary />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace FENLENOR.InternetGatewayDevice.X_WANDeviceConfig
{
    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    
    /// <summary />
    public sealed class SetWANAccessMode : IDisposable
    {
        private string strWANAccessMode;
        /// <summary>
        /// Sent alongside the access mode in the same SetWANAccessMode call.
        /// </summary>
        private string strSIMCardPIN;

        /// <summary />
        public SetWANAccessMode()
        {
        }
        /// <summary />
        [DefaultValue(""), Category("X_WANDeviceConfig")]
        public string NewWANAccessMode
        {
            get
            {
                string str;
                str = this.strWANAccessMode;
                return str;
            }
            set
            {
                this.strWANAccessMode = value;
            }
        }
        /// <summary />
        [DefaultValue(""), Category("X_WANDeviceConfig")]
        public string NewSIMCardPIN
        {
            get
            {
                string str;
                str = this.strSIMCardPIN;
                return str;
            }
            set
            {
                this.strSIMCardPIN = value;
            }
        }
        private void DisposeManaged()
        {
        }
        /// <summary />
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            if (flag)
            {
                this.DisposeManaged();
            }
        }

        /// <summary />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}

namespace FENLENOR.InternetGatewayDevice.X_WANDeviceConfig
{
    using System;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    
    /// <summary />
    public sealed class CX_WANDeviceConfig : CDeviceService
    {
        /// <summary />
        public CX_WANDeviceConfig(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy)
        {
            bool flag;
            flag = false;
            try
            {
                // Every action method sends to these three fields, so an instance can talk to only
                // one service endpoint.
                this.pstrServiceType = pstrServiceType;
                this.pstrControlURL = pstrControlURL;
                this.httpsoapproxy = phttpsoapproxy;
                // The flag is set only after all three fields are assigned, so the base is disposed
                // only if the constructor body fails before that point.
                flag = true;
            }
            finally
            {
                // The finally block does not catch, so a failure still reaches the caller after
                // the base cleanup has run.
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary />
        private void DisposeManaged()
        {
        }

        /// <summary />
        public CTOTR64ActionResult GetWANAccessMode(ref GetWANAccessModeResponse pGetWANAccessMode)
        {
            CTOTR64ActionResult cTR64ActionResult;
            // Stays null only if InvokeSOAPMessage returns null; reading eResult on a null result
            // then throws and lands in the catch below.
            cTR64ActionResult = null;
            try
            {
                StringCollection stringCollection = new StringCollection();
                // Names the single output argument the proxy should read from the reply.
                stringCollection.Insert(0, "NewWANAccessMode");
                // Left empty for the proxy to fill with output values in the same order as the
                // names.
                StringCollection stringCollection1 = new StringCollection();
                // No input arguments, so empty collections go in the input name and value slots.
                cTR64ActionResult = this.httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetWANAccessMode", new StringCollection(), new StringCollection(), stringCollection, stringCollection1);
                // On any non-OK result the caller's ref argument is left unchanged, so it may
                // still hold an earlier object or null.
                if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cTR64ActionResult.eResult)
                {
                    pGetWANAccessMode = new GetWANAccessModeResponse();
                    // If the proxy returned no values, this index throws
                    // ArgumentOutOfRangeException, which the catch turns into a client exception
                    // result.
                    pGetWANAccessMode.NewWANAccessMode = stringCollection1[0];
                }
            }
            catch (Exception exception)
            {
                // The result returned here replaces any result the proxy already produced, so the
                // caller sees only the client exception and its full ToString text.
                cTR64ActionResult = new CTOTR64ActionResult();
                cTR64ActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                cTR64ActionResult.strSOAPFaultstring = exception.ToString();
            }
            return cTR64ActionResult;
        }

        /// <summary />
        public CTOTR64ActionResult SetWANAccessMode(SetWANAccessMode pSetWANAccessMode)
        {
            CTOTR64ActionResult cTR64ActionResult;
            cTR64ActionResult = null;
            try
            {
                // Insert at index 0 places each new item in front, so this list ends up as
                // NewSIMCardPIN, then NewWANAccessMode.
                StringCollection stringCollection = new StringCollection();
                stringCollection.Insert(0, "NewWANAccessMode");
                stringCollection.Insert(0, "NewSIMCardPIN");
                // Values are inserted in the same order as the names, so index 0 pairs with index
                // 0. For mode "X" and PIN "1234", the names are [NewSIMCardPIN, NewWANAccessMode]
                // and the values are ["1234", "X"].
                StringCollection stringCollection1 = new StringCollection();
                stringCollection1.Insert(0, pSetWANAccessMode.NewWANAccessMode);
                stringCollection1.Insert(0, pSetWANAccessMode.NewSIMCardPIN);
                // Nothing is read back from the reply, so both output collections are empty and
                // the returned result is the only outcome.
                cTR64ActionResult = this.httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "SetWANAccessMode", stringCollection, stringCollection1, new StringCollection(), new StringCollection());
            }
            catch (Exception exception)
            {
                // This also covers a null pSetWANAccessMode, which throws when its properties are
                // read above.
                cTR64ActionResult = new CTOTR64ActionResult();
                cTR64ActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                cTR64ActionResult.strSOAPFaultstring = exception.ToString();
            }
            return cTR64ActionResult;
        }

        /// <summary />
        public CTOTR64ActionResult GetalvoZoDeviceState(ref GetalvoZoDeviceStateResponse pGetalvoZoDeviceState)
        {
            CTOTR64ActionResult cTR64ActionResult;
            cTR64ActionResult = null;
            try
            {
                StringCollection stringCollection = new StringCollection();
                // The output name asked for is the property name strNewMobileDeviceState, with its
                // str prefix included.
                stringCollection.Insert(0, "strNewMobileDeviceState");
                StringCollection stringCollection1 = new StringCollection();
                cTR64ActionResult = this.httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetalvoZoDeviceState", new StringCollection(), new StringCollection(), stringCollection, stringCollection1);
                if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cTR64ActionResult.eResult)
                {
                    pGetalvoZoDeviceState = new GetalvoZoDeviceStateResponse();
                    // Only the first returned value is used; any extra values the proxy adds are
                    // ignored.
                    pGetalvoZoDeviceState.strNewMobileDeviceState = stringCollection1[0];
                }
            }
            catch (Exception exception)
            {
                // The handling matches the other actions: the exception text goes into
                // strSOAPFaultstring and eResult marks a client exception.
                cTR64ActionResult = new CTOTR64ActionResult();
                cTR64ActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                cTR64ActionResult.strSOAPFaultstring = exception.ToString();
            }
            return cTR64ActionResult;
        }

        /// <summary />
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            if (flag)
            {
                // The finally makes sure base.Dispose(true) runs even if DisposeManaged throws.
                try
                {
                    this.DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // When called with false, only the base cleanup runs and the managed cleanup step
                // is skipped.
                base.Dispose(false);
            }
        }
    }

}
