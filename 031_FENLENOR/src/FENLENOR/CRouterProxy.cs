/*
 * Holds one CHTTPSOAPWebProxy along with the raw service-list and address strings, forwards option
 * and break-handle settings to it, and creates CRPCMethods objects that all receive that proxy.
 * The constructor only stores pstrIPwPort; SetAuthenticationOptions is what passes it on to be
 * split into IP and port, so it has to run before any service is called. createServices looks up
 * the single known service type in the service-list text, cuts out its control URL and keeps the
 * result for GetServices.
 */
namespace FENLENOR
{
	using System;
	using System.Net.Sockets;
	using System.Collections;
	using System.Collections.Specialized;
	
	using System.Runtime.InteropServices;
	using System.Threading;
 
	using FENLENOR;
	using FENLENOR.SELDEREN064_I2V2_Methods;
	using FENLENOR.TOTR064_I2V2_Methods;
	///
	/// <summary>
    /// CRouterProxy Object:<br />
	/// Version 1.2.1.0 <br />
    /// the Router Proxy object, is the collector of the proxy services.
    /// The user/agent supplies the necessary services with this http(s)SOAP
    /// object and uses it to call a service.
    /// </summary>
	public sealed class CRouterProxyI2 : IDisposable
	{
		/// <summary>
		/// //web-pointer of the proxy object
		/// </summary>
		public CHTTPSOAPWebProxy		m_phttpsoapproxy;

		/// <summary>
		/// //collection of conventional FENLENOR services
		/// </summary>
		public StringCollection			m_pstrColServices;

		/// <summary>
		/// //collection of actual router services
		/// </summary>
		public string					m_pstrServiceList;

		/// <summary>
		/// @brief IP-Port number are now separated, IP is :m_strRouterIP <br />
		/// The m_pstrIPwPort member has been ingnored in the constructor of the class !<br />
		/// (The SetTechnicalOptions() method does the split of m_pstrIPwPort)
		/// </summary>
		public string					m_pstrIPwPort;
		

		/// <summary>
		/// Null until createServices runs, so GetServices returns null before that.
		/// </summary>
		private ArrayList				m_pstrListServices;

		public CRouterProxyI2(string pstrServiceList, string pstrIPwPort)
		{
			m_pstrServiceList=pstrServiceList;
			m_pstrIPwPort = pstrIPwPort;

			m_phttpsoapproxy = new CHTTPSOAPWebProxy();
		}

		/// <summary>
		/// A public static field; ServiceFactory2List compares against it by string value, so
		/// changing it changes which service type is recognised.
		/// </summary>
		public static string strDeviceTR064_I2V2_Methods = @"urn:dslforum-org:service:SELDEREN064:2";

		private void DestroyObject()
		{

			IDisposable disp;

			// The field is cleared before Dispose runs, so the forwarding methods below see null
			// afterwards and return false.
			CHTTPSOAPWebProxy phttpsoapproxy = m_phttpsoapproxy;
			m_phttpsoapproxy = null;

			disp = phttpsoapproxy;
			if (null != disp)
			{
				phttpsoapproxy.Dispose();
			}

		}

		/// <summary>
		/// Each call replaces both collections. A service type absent from the list creates nothing
		/// and leaves the list empty. Always returns 0.
		/// </summary>
		public int createServices()
		{
			m_pstrColServices = new StringCollection();
			m_pstrColServices.Insert(0,strDeviceTR064_I2V2_Methods);

			m_pstrListServices = new ArrayList();

			for(int i = 0; i < m_pstrColServices.Count; i++)
			{
				string pstrServiceType = m_pstrColServices[i];

				// at index in: found FENLENOR services in the collection
				int index=m_pstrServiceList.IndexOf(pstrServiceType,0);
				if(-1!=index)
				{
					// The control URL is the text between this delimiter and the next quote,
					// searched from the service type's first occurrence: with the 14-character
					// delimiter at 50 and the closing quote at 70, first is 64, last is 69 and
					// length is 6.
					string pstrDelimiterStart=@"'controlURL':'";
					int index1=0;
					int first=0;
					int last=0;
					if(-1!=index)
					{
						index1=m_pstrServiceList.IndexOf(pstrDelimiterStart,index);
						first=index1+pstrDelimiterStart.Length;
						last=m_pstrServiceList.IndexOf("'",first);
						last--;
						int length = last - first + 1;
						string pstrControlURL1 = m_pstrServiceList.Substring(first,length);
						// all the FENLENOR services are standardized
                        int iservice1_created = ServiceFactory2List(m_pstrListServices,pstrServiceType,pstrControlURL1);
					}
				}//next
			}

			return 0;
		}
		/// <summary>
		/// @brief this method return the created services.
		/// <br />--- the services are created with the method createServices()
		/// </summary>
		/// <returns>the created services: m_pstrListServices</returns>
		public ArrayList GetServices()
		{
			return (m_pstrListServices);
		}




