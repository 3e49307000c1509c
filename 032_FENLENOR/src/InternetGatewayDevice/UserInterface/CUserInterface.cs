/*
 * Holds reply data in plain property bags. UserInterfaceGetInfoResponse mirrors the four values of
 * the UserInterface GetInfo reply shown in the block comment, and CInfo holds length limits and
 * allowed-character strings for the X_VoIP email, VoIP number and email password fields. Neither
 * class parses or validates anything: callers fill and read the properties, and Dispose has
 * nothing to release.
 */
using System;


/*
<p:GetInfoResponse xmlns:p="urn:dslforum-org:service:UserInterface:1">
   <NewPasswordRequired>
      boolean
   </NewPasswordRequired>
   <NewPasswordUserSelectable>
      boolean
   </NewPasswordUserSelectable>
   <NewUpgradeAvailable>
      boolean
   </NewUpgradeAvailable>
   <NewWarrantyDate>
      dateTime
   </NewWarrantyDate>
</p:GetInfoResponse>
*/


namespace FENLENOR.InternetGatewayDevice.UserInterface
{
	public sealed class UserInterfaceGetInfoResponse: IDisposable
	{
		private bool m_bNewPasswordRequired;

		private bool m_bNewPasswordUserSelectable;

		private bool m_bNewUpgradeAvailable;

		/// <summary>
		/// Kept as the reply's dateTime text with no conversion to DateTime; it is null until set.
		/// </summary>
		private string m_strNewWarrantyDate;

		public UserInterfaceGetInfoResponse()
		{
		}// ctor

		private void  Cleanup()
		{
		}

		/// <summary>
		/// Category and DefaultValue are read only by designers such as a PropertyGrid and do not
		/// change what the getter returns; an unset bool reads false.
		/// </summary>
		[System.ComponentModel.Category( @"NewLocalTimeZone" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public bool NewPasswordRequired {
			[return: System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.U1)]
			get { 
				bool result = this.m_bNewPasswordRequired;
				return result; }
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set { this.m_bNewPasswordRequired = value; } 
		}

		[System.ComponentModel.Category( @"NewLocalTimeZone" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public bool NewPasswordUserSelectable {
			[return: System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.U1)]
			get { 
				bool result = this.m_bNewPasswordUserSelectable;
				return result; }
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set { this.m_bNewPasswordUserSelectable = value; } 
		}

		[System.ComponentModel.Category( @"NewLocalTimeZone" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public bool NewUpgradeAvailable {
			[return: System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.U1)]
			get { 
				bool result = this.m_bNewUpgradeAvailable;
				return result; }
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set { this.m_bNewUpgradeAvailable = value; } 
		}

		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"NewLocalTimeZone" ) ]
		public string NewWarrantyDate {
			get { 
				string result = this.m_strNewWarrantyDate;
				return result; }
			set { this.m_strNewWarrantyDate = value; } 
		}

		/// <summary>
		/// Dispose(true) only calls the empty Cleanup, so the values stay readable after disposal.
		/// </summary>
		protected void  Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				Cleanup();
		}


		
		public void Dispose() 
		{
			Dispose( true);
			System.GC.SuppressFinalize( this);
		}



	}// endclass

}// endnamespace


namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
	public sealed class CInfo: IDisposable
	{
		/// <summary>
		/// Minimum and maximum limits are stored independently; no ordering between them is
		/// enforced here, and as uint they cannot hold negative values.
		/// </summary>
		private uint m_uiNewEmailMinChars;

		private uint m_uiNewEmailMaxChars;

		/// <summary>
		/// Allowed-character strings are stored exactly as given and are null until assigned.
		/// </summary>
		private string m_strNewEmailAllowedChars;

		private uint m_uiNewVoIPNumberMinChars;

		private uint m_uiNewVoIPNumberMaxChars;

		private string m_strNewVoIPNumberAllowedChars;

		private uint m_uiNewEmailPasswordMinChars;

		private uint m_uiNewEmailPasswordMaxChars;

		private string m_strNewEmailPasswordAllowedChars;

		public CInfo()
		{
		}// ctor

		/// <summary>
		/// Reads 0 until a value is assigned.
		/// </summary>
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public uint NewEmailMinChars {
			get { uint result = this.m_uiNewEmailMinChars;
				return result; }
			set { this.m_uiNewEmailMinChars = value; } 
		}

		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public uint NewEmailMaxChars {
			get { uint result = this.m_uiNewEmailMaxChars;
				return result; }
			set { this.m_uiNewEmailMaxChars = value; } 
		}

		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public string NewEmailAllowedChars {
			get { string result = this.m_strNewEmailAllowedChars;
				return result; }
			set { this.m_strNewEmailAllowedChars = value; } 
		}

		[System.ComponentModel.Category( @"X_VoIP" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public uint NewVoIPNumberMinChars {
			get { uint result = this.m_uiNewVoIPNumberMinChars;
				return result; }
			set { this.m_uiNewVoIPNumberMinChars = value; } 
		}

		[System.ComponentModel.Category( @"X_VoIP" ) ]
		[System.ComponentModel.DefaultValue( @"" ) ]
		public uint NewVoIPNumberMaxChars {
			get { uint result = this.m_uiNewVoIPNumberMaxChars;
				return result; }
			set { this.m_uiNewVoIPNumberMaxChars = value; } 
		}


		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public string NewVoIPNumberAllowedChars {
			get { string result = this.m_strNewVoIPNumberAllowedChars;
				return result; }
			set { this.m_strNewVoIPNumberAllowedChars = value; } 
		}

		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public uint NewEmailPasswordMinChars {
			get { uint result = this.m_uiNewEmailPasswordMinChars;
				return result; }
			set { this.m_uiNewEmailPasswordMinChars = value; } 
		}

		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public uint NewEmailPasswordMaxChars {
			get { uint result = this.m_uiNewEmailPasswordMaxChars;
				return result; }
			set { this.m_uiNewEmailPasswordMaxChars = value; } 
		}


		[System.ComponentModel.DefaultValue( @"" ) ]
		[System.ComponentModel.Category( @"X_VoIP" ) ]
		public string NewEmailPasswordAllowedChars {
			get { string result = this.m_strNewEmailPasswordAllowedChars;
				return result; }
			set { this.m_strNewEmailPasswordAllowedChars = value; } 
		}

		private void  Cleanup()
		{
		}

		/// <summary>
		/// Dispose(true) runs the empty Cleanup, so disposal leaves all nine values in place.
		/// </summary>
		protected void  Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				Cleanup();
		}


		
		/// <summary>
		/// Repeated calls are harmless because Cleanup holds no state to release.
		/// </summary>
		public void Dispose() 
		{
			Dispose( true);
			System.GC.SuppressFinalize( this);
		}


	}// endclass

}// endnamespace
