using System;
using System.ComponentModel;

namespace FENLENOR.LANDevice.LANHostConfigManagement
{
	/// <summary>
	/// Info type which can be passed as a argument
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		/// <summary>
		/// All members start at the language defaults: the three flags false and the seven strings
		/// null, until a caller sets them. Nothing here checks the values against each other, such
		/// as the minimum address against the maximum.
		/// </summary>
		private bool m_NewDHCPServerConfigurable; //holds the value for the variable NewDHCPServerConfigurable
		private bool m_NewDHCPRelay; //holds the value for the variable NewDHCPRelay
		/// <summary>
		/// Subnet mask, DNS servers, domain, address range, routers and reserved addresses are held
		/// as plain text. Any string, including null, is accepted without parsing.
		/// </summary>
		private string m_NewSubnetMask; //holds the value for the variable NewSubnetMask
		private string m_NewDNSServers; //holds the value for the variable NewDNSServers
		private string m_NewDomainName; //holds the value for the variable NewDomainName
		private string m_NewMinAddress; //holds the value for the variable NewMinAddress
		private string m_NewMaxAddress; //holds the value for the variable NewMaxAddress
		private string m_NewIPRouters; //holds the value for the variable NewIPRouters
		private string m_NewReservedAddresses; //holds the value for the variable NewReservedAddresses
		private bool m_NewDHCPServerEnable; //holds the value for the variable NewDHCPServerEnable
		/// <summary>
		/// Three classes in this library share the simple name CInfo. Code that imports more than
		/// one of their namespaces must qualify the name, or the reference is ambiguous and does
		/// not compile.
		/// </summary>
		public CInfo()
		{
		}

		/// <summary>
		/// Sets or gets the NewDHCPServerConfigurable variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public bool NewDHCPServerConfigurable
		{
			get
			{
				bool result = m_NewDHCPServerConfigurable;
				return result;
			}
			set
			{
				m_NewDHCPServerConfigurable = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewDHCPRelay variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public bool NewDHCPRelay
		{
			get
			{
				bool result = m_NewDHCPRelay;
				return result;
			}
			set
			{
				m_NewDHCPRelay = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewSubnetMask variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewSubnetMask
		{
			get
			{
				string result = m_NewSubnetMask;
				return result;
			}
			set
			{
				m_NewSubnetMask = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewDNSServers variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewDNSServers
		{
			get
			{
				string result = m_NewDNSServers;
				return result;
			}
			set
			{
				m_NewDNSServers = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewDomainName variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewDomainName
		{
			get
			{
				string result = m_NewDomainName;
				return result;
			}
			set
			{
				m_NewDomainName = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewMinAddress variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewMinAddress
		{
			get
			{
				string result = m_NewMinAddress;
				return result;
			}
			set
			{
				m_NewMinAddress = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewMaxAddress variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewMaxAddress
		{
			get
			{
				string result = m_NewMaxAddress;
				return result;
			}
			set
			{
				m_NewMaxAddress = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewIPRouters variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewIPRouters
		{
			get
			{
				string result = m_NewIPRouters;
				return result;
			}
			set
			{
				m_NewIPRouters = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewReservedAddresses variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewReservedAddresses
		{
			get
			{
				string result = m_NewReservedAddresses;
				return result;
			}
			set
			{
				m_NewReservedAddresses = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewDHCPServerEnable variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public bool NewDHCPServerEnable
		{
			get
			{
				bool result = m_NewDHCPServerEnable;
				return result;
			}
			set
			{
				m_NewDHCPServerEnable = value;
			}
		}

		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CInfo
		/// </summary>
		private void Dispose_no_lock()
		{
		}

		/// <summary>
		/// Cleans up unmanaged resources of the class CInfo
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected void Dispose(bool disposing)
		{
			if(disposing) //are we called from within the dispose method or the finalizer?
				Dispose_no_lock(); //it should be save to use this objects - this way the code could be reused within the dispose method under some circumstances
		}

		/// <summary>
		/// Callable function to destroy all data of this class
		/// </summary>
		public void Dispose()
		{
			// Dispose releases nothing because Dispose_no_lock is empty, so it can be called
			// repeatedly and the values remain readable afterwards.
			Dispose(true); //Call Dispose_no_lock method
			GC.SuppressFinalize(this); //because we have clean up everything, and dont need to be called by the GC, we can remove it now from this method
		}
	}
}
