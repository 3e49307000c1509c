#region Using Directives

using System;
using System.Diagnostics;

using System.Runtime.Serialization;

#endregion

namespace Welvetro.MInfraIS2.Info
{
	[Serializable()]
	[DataContract()]
	public sealed class CMIOB_MedienCenter : CMIOB_BaseOb, IDBHelper<CMIOB_MedienCenter>
    {
		#region Construcion/Destruction

		// ********************************************************************
		/// <summary>
		/// Constructor oif a new MedienCenter
		/// </summary>
		public CMIOB_MedienCenter(string username)
		{
			common_init();

			// not valid
			isValid = false;
			
			// init to defaults
			userName = username;
		}

		// ********************************************************************
		/// <summary>
		/// Constructor. 
		/// </summary>
		public CMIOB_MedienCenter()
		{
			common_init();

			// not valid
			isValid = false;
		}

		// ********************************************************************
		/// <summary>
		/// Constructor, which copies the given Rhs inside.
		/// </summary>
		public CMIOB_MedienCenter(CMIOB_MedienCenter rhs)
		{
			// common_init gives the copy a fresh ID, so it is a separate object and not an
			// identity clone of rhs. rhs must not be null.
			common_init();
			
			// Copy given data into this instance
			userName			= rhs.userName;
			quotaAvailable		= rhs.quotaAvailable;
			quotaUsed	        = rhs.quotaUsed;
			displayName			= rhs.displayName;
			isValid				= rhs.isValid;
		}

		// ********************************************************************
		/// <summary>
		/// Do all the common stuff (set ID, ...)
		/// </summary>
		private void common_init()
		{
			// Every construction path gets a new ID. If an object needs a particular ID, it has to
			// be set after construction.
			ID = Guid.NewGuid();
			Typ = CMIOBObjectType.MedienCenter;
			Description = "...";

			isSignaled = false;
		}

		#endregion
		
		#region Public Properties

		[DataMemberAttribute(Order=1)]
		public string userName { get; set; }

		[DataMemberAttribute(Order=2)]
		public ulong quotaAvailable { get; set; }

		[DataMemberAttribute(Order=3)]
		public ulong quotaUsed { get; set; }

		[DataMemberAttribute(Order=4)]
		public string displayName { get; set; }

		[DataMemberAttribute(Order=5)]
		public bool isValid { get; set; }

		#endregion
		
		#region Overridden Methods

		// ********************************************************************
		public override string ToString()
		{
			// A null userName is shown as an empty string and never as null.
			return ((userName != null) ? userName : "");
		}

		// ********************************************************************
		public override string ToExtString()
		{
            return String.Format("Username={0}, DisplayName={1}", userName, displayName);
		}


		#endregion
		
		#region Public Methods

	    // ********************************************************************
	    /// <summary>
	    /// Returns TRUE, if the source object is equal with the target this object.
		/// Compared items are all database table fiels.
	    /// </summary>
		/// <param name="source">The object you want to compare with</param>
	    /// <returns>TRUE if they are equal, otherwise FALSE.</returns>
		public Boolean DBEqual(CMIOB_MedienCenter source)
		{
			return(String.Equals(userName, source.userName)		);
		}
		
	    // ********************************************************************
		/// <summary>
		/// Will merge new data into this instance and retun the diff/merge result as bitmask.
		/// </summary>
		/// <param name="source">The object to merge into this one.</param>
		/// <returns>Return the diff/merge result as bitmask.</returns>
		public int Merge(CMIOB_MedienCenter source)
		{
			int ChangesBitMask = 0;

			displayName = Merge(displayName, source.displayName, ref ChangesBitMask);
			quotaAvailable	= Merge(quotaAvailable, source.quotaAvailable, ref ChangesBitMask);
			quotaUsed = Merge(quotaUsed, source.quotaUsed, ref ChangesBitMask);
			isValid = Merge(isValid, source.isValid, ref ChangesBitMask);

			// Merge all other stuff from the base object (CMIOB_BaseOb)
			base.Merge(source, ref ChangesBitMask);

			return(ChangesBitMask);
		}

	    // ********************************************************************
		public override void DBInit()
		{
			// First call the base class
			base.DBInit();
		}

		#endregion

		#region Private Methods
		
	    // ********************************************************************
		[Conditional("SHOWMERGEREASON")]
		private void MergeShow()
		{
		}

	    // ********************************************************************
		[Conditional("SHOWMERGEREASON")]
		private void MergeShow(int ChangesBitMask, string text)
		{
		}

	    // ********************************************************************
		[Conditional("SHOWMERGEREASON")]
		private void MergeMsg()
		{
		}
		#endregion
	}


}
