using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;


namespace Welvetro.MInfraIS2.Info
{
	/// <summary>
	/// List of key/value pairs holding networks by key; the key is the Network_Ref key and must be
	/// unique, since Merge stops at the first match and does not look for duplicates.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class Network_RefList
	{
		[DataMember( Order = 1 )]
		public List<KeyValuePair<string, Network_Ref> > networks { get; set; }// ist ein key value pair weil keine Verwendung von structs oder Tausch structure by Value rule von C#

		/// <summary>
		/// Lock object for every access to networks; it is created lazily on first use.
		/// </summary>
		private object _SyncRoot;
		public object SyncRoot
			{ get { if (_SyncRoot == null) { _SyncRoot = new object(); } return _SyncRoot; } }


		public Network_RefList()
		{
			lock( SyncRoot ) {
				this.networks = null;
			 }
		}

		public override string ToString()
		{
			lock( SyncRoot ) {
				if( networks != null )
					return "#KVListCount "+ networks.Count.ToString() + Network_RefsToStringShort( networks );
				else
					return "#KVListIS Null";
			}
		}

		/// <summary>
		/// Short per-entry dump of gateway MAC, last-seen time and the IDP/DTD flags; an empty key
		/// is written as an error marker and skipped. Returns an empty string for a null list.
		/// </summary>
		public string Network_RefsToStringShort( List<KeyValuePair<string, Network_Ref>> dict)
		{
			StringBuilder sb = new StringBuilder();
			string result = string.Empty;
			lock( SyncRoot ) {
				if( dict != null) {
					foreach( KeyValuePair<string, Network_Ref> kvp in dict) {
						if( String.IsNullOrEmpty( kvp.Key ) ) { sb.Append( "##ERROR: Key==null;" ); continue; }
						Network_Ref item = kvp.Value;
						sb.Append( "{"+ item.GatewayMac.ToString() +" " + item.LastSeenDateTime.ToString() + (item.WasInitialDetectProcessed ? "IDP" : "!IDP" ) + (item.VisibleState == Visibility.Detected ? "DTD" : "!DTD" ) +"};");
					}
					result = sb.ToString();
				}
			}
			return result;
		}

		public string Network_RefIDsToStringShort()
		{
			StringBuilder sb = new StringBuilder();
			string result = string.Empty;
			lock( SyncRoot ) {
				if( networks != null) {
					foreach( KeyValuePair<string, Network_Ref> kvp in networks) {
						if( String.IsNullOrEmpty( kvp.Key ) ) { sb.Append( "##ERROR: Key==null;" ); continue; }
						Network_Ref item = kvp.Value;
						sb.Append( item.GatewayMac.ToString() + ( item.WasInitialDetectProcessed ? ",IDP" : ",!IDP" ) );
					}
					result = sb.ToString();
				}
			}
			return result;
		}



		/// <summary>
		/// muß aufgerufen werden wenn nach einem restart die Datenbank mit dem Zustand des Systems verglichen wird
		/// </summary>
		public void DBInit()
		{
			// Clearing WasInitialDetectProcessed on every entry lets the next detect pass mark
			// which networks are still present after a restart.
			lock( SyncRoot ) {
				if( this.networks != null) {
					foreach( KeyValuePair<string, Network_Ref> kvp in this.networks) {
						kvp.Value.WasInitialDetectProcessed = false;
					}
				}
			}
		}

		// ist statisch weil wenn das eigenen refland null ist ist nicht ob destination als referenz gelten kann == also Kopie nur wenn notwendig
		public static Network_RefList MergeNetwork_RefList( Network_RefList target, Network_RefList source, ref int ChangesBitMask)
		{
			// Result is the list to keep. A null source with a non-null target returns null, and
			// every replacement or changed merge raises ChangesBitMask by one, so it counts
			// changes rather than setting bits.
			if( target != null) {
				if( source != null) {
					if( target.Merge(source) )
						ChangesBitMask++; // Objekt zeigt Unterschied zu bestehendem
				}
				else {
					target = source;
					ChangesBitMask++;
				}
			}
			else {
				if( source != null) {
					target = source;
					ChangesBitMask++; // ist Referenz == Objekt zeigt Unterschied zu bestehendem (außer das source==ok)
				}
			}
			return target;
		}
		/// <summary>
		/// schaue nach ob es solche Elemente schon im Speicher gibt aktualisiere sie
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public bool Merge(Network_RefList source)
		{
			// Returns true if anything differs. A null source or null source list clears this
			// list; a one-sided null list takes the other side by reference, not as a copy.
			bool changed = false;

			lock( SyncRoot ) {
				if( source != null) {
					if( source.networks == null && this.networks != null ) {
						this.networks = source.networks; // wir werden wohl kopiert worden sein, notwendiges weil wir gekillt worden sind,etwas sinnloser weil source wohl kopie dieser daten
						changed = true;
					}
					else {
						if( source.networks != null && this.networks == null ) {
							this.networks = source.networks; // wir werden wohl kopiert worden sein, notwendiges weil wir gekillt worden sind,etwas sinnloser weil source wohl kopie dieser daten
							changed = true;
						}
						else {
							// Both lists are non-null here, since each one-sided null case was
							// handled above.
							if( source.networks != null || this.networks != null ) {
								// The merged list is built fresh: matching entries keep this
								// side's object after merging, entries only in source are
								// appended, and entries only in this list are dropped.
								List<KeyValuePair<string, Network_Ref>> matchingList = new List<KeyValuePair<string, Network_Ref>>();
								int i = 0;
								// wir müssen source NICHT bis zum Ende durchsuchen, Voraussetzung beide müssen eindeutige Elemente enthalten, damit falls  gefunden wir eine Absolut Übereinstimmung haben
								foreach( KeyValuePair<string, Network_Ref> kvp in this.networks) {
									foreach( KeyValuePair<string, Network_Ref> kvp2 in source.networks) { // VORAUSSETZUNG : Keine doppelten Einträge
										if( kvp.Key.Equals( kvp2.Key) ) {
											i = kvp.Value.Merge(kvp2.Value);
											if( i != 0)
												changed = true;

											matchingList.Add(new KeyValuePair<string, Network_Ref>(kvp.Key , kvp.Value));
											break;
										}
									}
								}
								if( matchingList.Count != this.networks.Count )
									changed = true;
								// Source entries with no key in this list are new; their Changes
								// flags are rebuilt from whichever change timestamps are already
								// set.
								foreach( KeyValuePair<string, Network_Ref> kvp in source.networks) { // VORAUSSETZUNG : Keine doppelten Einträge
									bool alreadyProcessed = false;
									foreach( KeyValuePair<string, Network_Ref> kvp2 in this.networks) {
										if( kvp.Key.Equals( kvp2.Key) ) {
											alreadyProcessed = true;
											break;
										}
									}
									if( !alreadyProcessed ) {
										kvp.Value.Changes = IPMacChangeFlags.none;
										if( System.DateTime.MinValue != kvp.Value.LastChangeToDetected )
											kvp.Value.Changes |= IPMacChangeFlags.LastChangeToDetected;
										if( System.DateTime.MinValue != kvp.Value.LastActiveChangeToNotDetected )
											kvp.Value.Changes |= IPMacChangeFlags.LastActiveChangeToNotDetected;
										matchingList.Add(new KeyValuePair<string, Network_Ref>(kvp.Key, kvp.Value));
										changed = true;
									}
								}
								// Replaces the old list, so entries missing from source are gone
								// after a merge.
								this.networks = matchingList; // und ist somit alte Liste ersetzt
							}
						}
					}
				}
				else {
					if( this.networks != null ) {
						this.networks = null;
						changed = true;
					}
				}
			}
			return changed;
		}

		/// <summary>
		/// Callers must hold SyncRoot and check networks for null first; Exists throws on a null
		/// list.
		/// </summary>
		bool ContainsKey( string key )
		{
			return networks.Exists(delegate(KeyValuePair<string, Network_Ref> obj) { return ( obj.Key == key ); } );
		}
		bool TryGetValue( string key, out Network_Ref value )
		{
			KeyValuePair<string, Network_Ref> kvp;

			Predicate<KeyValuePair<string, Network_Ref> > predic = delegate(KeyValuePair<string, Network_Ref> obj) { return ( obj.Key == key ); };
			try {
				// Find returns a default pair with a null key when nothing matches, so a null key
				// means not found.
				kvp = networks.Find( predic );
				if( kvp.Key != null) {
					value = kvp.Value;
					return true;
				}
			}
			catch( ArgumentNullException ) {}
			value = null;
			return false;
		}

		/// <summary>
		/// Ignores empty keys. A switch to Detected stamps LastChangeToDetected, and a switch away
		/// from Detected stamps LastActiveChangeToNotDetected; any non-Detected state is stored as
		/// NotDetected.
		/// </summary>
		internal void AddOrUpdate( string key, Visibility visibleState, DateTime dateTime, bool inInit )
		{
			if( String.IsNullOrEmpty( key ) ) { return; }

			Network_Ref item;
			Visibility rivs;

			lock( SyncRoot ) {
				if( networks == null)
					networks = new List<KeyValuePair<string, Network_Ref>>();

				if( networks != null) {
					if( TryGetValue( key, out item ) ){
						rivs = item.VisibleState;
						if( visibleState == Visibility.Detected ) {
							if( rivs != Visibility.Detected ) {
								item.VisibleState = Visibility.Detected;
								item.LastChangeToDetected = dateTime;
							}
						}
						else {
							if( rivs == Visibility.Detected ) {
								item.VisibleState = Visibility.NotDetected; 
								item.LastActiveChangeToNotDetected = dateTime;
							}
						}
						item.WasInitialDetectProcessed = inInit;
						item.LastSeenDateTime = dateTime;
					}
					else { // der eintrag noch nicht bekannt
						Network_Ref wRef = new Network_Ref( key, visibleState, dateTime, inInit );
						networks.Add(new KeyValuePair<string, Network_Ref>(key, wRef));
					}
				}
			}
		}

		internal Network_Ref GetNetwork( string key )
		{
			if( String.IsNullOrEmpty( key ) ) { return null; }
			Network_Ref item = null;
			lock( SyncRoot ) {
				if( networks != null) {
					if( !String.IsNullOrEmpty( key ) ) {
						if( !TryGetValue( key, out item) ){
							item = null;
						}
					}
				}
			}
			return item;
		}

		/// <summary>
		/// Like GetNetworkEnumerator, but a null list stays null, so reading does not turn into a
		/// change for the next Merge.
		/// </summary>
		internal List<KeyValuePair<string, Network_Ref>>.Enumerator GetRunTimeDictionaryEnumarator()
		{
			lock( SyncRoot ) {
				return ( networks ?? new List<KeyValuePair<string, Network_Ref>>() ).GetEnumerator();
			}
		}

		/// <summary>
		/// The enumerator is returned after the lock is released, so the list must not change while
		/// it is in use; a null list is replaced by an empty one first.
		/// </summary>
		internal List<KeyValuePair<string, Network_Ref>>.Enumerator GetNetworkEnumerator()
		{
			List<KeyValuePair<string, Network_Ref>>.Enumerator result;

			lock( SyncRoot ) {
				if( networks == null)
					networks = new List<KeyValuePair<string, Network_Ref>>();

				result = networks.GetEnumerator();
			}
			return result;
		}
	}
}
