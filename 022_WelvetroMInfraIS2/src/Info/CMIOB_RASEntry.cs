/*
 * Holds one RAS phonebook entry as a serializable data-contract object whose identity is its Guid
 * property, separate from the ID that InitDefaults assigns. Both constructors run InitDefaults
 * first, so each instance built in code gets a fresh ID, the RASEntry type tag, NotInit visibility
 * and a placeholder description. Merge pulls each entry setting from another instance through
 * CMIOB_BaseOb.MergeAnyValue into one running change mask, then passes that mask to the base
 * merge. DBEqual matches two instances by Guid alone.
 */
using System;
using System.Runtime.Serialization;
using Welvetro.MSystemHlp.Ras;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;



namespace Welvetro.MInfraIS2.Info
{
	[Serializable]
	[DataContract]
	public sealed class CMIOB_RASEntry : CMIOB_VisibilityBaseOb, IDBHelper< CMIOB_RASEntry >
	{
		public CMIOB_RASEntry( Guid guid )
		{
			// InitDefaults does not touch Guid, so the value assigned next is kept.
			InitDefaults();
			this.Guid = guid;
		}

		public CMIOB_RASEntry()
		{
			// Guid stays unassigned here and must be set before DBEqual can tell entries apart.
			InitDefaults();
		}


		/// <summary>
		/// The Order values fix each member's position in the serialized contract; keep existing
		/// numbers unchanged so stored or transmitted data still lines up, and give new members
		/// higher ones.
		/// </summary>
		[DataMember( Order = 1 )]
		public Guid Guid { set; get; }

		[DataMember( Order = 2 )]
		public string EntryName { set; get; }

		[DataMember( Order = 3 )]
		public bool bAllUsers { set; get; }

		[DataMember( Order = 4 )]
		public string PhonebookPath { set; get; }

		[DataMember( Order = 5 )]
		public RasEntryOptions dwfOptions {  set; get; }

		[DataMember( Order = 6 )]
		public uint dwCountryID {  set; get; }

		[DataMember( Order = 7 )]
		public uint dwCountryCode {  set; get; }

		[DataMember( Order = 8 )]
		public string szAreaCode {  set; get; }

		[DataMember( Order = 9 )]
		public string szLocalPhoneNumber {  set; get; }

		[DataMember( Order = 10 )]
		public uint dwFrameSize {  set; get; }

		[DataMember( Order = 11 )]
		public RasEntryProtocolOptions  dwfNetProtocols {  set; get; }

		[DataMember( Order = 12 )]
		public RasEntryFramingOptions  dwFramingProtocol {  set; get; }

		[DataMember( Order = 13 )]
		public string szDeviceType {  set; get; }

		[DataMember( Order = 14 )]
		public string szDeviceName {  set; get; }

		[DataMember( Order = 15 )]
		public RasEntryTypes  dwType {  set; get; }

		[DataMember( Order = 16 )]
		public uint  dwTcpWindowSize {  set; get; }

		[DataMember( Order = 17 )]
		public String  User{  set; get; }

		[DataMember( Order = 18 )]
		public RasCustomDialOptions CustomDial { set; get; }

		[DataMember( Order = 19 )]
		public RasModemType ModemType { set; get; }


		/// <summary>
		/// Runs only from the constructors; DataContractSerializer does not call constructors, so
		/// deserialized instances get their ID, type and visibility from the data instead.
		/// </summary>
		void InitDefaults()
		{
			ID = System.Guid.NewGuid();
			Typ = CMIOBObjectType.RASEntry;
			this.Description = "unsettled @constructor";
			Visibility = Visibility.NotInit;
			isSignaled = false;
		}

		public override string ToString()
		{
			// Falls back to the Guid only when EntryName is null; an empty name is still used and
			// the result starts with a space.
			if ( EntryName != null ) { return EntryName +" "+ CustomDial.ToString(); }
			else { return this.Guid.ToString() +" "+ CustomDial.ToString(); }
		}
		/// <summary>
		/// Gibt alle Daten aus bis auf die nicht allzu wichtigen RasEntry Daten und DateTime <see cref="CMIOB_Nbrif.ToExtString"/>
		/// </summary>
		/// <returns>formatted string</returns>
		public override string ToExtString()
		{
			// Leaves out phone number, device and protocol settings, showing only name, entry
			// type, modem type and custom dial options.
			return String.Format( "Entry[name:{0}; Type:{1}; Media:{2}; CustomDial:{3}]",
				EntryName,
				dwType.ToString(),
				ModemType.ToString(),
				CustomDial.ToString()
			);
		}

		#region Interface IDBHelper IMPLEMENTATION

		public bool DBEqual(CMIOB_RASEntry source)
		{
			// Equality rests on Guid alone; a null source throws at the property read.
			int result = this.Guid.CompareTo(source.Guid);
			return ( 0 == result );
		}

