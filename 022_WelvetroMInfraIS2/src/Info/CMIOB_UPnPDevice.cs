using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2.Info
{
	[Serializable]
	[DataContract]
	public sealed class CMIOB_UPnPDevice : CMIOB_VisibilityBaseOb, IDBHelper< CMIOB_UPnPDevice >
	{
		public CMIOB_UPnPDevice( string udn )
		{
			// EmbeddedDevices is set before InitDefaults, so a constructed device never has a null
			// list; a deserialised one can still have null.
			EmbeddedDevices = new UPnPEmbeddedDeviceList();
			InitDefaults();
			this.UDN = udn;
		}

		public CMIOB_UPnPDevice()
		{
			EmbeddedDevices = new UPnPEmbeddedDeviceList();
			InitDefaults();
		}

		[DataMember( Order = 1 )]
		public string UDN { get; set; }

		[DataMember( Order = 2 )]
		public string IPAddress { get; set; }

		[DataMember( Order = 3 )]
		public string DocumentURL { get; set; }

		[DataMember( Order = 4 )]
		public UPnPEmbeddedDeviceList EmbeddedDevices { set; get; }


		void InitDefaults()
		{
			ID = System.Guid.NewGuid();
			Typ = CMIOBObjectType.UPnPDevice;
			this.Description = "unsettled @constructor";
			Visibility = Visibility.NotInit;
			isSignaled = false;
		}
		public override string ToString()
		{
			return this.UDN;
		}
		/// <summary>
		/// Gibt UDN, IPAddress und DocumentURL aus
		/// </summary>
		/// <returns>formatted string</returns>
		public override string ToExtString()
		{
			return String.Format("UDN:{0}; IPAddress:{1}; DocumentURL:{2}", UDN, IPAddress, DocumentURL);
		}
		#region Interface IDBHelper IMPLEMENTATION

		public bool DBEqual(CMIOB_UPnPDevice source)
		{
			// UDN is the identity; a null UDN on this side throws here.
			int result = this.UDN.CompareTo(source.UDN);
			return ( 0 == result );
		}

		/// <summary>
		/// Merge eines Holder
		/// Wird benötigt wenn von dem Gerät neue Werte ausgelesen werden.
		/// Dann müssen aber gestuft je nach Bindage erst neue Werte gesucht und von diesen weitere Daten geholt werden
		///int ChangesBitMask; wird zurückgegeben
		/// </summary>
		/// <param name="source"></param>
		public int Merge(CMIOB_UPnPDevice source)
		{
			int ChangesBitMask = 0;
			IPAddress = CMIOB_BaseOb.MergeAnyValue<string>( IPAddress, source.IPAddress, ref ChangesBitMask );
			DocumentURL = CMIOB_BaseOb.MergeAnyValue<string>( DocumentURL, source.DocumentURL, ref ChangesBitMask );
			EmbeddedDevices = MergeEmbeddedDevices( EmbeddedDevices, source.EmbeddedDevices, ref ChangesBitMask );

			// alle Änderungen an den Daten erzeugen Änderungen an LastChange
			MergeWithoutLastModifiedTrigger( source, ref ChangesBitMask);
			return ChangesBitMask;
		}

		UPnPEmbeddedDeviceList MergeEmbeddedDevices( UPnPEmbeddedDeviceList target, UPnPEmbeddedDeviceList source, ref int ChangesBitMask )
		{
			// A non-null target merges in place even when source is null, leaving the result to
			// the list's own Merge; a null target takes source by reference.
			if( target != null) {
				if( target.Merge(source) )
					++ChangesBitMask; // Objekt zeigt Unterschied zu bestehendem
			}
			else {
				if( source != null) {
					target = source;
					++ChangesBitMask; // ist Referenz == Objekt zeigt Unterschied zu bestehendem (außer das source==ok)
				}
			}
			return target;
		}

		/// <summary>
		/// muß aufgerufen werden wenn nach einem restart die Datenbank mit dem Zustand des Systems verglichen wird
		/// </summary>
		public override void DBInit()
		{
			base.DBInit();
		}
		#endregion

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
