/*
 * Turns the router's service description text into a list of per-service proxy objects that all
 * send their calls through one shared CHTTPSOAPWebProxy. The class keeps a fixed table of 21
 * service fragments. createServices looks each fragment up in the list given to the constructor,
 * pulls out its controlURL and passes both to ServiceFactory2List, which picks the matching proxy
 * class and appends an instance. GetServices returns the list built by the last createServices
 * call, while GetCreateAllGetServices builds a separate list of every service with an empty
 * controlURL. The authentication, security, certificate and break-handle methods forward to the
 * shared proxy; after Dispose releases it and nulls the field, they return false or do nothing.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace FENLENOR
{
    /// <summary>
    /// Summary description for CRouterProxy.
    /// </summary>
	public sealed class CRouterProxy : IDisposable 
	{


		/// <summary>
		/// The single HTTP/SOAP transport created in the constructor; every service built by
		/// ServiceFactory2List is handed this same instance, and Cleanup sets the field back to
		/// null.
		/// </summary>
		public  CHTTPSOAPWebProxy m_phttpsoapproxy = null;
		/// <summary>
		/// Rebuilt from scratch by both createServices and GetCreateAllGetServices, holding the 21
		/// fragments in table order.
		/// </summary>
		public  StringCollection m_pstrColServices = null;
		/// <summary>
		/// Raw service list text searched by createServices; it must be non-null before that call,
		/// since IndexOf on a null reference throws NullReferenceException.
		/// </summary>
		public  string m_pstrServiceList;
		/// <summary>
		/// Passed unchanged to SetTechnicalOptions by SetAuthenticationOptions.
		/// </summary>
		public string m_pstrIPwPort;


		/// <summary>
		/// Null until createServices runs, so GetServices returns null before the first call.
		/// </summary>
		private System.Collections.ArrayList  m_pServiceProxies = null;
		/// <summary>
		/// Stores both strings without checking them and creates the shared proxy; no service
		/// proxies exist until createServices is called.
		/// </summary>
		public CRouterProxy( string pstrServiceList, string pstrIPwPort)
		{
			this.m_pstrServiceList = pstrServiceList;
			this.m_pstrIPwPort = pstrIPwPort;
			// http-soap proxy initialisieren

			m_phttpsoapproxy = new CHTTPSOAPWebProxy();

		}
		/// <summary>
		/// Each fragment is the exact text searched for in the router's list, so a service counts
		/// as present only if the list contains this whole string, controlURL included, character
		/// for character. The same string is also the key ServiceFactory2List compares against and
		/// the service type passed to each proxy constructor.
		/// </summary>
		public static  string strServiceDeviceInfo = 				"<service><serviceType>urn:dslforum-org:service:DeviceInfo:1</serviceType><controlURL>/upnp/control/deviceinfo</controlURL></service>";
		public static  string strServiceDeviceConfig = 			"<service><serviceType>urn:dslforum-org:service:DeviceConfig:1</serviceType><controlURL>/upnp/control/deviceconfig</controlURL></service>";
		public static  string strServiceLayer3Forwarding = 		"<service><serviceType>urn:dslforum-org:service:Layer3Forwarding:1</serviceType><controlURL>/upnp/control/layer3forwarding</controlURL></service>";
		public static  string strServiceLANConfigSecurity = 		"<service><serviceType>urn:dslforum-org:service:LANConfigSecurity:1</serviceType><controlURL>/upnp/control/lanconfigsecurity</controlURL></service>";
		public static  string strServiceManagementServer = 		"<service><serviceType>urn:dslforum-org:service:ManagementServer:1</serviceType><controlURL>/upnp/control/mgmsrv</controlURL></service>";
		public static  string strServiceTime = 					"<service><serviceType>urn:dslforum-org:service:Time:1</serviceType><controlURL>/upnp/control/time</controlURL></service>";
		public static  string strServiceUserInterface = 			"<service><serviceType>urn:dslforum-org:service:UserInterface:1</serviceType><controlURL>/upnp/control/userif</controlURL></service>";
		public static  string strServiceX_VoIP = 					"<service><serviceType>urn:dslforum-org:service:X_VoIP:1</serviceType><controlURL>/upnp/control/x_voip</controlURL></service>";
		public static  string strServiceLANHostConfigManagement = "<service><serviceType>urn:dslforum-org:service:LANHostConfigManagement:1</serviceType><controlURL>/upnp/control/lanhostconfigmgm</controlURL></service>";
		public static  string strServiceLANEthernetInterfaceConfig = 	"<service><serviceType>urn:dslforum-org:service:LANEthernetInterfaceConfig:1</serviceType><controlURL>/upnp/control/lanethifcfg</controlURL></service>";
		public static  string strServiceLANUSBInterfaceConfig = 		"<service><serviceType>urn:dslforum-org:service:LANUSBInterfaceConfig:1</serviceType><controlURL>/upnp/control/LANUSBInterfaceConfig</controlURL></service>";
		public static  string strServiceWLANConfiguration = 			"<service><serviceType>urn:dslforum-org:service:WLANConfiguration:1</serviceType><controlURL>/upnp/control/wlanconfig</controlURL></service>";
		public static  string strServiceHost = 					"<service><serviceType>urn:dslforum-org:service:Hosts:1</serviceType><controlURL>/upnp/control/hosts</controlURL></service>";
		public static  string strServiceWANCommonInterfaceConfig = "<service><serviceType>urn:dslforum-org:service:WANCommonInterfaceConfig:1</serviceType><controlURL>/upnp/control/wancommonifcfg1</controlURL></service>";
		public static  string strServiceWANDSLInterfaceConfig = 	"<service><serviceType>urn:dslforum-org:service:WANDSLInterfaceConfig:1</serviceType><controlURL>/upnp/control/wandslifconfig1</controlURL></service>";
		public static  string strServiceWANDSLConnectionManagement = 	"<service><serviceType>urn:dslforum-org:service:WANDSLConnectionManagement:1</serviceType><controlURL>/upnp/control/wandslconnmgmt</controlURL></service>";
		public static  string strServiceWANDSLDiagnostics = 		"<service><serviceType>urn:dslforum-org:service:WANDSLDiagnostics:1</serviceType><controlURL>/upnp/control/wandsldiag</controlURL></service>";
		public static  string strServiceWANDSLLinkConfig = 		"<service><serviceType>urn:dslforum-org:service:WANDSLLinkConfig:1</serviceType><controlURL>/upnp/control/wandsllinkconfig1</controlURL></service>";
		public static  string strServiceWANEthernetLinkConfig = 	"<service><serviceType>urn:dslforum-org:service:WANEthernetLinkConfig:1</serviceType><controlURL>/upnp/control/wanethlinkconfig</controlURL></service>";
		public static  string strServiceWANPPPConnection = 			"<service><serviceType>urn:dslforum-org:service:WANPPPConnection:1</serviceType><controlURL>/upnp/control/wanpppc-pppoeilnkc0</controlURL></service>";
		public static  string strServiceX_WANDeviceConfig = 		"<service><serviceType>urn:dslforum-org:service:X_WANDeviceConfig:1</serviceType><controlURL>/upnp/control/x_wan_scj</controlURL></service>";

	
		/// <summary>
		/// Clears the field before disposing so the null checks in the forwarding methods treat the
		/// proxy as gone; a second call finds null and does nothing.
		/// </summary>
		private void  Cleanup()
		{
			System.IDisposable disposable;

			CHTTPSOAPWebProxy proxy = m_phttpsoapproxy;
			this.m_phttpsoapproxy = null;
			disposable = proxy;
			if (null != disposable)
				disposable.Dispose();

		}// cleanup


		/// <summary>
		/// Replaces m_pServiceProxies with a new list holding one proxy for each table entry found
		/// in m_pstrServiceList, in table order, and returns 0 whatever was found.
		/// </summary>
		public int createServices()
		{
			m_pstrColServices = new StringCollection();
			// destroy existing list
#pragma warning disable 162

			m_pstrColServices.Insert(0, strServiceDeviceInfo);
			// Each Insert at index i lands on a collection already holding i items, so it appends;
			// the indexes must stay consecutive, because an index above Count throws
			// ArgumentOutOfRangeException.
			m_pstrColServices.Insert(1, strServiceDeviceConfig);
			m_pstrColServices.Insert(2, strServiceLayer3Forwarding);
			m_pstrColServices.Insert(3, strServiceLANConfigSecurity);
			m_pstrColServices.Insert(4, strServiceManagementServer);
			m_pstrColServices.Insert(5, strServiceTime);
			m_pstrColServices.Insert(6, strServiceUserInterface);
			m_pstrColServices.Insert(7, strServiceX_VoIP);
			m_pstrColServices.Insert(8, strServiceLANHostConfigManagement);
			m_pstrColServices.Insert(9, strServiceLANEthernetInterfaceConfig);
			m_pstrColServices.Insert(10, strServiceLANUSBInterfaceConfig);
			m_pstrColServices.Insert(11, strServiceWLANConfiguration);
			m_pstrColServices.Insert(12, strServiceHost);
			m_pstrColServices.Insert(13, strServiceWANCommonInterfaceConfig);
			m_pstrColServices.Insert(14, strServiceWANDSLInterfaceConfig);
			m_pstrColServices.Insert(15, strServiceWANDSLConnectionManagement);
			m_pstrColServices.Insert(16, strServiceWANDSLDiagnostics);
			m_pstrColServices.Insert(17, strServiceWANDSLLinkConfig);
			m_pstrColServices.Insert(18, strServiceWANEthernetLinkConfig);
			m_pstrColServices.Insert(19, strServiceWANPPPConnection);
			m_pstrColServices.Insert(20, strServiceX_WANDeviceConfig);
			#pragma warning restore 162


			// services loop
			m_pServiceProxies = new System.Collections.ArrayList();

			// read the service list item 
			int endPos, startPos;
			// Walks all 21 fragments; those missing from the router's list are skipped, so the
			// result may hold fewer proxies, or none when the list matches nothing.
			for (int index = 0; index < m_pstrColServices.Count; index++)
			{
				string serviceType = m_pstrColServices[index];

				//
				// locate service by serviceType
				// services string is a list <service>...</service>
				// we search within the service (!packet) list given by the router
				// 
				int servicePos = m_pstrServiceList.IndexOf( serviceType , 0);
				// A result of -1 means the whole fragment was not found, and that service gets no
				// proxy.
				if (-1 == servicePos)
					continue;

				// extract details pstrcontrolURL 
				string tag = @"<controlURL>";
				int tagPos = 0;
				startPos = 0;
				endPos = 0;

				if (-1 == servicePos)
					continue;
	
				// Because the matched fragment contains its own <controlURL> tag, searching from
				// servicePos finds the tag inside that fragment.
				tagPos = m_pstrServiceList.IndexOf(tag, servicePos);
				startPos = tagPos + tag.Length;
				endPos = m_pstrServiceList.IndexOf(@"</controlURL>", startPos);
				endPos--; //now we have our last char for a substr
				// Worked example for the Time fragment: startPos lies just past the 12-character
				// opening tag, endPos is one before "</controlURL>", and endPos - startPos + 1
				// gives the 18 characters of "/upnp/control/time".
				int length = endPos - startPos + 1;
				string controlURL = m_pstrServiceList.Substring(startPos, length);

				// Passes the full fragment as the service type together with the extracted URL;
				// the factory appends the new proxy to m_pServiceProxies.
				int added = ServiceFactory2List(m_pServiceProxies, serviceType, controlURL);
	
			}// next service

			int ret = 0;
			return ret;
		} //createServices

		/// <summary>
		/// Returns the stored list itself, not a copy; a later createServices call assigns a new
		/// list to the field, so a list already returned to a caller does not change.
		/// </summary>
		public ArrayList GetServices()
		{
			// return the list of service proxy
			ArrayList result = this.m_pServiceProxies;
			return result;
		} // Get_Service_Proxis

		/// <summary>
		/// Forwards to the shared proxy and does nothing once Dispose has cleared it.
		/// </summary>
		public void ResetConfigurationSessionID()
		{
			if (null != this.m_phttpsoapproxy)
			{
				m_phttpsoapproxy.ResetConfigurationSessionID();
			}
		} // ResetConfigurationSessionID

		// this function created all proxys
		// and initializes their protocol state
		// and returns it as result

		public ArrayList GetCreateAllGetServices()
		{
			// provides us with a app wide used collection of type HTTP-SOAP Services
			#pragma warning disable 162

			m_pstrColServices = new StringCollection();
			// destroy existing list
			m_pstrColServices.Insert(0, strServiceDeviceInfo);
			m_pstrColServices.Insert(1, strServiceDeviceConfig);
			m_pstrColServices.Insert(2, strServiceLayer3Forwarding);
			m_pstrColServices.Insert(3, strServiceLANConfigSecurity);
			m_pstrColServices.Insert(4, strServiceManagementServer);
			m_pstrColServices.Insert(5, strServiceTime);
			m_pstrColServices.Insert(6, strServiceUserInterface);
			m_pstrColServices.Insert(7, strServiceX_VoIP);
			m_pstrColServices.Insert(8, strServiceLANHostConfigManagement);
			m_pstrColServices.Insert(9, strServiceLANEthernetInterfaceConfig);
			m_pstrColServices.Insert(10, strServiceLANUSBInterfaceConfig);
			m_pstrColServices.Insert(11, strServiceWLANConfiguration);
			m_pstrColServices.Insert(12, strServiceHost);
			m_pstrColServices.Insert(13, strServiceWANCommonInterfaceConfig);
			m_pstrColServices.Insert(14, strServiceWANDSLInterfaceConfig);
			m_pstrColServices.Insert(15, strServiceWANDSLConnectionManagement);
			m_pstrColServices.Insert(16, strServiceWANDSLDiagnostics);
			m_pstrColServices.Insert(17, strServiceWANDSLLinkConfig);
			m_pstrColServices.Insert(18, strServiceWANEthernetLinkConfig);
			m_pstrColServices.Insert(19, strServiceWANPPPConnection);
			m_pstrColServices.Insert(20, strServiceX_WANDeviceConfig);
			#pragma warning restore 162

			int index;
			
			// services loop 
			ArrayList services = new ArrayList();

			// here we hold the service proxys
			ArrayList result;
			string serviceType;
			// Every proxy built here gets this empty controlURL, because no router list is
			// consulted. The new list goes back to the caller and is not stored in
			// m_pServiceProxies, although m_pstrColServices is replaced.
			string controlURL = "";

			// While the public static fragments keep their initial values, each of the 21 entries
			// matches one branch of ServiceFactory2List, so the returned list holds 21 proxies in
			// table order.
			for ( index = 0 ; index < m_pstrColServices.Count; index++)
			{
				serviceType = m_pstrColServices[index];
				// this func shoud create all proxys serving thier purpose
				int added = ServiceFactory2List(services, serviceType, controlURL);
			}// nt item in list

			result = services;
			return result;
		}// GetCreateAllGetServices


		/// <summary>
		/// Picks the proxy class by comparing pstrServiceType with the 21 static fragments,
		/// constructs it with the type, the URL and the shared proxy, and appends it to pList.
		/// Returns 1 when a proxy was added and 0 when no fragment matched, in which case pList is
		/// left untouched.
		/// </summary>
		public int ServiceFactory2List(ArrayList pList, string pstrServiceType, string pstrControlURL)
		{
			// called by the static init when creating a urn strin type
			int result = 0;
			// String == compares contents, so any string equal to the fragment selects this
			// branch, not only the static field's own instance.
			if (pstrServiceType == strServiceDeviceInfo)
			{
				FENLENOR.InternetGatewayDevice.DeviceInfo.CDeviceInfo service = new FENLENOR.InternetGatewayDevice.DeviceInfo.CDeviceInfo(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceDeviceConfig)
			{
				FENLENOR.InternetGatewayDevice.DeviceConfig.CDeviceConfig service = new FENLENOR.InternetGatewayDevice.DeviceConfig.CDeviceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceLayer3Forwarding)
			{
				FENLENOR.InternetGatewayDevice.Layer3Forwarding.CLayer3Forwarding service = new FENLENOR.InternetGatewayDevice.Layer3Forwarding.CLayer3Forwarding(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceLANConfigSecurity)
			{
				FENLENOR.InternetGatewayDevice.LanConfigSecurity.CLanConfigSecurity service = new FENLENOR.InternetGatewayDevice.LanConfigSecurity.CLanConfigSecurity(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceManagementServer)
			{
				FENLENOR.InternetGatewayDevice.ManagementServer.CManagementServer service = new FENLENOR.InternetGatewayDevice.ManagementServer.CManagementServer(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceTime)
			{
				FENLENOR.InternetGatewayDevice.Time.CTime service = new FENLENOR.InternetGatewayDevice.Time.CTime(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceUserInterface)
			{
				FENLENOR.InternetGatewayDevice.UserInterface.CUserInterface service = new FENLENOR.InternetGatewayDevice.UserInterface.CUserInterface(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceX_VoIP)
			{
				FENLENOR.InternetGatewayDevice.X_VoIP.CX_VoIP service = new FENLENOR.InternetGatewayDevice.X_VoIP.CX_VoIP(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceLANHostConfigManagement)
			{
				// From here the branches construct classes from the LANDevice namespaces and then
				// the WANDevice ones; the last branch uses InternetGatewayDevice again.
				FENLENOR.LANDevice.LANHostConfigManagement.CLANHostConfigManagement service = new FENLENOR.LANDevice.LANHostConfigManagement.CLANHostConfigManagement(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}

			else if (pstrServiceType == strServiceLANEthernetInterfaceConfig)
			{
				FENLENOR.LANDevice.LANEthernetInterfaceConfig.CLANEthernetInterfaceConfig service = new FENLENOR.LANDevice.LANEthernetInterfaceConfig.CLANEthernetInterfaceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);

				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceLANUSBInterfaceConfig)
			{
				FENLENOR.LANDevice.LANUSBInterfaceConfig.CLANUSBInterfaceConfig service = new FENLENOR.LANDevice.LANUSBInterfaceConfig.CLANUSBInterfaceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWLANConfiguration)
			{
				FENLENOR.LANDevice.WLANConfiguration.CWLANConfiguration service = new FENLENOR.LANDevice.WLANConfiguration.CWLANConfiguration(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceHost)
			{
				FENLENOR.LANDevice.Hosts.CHosts service = new FENLENOR.LANDevice.Hosts.CHosts(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWANCommonInterfaceConfig)
			{
				FENLENOR.WANDevice.WANCommonInterfaceConfig.CWANCommonInterfaceConfig service = new FENLENOR.WANDevice.WANCommonInterfaceConfig.CWANCommonInterfaceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWANDSLInterfaceConfig)
			{
				FENLENOR.WANDevice.WANDSLInterfaceConfig.CWANDSLInterfaceConfig service = new FENLENOR.WANDevice.WANDSLInterfaceConfig.CWANDSLInterfaceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}

			else if (pstrServiceType == strServiceWANDSLConnectionManagement)
			{
				FENLENOR.WANDevice.WANDSLConnectionManagement.CWANDSLConnectionManagement service = new FENLENOR.WANDevice.WANDSLConnectionManagement.CWANDSLConnectionManagement(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWANDSLDiagnostics)
			{
				FENLENOR.WANDevice.WANDSLDiagnostics.CWANDSLDiagnostics service = new FENLENOR.WANDevice.WANDSLDiagnostics.CWANDSLDiagnostics(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}

			else if (pstrServiceType == strServiceWANDSLLinkConfig)
			{
				FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig.CWANDSLLinkConfig service = new FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig.CWANDSLLinkConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWANEthernetLinkConfig)
			{
				FENLENOR.WANDevice.WANConnectionDevice.WANEthernetLinkConfig.CWANEthernetLinkConfig service = new FENLENOR.WANDevice.WANConnectionDevice.WANEthernetLinkConfig.CWANEthernetLinkConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceWANPPPConnection)
			{
				FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CWANPPPConnection service = new FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CWANPPPConnection(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
			else if (pstrServiceType == strServiceX_WANDeviceConfig)
			{
				FENLENOR.InternetGatewayDevice.X_WANDeviceConfig.CX_WANDeviceConfig service = new FENLENOR.InternetGatewayDevice.X_WANDeviceConfig.CX_WANDeviceConfig(pstrServiceType,
					pstrControlURL,
					this.m_phttpsoapproxy);
				int index = pList.Add(service);
				result = 1;
			}
		
			int ret = result;
			return ret;
		} //end_host_proxy_switch


		/// <summary>
		/// Hands the flag, the password and the stored IP/port string to the shared proxy in one
		/// call and returns its result, or false after Dispose. The U1 marshalling makes the bool
		/// cross interop as a single byte.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool SetAuthenticationOptions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bwithAuthentication, string strPwdforAuthentication)
		{
			bool result = false;
			
			if (null != this.m_phttpsoapproxy)
			{
				result = this.m_phttpsoapproxy.SetTechnicalOptions(
					bwithAuthentication,
					strPwdforAuthentication, 
					this.m_pstrIPwPort);
			}// !null
			bool ret = result;
			return ret;

		}// SetAuthenticationOptions

		/// <summary>
		/// Writes two fixed literal strings into the ref parameters and reads no state.
		/// </summary>
		public void GetDllVersion( ref string strdllVersion, ref string strBuild)
		{
			strdllVersion = "0.9.1.1-4";
			strBuild = "2004-09-15";
		}

		/// <summary>
		/// Forwards the HTTPS flag and port to the shared proxy and returns its answer, or false
		/// once the proxy is gone.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool SetSecurityOptions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bwithhttps, string strSecurityPort)
		{
			bool result = false;
			if (null != this.m_phttpsoapproxy)
			{
				result = this.m_phttpsoapproxy.SetSecurityOptions(bwithhttps, strSecurityPort);

			}// !null
			bool ret = result;
			return ret;
	
		} // SetSecurityOptions

		/// <summary>
		/// The ref argument is passed straight through, so whatever the proxy assigns to it reaches
		/// the caller; returns false when there is no proxy.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool GetRouterCertificate(ref CRouterCertificate pCRouterCertificate)
		{
			bool result = false;
			if (null != m_phttpsoapproxy)
			{
				result = m_phttpsoapproxy.GetRouterCertificate( ref pCRouterCertificate);

			}// !null
			bool ret = result;
			return ret;
		} // GetRouterCertificate

		/// <summary>
		/// Gives the event to the shared proxy, which every service created by this class also
		/// holds; returns false after Dispose.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public  bool Set_Break_Handle(  System.Threading.ManualResetEvent heventBreak)
		{
			bool result = false;
			if (null != m_phttpsoapproxy)
				result = m_phttpsoapproxy.Set_Break_Handle( heventBreak);
			else
				result = false;
			bool ret = result;
			return ret;

		} // Set_Break_Handle

		/// <summary>
		/// Only the disposing path releases anything; no finalizer is declared here, so a call with
		/// false has no effect.
		/// </summary>
		protected void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				Cleanup();
		}
		/// <summary>
		/// Repeated calls reach Cleanup again, which finds the field null and does nothing.
		/// </summary>
		public void Dispose()
		{
			Dispose( true);
			System.GC.SuppressFinalize(this);
		}


	}// endclass

}// endnamespace