		/// <summary>
		/// Merge eines Holder
		/// Wird benötigt wenn von dem Gerät neue Werte ausgelesen werden.
		/// Dann müssen aber gestuft je nach Bindage erst neue Werte gesucht und von diesen weitere Daten geholt werden
		///int ChangesBitMask; wird zurückgegeben
		/// </summary>
		/// <param name="source"></param>
		public int Merge(CMIOB_RASEntry source)
		{
			int ChangesBitMask = 0;
			// Each call hands the current and incoming value to MergeAnyValue and stores its
			// result back; the mask is passed by ref so every field adds to the same running
			// value. Guid is not merged and stays the key DBEqual matches on.
			this.EntryName = CMIOB_BaseOb.MergeAnyValue<string>( this.EntryName, source.EntryName, ref ChangesBitMask );
			this.bAllUsers = CMIOB_BaseOb.MergeAnyValue<bool>( this.bAllUsers, source.bAllUsers, ref ChangesBitMask ); 
			this.PhonebookPath = CMIOB_BaseOb.MergeAnyValue<string>( this.PhonebookPath, source.PhonebookPath, ref ChangesBitMask ); 
			this.dwfOptions = CMIOB_BaseOb.MergeAnyValue<RasEntryOptions>( this.dwfOptions, source.dwfOptions, ref ChangesBitMask ); 
			this.dwCountryID = CMIOB_BaseOb.MergeAnyValue<uint>( this.dwCountryID, source.dwCountryID, ref ChangesBitMask ); 
			this.dwCountryCode = CMIOB_BaseOb.MergeAnyValue<uint>( this.dwCountryCode, source.dwCountryCode, ref ChangesBitMask ); 
			this.szAreaCode = CMIOB_BaseOb.MergeAnyValue<string>( this.szAreaCode, source.szAreaCode, ref ChangesBitMask );
			this.szLocalPhoneNumber = CMIOB_BaseOb.MergeAnyValue<string>( this.szLocalPhoneNumber, source.szLocalPhoneNumber, ref ChangesBitMask );

			this.dwFrameSize = CMIOB_BaseOb.MergeAnyValue<uint>( this.dwFrameSize, source.dwFrameSize, ref ChangesBitMask );
			this.dwfNetProtocols = CMIOB_BaseOb.MergeAnyValue<RasEntryProtocolOptions>( this.dwfNetProtocols, source.dwfNetProtocols, ref ChangesBitMask );
			this.dwFramingProtocol = CMIOB_BaseOb.MergeAnyValue<RasEntryFramingOptions>( this.dwFramingProtocol, source.dwFramingProtocol, ref ChangesBitMask );
			this.szDeviceType = CMIOB_BaseOb.MergeAnyValue<string>( this.szDeviceType, source.szDeviceType, ref ChangesBitMask ); 
			this.szDeviceName = CMIOB_BaseOb.MergeAnyValue<string>( this.szDeviceName, source.szDeviceName, ref ChangesBitMask );
			this.dwType = CMIOB_BaseOb.MergeAnyValue<RasEntryTypes>( this.dwType, source.dwType, ref ChangesBitMask ); 
			this.dwTcpWindowSize = CMIOB_BaseOb.MergeAnyValue<uint>( this.dwTcpWindowSize, source.dwTcpWindowSize, ref ChangesBitMask ); 
			this.User = CMIOB_BaseOb.MergeAnyValue<String>( this.User, source.User, ref ChangesBitMask ); 
			this.CustomDial = CMIOB_BaseOb.MergeAnyValue<RasCustomDialOptions>( this.CustomDial, source.CustomDial, ref ChangesBitMask ); 
			this.ModemType = CMIOB_BaseOb.MergeAnyValue<RasModemType>( this.ModemType, source.ModemType, ref ChangesBitMask );

			// alle Änderungen an den Daten erzeugen Änderungen an LastChange
			MergeWithoutLastModifiedTrigger( source, ref ChangesBitMask);
			// Returned after the base merge, so it also holds any changes
			// MergeWithoutLastModifiedTrigger recorded through the same ref parameter.
			return ChangesBitMask;
		}
		/// <summary>
		/// muß aufgerufen werden wenn nach einem restart die Datenbank mit dem Zustand des Systems verglichen wird
		/// </summary>
		public override void DBInit()
		{
			// Adds nothing of its own; the entry fields are left as they are and all work happens
			// in base.DBInit.
			base.DBInit();
		}
		#endregion

		/// <summary>
		/// Because of the Conditional attribute, calls to these tracing methods are kept only where
		/// SHOWMERGEREASON is defined; elsewhere they vanish.
		/// </summary>
		[Conditional("SHOWMERGEREASON")]
		void TraceMergeStart()
		{
		}
		[Conditional("SHOWMERGEREASON")]
		void TraceMergeField(int ChangeBitMask, string fieldName)
		{
		}
		[Conditional("SHOWMERGEREASON")]
		void TraceMergeEnd()
		{
		}
	}
}