		/// <summary>
		/// Builds a fresh list with a null control URL on each call; the list is returned but not
		/// stored in m_pstrListServices.
		/// </summary>
		public ArrayList GetCreateAllGetServices()
		{
			m_pstrColServices = new StringCollection();
			m_pstrColServices.Insert(0,strDeviceTR064_I2V2_Methods);

			string pstrControlURL = null;
			ArrayList pListGetServices = new ArrayList();

			for(int i = 0; i < m_pstrColServices.Count; i++)
			{
				string pstrServiceType = m_pstrColServices[i];

                // all the FENLENOR services are standardized factory pattern method is unnecessary
				int bservice_ok = ServiceFactory2List(pListGetServices,pstrServiceType,pstrControlURL);
			}
			return pListGetServices;
		}

		/// <summary>
		/// Returns 1 after adding a CRPCMethods for the known service type and 0 for any other
		/// type; the proxy field is handed over by ref, so every created service is given the same
		/// CHTTPSOAPWebProxy.
		/// </summary>
		public int ServiceFactory2List(ArrayList pList, string pstrServiceType, string pstrControlURL)
		{
			int bservice_ok = 0;

			if(pstrServiceType == strDeviceTR064_I2V2_Methods)
			{
				CRPCMethods pCRPCMethods = new CRPCMethods(pstrServiceType,pstrControlURL,ref m_phttpsoapproxy);
				int cnt = pList.Add((object)pCRPCMethods);
                bservice_ok = 1;
			}
			return bservice_ok;
		}

		/// <summary>
		/// Forwards m_pstrIPwPort with the credentials, which is where IP and port are split;
		/// returns false once the proxy has been disposed.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public bool SetAuthenticationOptions([ MarshalAs( UnmanagedType.U1 )] bool bwithAuthentication, string strPwdforAuthentication)
		{
			bool bresult = false;

			if(null != m_phttpsoapproxy)
			{
				bresult = m_phttpsoapproxy.SetTechnicalOptions(bwithAuthentication, strPwdforAuthentication, m_pstrIPwPort);
			}

			return bresult;
		}
		/// <summary>
		/// Fills both ref strings with fixed text.
		/// </summary>
		public void GetDllVersion(ref string strdllVersion, ref string strBuild)
		{
			strdllVersion = @"SELDEREN-64i2Proxy v1.2.1.0";
			strBuild = @"SELDEREN64i2Proxy initial International Version, September 04, 2004";
		}
		/// <summary>
		/// Forwards to the proxy and returns its result, or false once the proxy is gone.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public bool SetSecurityOptions([ MarshalAs( UnmanagedType.U1 )] bool bwithhttps, string strSecurityPort)
		{
			bool bresult = false;

			if(null != m_phttpsoapproxy)
			{
				bresult = m_phttpsoapproxy.SetSecurityOptions(bwithhttps, strSecurityPort);
			}

			return bresult;
		}


		/// <summary>
		/// False when the proxy is gone or has not captured a certificate yet.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public bool GetRouterCertificate(ref CRouterCertificate pCRouterCertificate)
		{
			bool bresult = false;
			if(null != m_phttpsoapproxy)
			{
				bresult = m_phttpsoapproxy.GetRouterCertificate(ref pCRouterCertificate);
			}
			return bresult;
		}
        /// <summary>
        /// set or reset the Break_Handle in this particular object<br />
        /// @brief change the Break_Handle, for the reset of the object, use: null
        /// </summary>
        /// <param name="heventBreak">the Break_Handle manualresetevent, if that parameter is null, then the Break_Handle is reseted</param>
        /// <returns>if the Break_Handle has been changed successfully</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public bool Set_Break_Handle(ManualResetEvent heventBreak)
        {
            // The handle is stored on the proxy that all services created here were given.
            bool bres = false;
            if (null != m_phttpsoapproxy)
            {
                bres = m_phttpsoapproxy.Set_Break_Handle(heventBreak);
            }
            else
            {
                bres = false;
            }
            return bres;
        }


		/// <summary>
		/// will be performed when the user release this object
		/// </summary>
		/// <param name="disposing">if the dispose called from a user or the finilizer</param>
		protected void Dispose([ MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			if(disposing)
			{
				// Dispose managed resources.
				DestroyObject();
			}
		}

		/// <summary>
		/// @brief use this method to dispose the object instead of the dtor
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
