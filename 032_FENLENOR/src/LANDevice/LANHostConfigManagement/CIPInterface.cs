using System;
using System.ComponentModel;

namespace FENLENOR.LANDevice.LANHostConfigManagement
{
	/// <summary>
	/// CIPInterface type which can be passed as a argument
	/// </summary>
	public sealed class CIPInterface : IDisposable
	{
		/// <summary>
		/// The flag starts false and the three strings null until set. Address, mask and addressing
		/// type are plain text that this class neither parses nor checks.
		/// </summary>
		private bool m_NewEnable; //holds the value for the variable NewEnable
		private string m_NewIPAddress; //holds the value for the variable NewIPAddress
		private string m_NewSubnetMask; //holds the value for the variable NewSubnetMask
		private string m_NewIPAddressingType; //holds the value for the variable NewIPAddressingType
		public CIPInterface()
		{
		}

		/// <summary>
		/// Sets or gets the NewEnable variable for the argument class CIPInterface
		/// </summary>
		[DefaultValue("")]
		[Category("NewIPInterface")]
		public bool NewEnable
		{
			get
			{
				bool result = m_NewEnable;
				return result;
			}
			set
			{
				m_NewEnable = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewIPAddress variable for the argument class CIPInterface
		/// </summary>
		[DefaultValue("")]
		[Category("NewIPInterface")]
		public string NewIPAddress
		{
			get
			{
				string result = m_NewIPAddress;
				return result;
			}
			set
			{
				m_NewIPAddress = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewSubnetMask variable for the argument class CIPInterface
		/// </summary>
		[DefaultValue("")]
		[Category("NewIPInterface")]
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
		/// Sets or gets the NewIPAddressingType variable for the argument class CIPInterface
		/// </summary>
		[DefaultValue("")]
		[Category("NewIPInterface")]
		public string NewIPAddressingType
		{
			get
			{
				string result = m_NewIPAddressingType;
				return result;
			}
			set
			{
				m_NewIPAddressingType = value;
			}
		}

		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CIPInterface
		/// </summary>
		private void Dispose_no_lock()
		{
		}

		/// <summary>
		/// Cleans up unmanaged resources of the class CIPInterface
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
			// Disposing frees nothing, since Dispose_no_lock is empty. Values stay readable and
			// repeated calls have no further effect.
			Dispose(true); //Call Dispose_no_lock method
			GC.SuppressFinalize(this); //because we have clean up everything, and dont need to be called by the GC, we can remove it now from this method
		}
	}
}
