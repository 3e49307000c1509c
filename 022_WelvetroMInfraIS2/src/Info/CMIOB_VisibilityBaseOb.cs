/*
 * Keeps a Visibility state for info objects together with twelve timestamps, one for each change
 * between two distinct states among NotInit, Error, Detected and NotDetected. Assigning the
 * Visibility property saves the old state in _LastVisibility and stamps the matching transition
 * with DateTime.Now, and GetLastChangeDateTime picks the newest of the three stamps recorded for
 * changes into a given state. The protected Merge and MergeWithoutLastModifiedTrigger both run
 * VisibilityMerge, which folds another instance's visibility and timestamps in through
 * CMIOB_BaseOb.Merge while accumulating the change bitmask, then hand over to the base class
 * method of the same name. DBInit resets everything to NotInit and DateTime.MinValue.
 */
#region Using Directives

using System;
using System.Diagnostics;

using System.Runtime.Serialization;

#endregion

namespace Welvetro.MInfraIS2.Info
{
	/// <summary>
	/// The DataMember Order values 1 to 14 fix the sequence in which the visibility field, the
	/// twelve timestamps and the previous visibility appear in the serialized data.
	/// </summary>
	[Serializable()]
	[DataContract()]
	public class CMIOB_VisibilityBaseOb : CMIOB_BaseOb
	{
		#region Construcion/Destruction

		// ********************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		public CMIOB_VisibilityBaseOb()
		{
		}

		#endregion

		#region Public Properties

		// --------------------------------------------------------------------
		[DataMemberAttribute(Order=1)]
		public Visibility _Visibility;

		/// <summary>
		/// Each of these twelve timestamps, named LastVisibility&lt;From&gt;2&lt;To&gt;DateTime,
		/// holds the local time at which the Visibility setter last saw a change from state From to
		/// state To, and stays DateTime.MinValue after DBInit until that change happens.
		/// </summary>
		[DataMemberAttribute(Order=2)]
		public System.DateTime LastVisibilityNotInit2ErrorDateTime
		{ get; set; }

		[DataMemberAttribute(Order=3)]
		public System.DateTime LastVisibilityNotInit2DetectedDateTime
		{ get; set; }

		[DataMemberAttribute(Order=4)]
		public System.DateTime LastVisibilityNotInit2NotDetectedDateTime
		{ get; set; }

		[DataMemberAttribute(Order=5)]
		public System.DateTime LastVisibilityError2NotInitDateTime
		{ get; set; }

		[DataMemberAttribute(Order=6)]
		public System.DateTime LastVisibilityError2DetectedDateTime
		{ get; set; }

		[DataMemberAttribute(Order=7)]
		public System.DateTime LastVisibilityError2NotDetectedDateTime
		{ get; set; }

		[DataMemberAttribute(Order=8)]
		public System.DateTime LastVisibilityDetected2NotInitDateTime
		{ get; set; }

		[DataMemberAttribute(Order=9)]
		public System.DateTime LastVisibilityDetected2ErrorDateTime
		{ get; set; }

		[DataMemberAttribute(Order=10)]
		public System.DateTime LastVisibilityDetected2NotDetectedDateTime
		{ get; set; }

		[DataMemberAttribute(Order=11)]
		public System.DateTime LastVisibilityNotDetected2NotInitDateTime
		{ get; set; }

		[DataMemberAttribute(Order=12)]
		public System.DateTime LastVisibilityNotDetected2ErrorDateTime
		{ get; set; }

		[DataMemberAttribute(Order=13)]
		public System.DateTime LastVisibilityNotDetected2DetectedDateTime
		{ get; set; }

		/// <summary>
		/// State held before the latest change; only the Visibility setter and DBInit assign it
		/// here, and VisibilityMerge does not copy it from the source.
		/// </summary>
		[DataMemberAttribute(Order=14)]
		public Visibility _LastVisibility;

		// --------------------------------------------------------------------
		public virtual Visibility Visibility
		{
			get { return(_Visibility); }
			set
			{
				// Setting the current value again returns at once, so neither _LastVisibility nor
				// any timestamp is touched.
				if (_Visibility.Equals(value) == false)
				{
					// The old value is saved first, and the switch below still reads _Visibility
					// as the old state to choose which timestamp to stamp.
					_LastVisibility = _Visibility;

					// What is the difference to the last visibility ?
					switch (_Visibility)
					{
						// --------------------------------------------------
						case Welvetro.MInfraIS2.Info.Visibility.NotInit:
							// Example: going from NotInit to Detected stamps only
							// LastVisibilityNotInit2DetectedDateTime with DateTime.Now; a current
							// state outside these four cases stamps nothing, but the value still
							// changes below.
							switch (value)
							{
								case Welvetro.MInfraIS2.Info.Visibility.NotInit:
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Error:
									LastVisibilityNotInit2ErrorDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Detected:
									LastVisibilityNotInit2DetectedDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.NotDetected:
									LastVisibilityNotInit2NotDetectedDateTime = System.DateTime.Now;
									break;
							}
							break;

						// --------------------------------------------------
						case Welvetro.MInfraIS2.Info.Visibility.Error:
							// Leaving Error there is no case for value Error, because equal values
							// never reach this switch.
							switch (value)
							{
								case Welvetro.MInfraIS2.Info.Visibility.NotInit:
									LastVisibilityError2NotInitDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Detected:
									LastVisibilityError2DetectedDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.NotDetected:
									LastVisibilityError2NotDetectedDateTime = System.DateTime.Now;
									break;
							}
							break;

						// --------------------------------------------------
						case Welvetro.MInfraIS2.Info.Visibility.Detected:
							switch (value)
							{
								case Welvetro.MInfraIS2.Info.Visibility.NotInit:
									LastVisibilityDetected2NotInitDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Error:
									LastVisibilityDetected2ErrorDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.NotDetected:
									LastVisibilityDetected2NotDetectedDateTime = System.DateTime.Now;
									break;
							}
							break;

						// --------------------------------------------------
						case Welvetro.MInfraIS2.Info.Visibility.NotDetected:
							switch (value)
							{
								case Welvetro.MInfraIS2.Info.Visibility.NotInit:
									LastVisibilityNotDetected2NotInitDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Error:
									LastVisibilityNotDetected2ErrorDateTime = System.DateTime.Now;
									break;
								case Welvetro.MInfraIS2.Info.Visibility.Detected:
									LastVisibilityNotDetected2DetectedDateTime = System.DateTime.Now;
									break;
							}
							break;
					} // switch (_Visibility)

					// Now we are able to set the new visibility
					_Visibility = value;
				}
			}
		}

		#endregion

		#region Public Methods

		// ********************************************************************
		public System.DateTime GetLastChangeDateTime(Visibility lastVis)
		{
			System.DateTime result = DateTime.MinValue;

			switch (lastVis)
			{
				// --------------------------------------------------
				case Welvetro.MInfraIS2.Info.Visibility.NotInit:
					// Newest of the three transitions into NotInit: take the later of the first
					// two stamps, then replace it if the third is later still.
					if (LastVisibilityError2NotInitDateTime.CompareTo(LastVisibilityDetected2NotInitDateTime) > 0)
						result = LastVisibilityError2NotInitDateTime;
					else 
						result = LastVisibilityDetected2NotInitDateTime;
					if (LastVisibilityNotDetected2NotInitDateTime.CompareTo(result) > 0)
						result = LastVisibilityNotDetected2NotInitDateTime;
					break;

				// --------------------------------------------------
				case Welvetro.MInfraIS2.Info.Visibility.Error:
					if (LastVisibilityNotInit2ErrorDateTime.CompareTo(LastVisibilityDetected2ErrorDateTime) > 0)
						result = LastVisibilityNotInit2ErrorDateTime;
					else 
						result = LastVisibilityDetected2ErrorDateTime;
					if (LastVisibilityNotDetected2ErrorDateTime.CompareTo(result) > 0)
						result = LastVisibilityNotDetected2ErrorDateTime;
					break;

				// --------------------------------------------------
                case Welvetro.MInfraIS2.Info.Visibility.Detected:
					// Transitions into Detected use the same two-step maximum; for example
					// NotInit2Detected at 09:00 and Error2Detected at 09:30 give 09:30, which is
					// kept unless NotDetected2Detected is later.
					if (LastVisibilityNotInit2DetectedDateTime.CompareTo(LastVisibilityError2DetectedDateTime) > 0)
						result = LastVisibilityNotInit2DetectedDateTime;
					else 
						result = LastVisibilityError2DetectedDateTime;
					if (LastVisibilityNotDetected2DetectedDateTime.CompareTo(result) > 0)
						result = LastVisibilityNotDetected2DetectedDateTime;
					break;

				// --------------------------------------------------
                case Welvetro.MInfraIS2.Info.Visibility.NotDetected:
					if (LastVisibilityNotInit2NotDetectedDateTime.CompareTo(LastVisibilityError2NotDetectedDateTime) > 0)
						result = LastVisibilityNotInit2NotDetectedDateTime;
					else 
						result = LastVisibilityError2NotDetectedDateTime;
					if (LastVisibilityDetected2NotDetectedDateTime.CompareTo(result) > 0)
						result = LastVisibilityDetected2NotDetectedDateTime;
					break;
			}

			// The result is DateTime.MinValue when no transition into lastVis has been stamped or
			// lastVis is none of the four handled states. Example: Error2NotInit at 10:00,
			// Detected2NotInit never set and NotDetected2NotInit at 11:00 give 10:00 after the
			// first comparison and 11:00 after the second.
			return (result);
		}

		// ********************************************************************
		private void VisibilityMerge(CMIOB_VisibilityBaseOb source, ref int ChangesBitMask)
		{
			// modify own content by incoming data
			this.Visibility = CMIOB_BaseOb.Merge(this.Visibility, source.Visibility, ref ChangesBitMask);
			
			// The visibility above is merged through the property, so a change fires the setter
			// first and stamps a local transition with DateTime.Now. That stamp is then the
			// current value handed, together with the source's value, to the matching timestamp
			// merge in this list.
			LastVisibilityNotInit2ErrorDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotInit2ErrorDateTime, source.LastVisibilityNotInit2ErrorDateTime, ref ChangesBitMask);
			LastVisibilityNotInit2DetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotInit2DetectedDateTime, source.LastVisibilityNotInit2DetectedDateTime, ref ChangesBitMask);
			LastVisibilityNotInit2NotDetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotInit2NotDetectedDateTime, source.LastVisibilityNotInit2NotDetectedDateTime, ref ChangesBitMask);

			LastVisibilityError2NotInitDateTime = CMIOB_BaseOb.Merge(LastVisibilityError2NotInitDateTime, source.LastVisibilityError2NotInitDateTime, ref ChangesBitMask);
			LastVisibilityError2DetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityError2DetectedDateTime, source.LastVisibilityError2DetectedDateTime, ref ChangesBitMask);
			LastVisibilityError2NotDetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityError2NotDetectedDateTime, source.LastVisibilityError2NotDetectedDateTime, ref ChangesBitMask);

			LastVisibilityDetected2NotInitDateTime = CMIOB_BaseOb.Merge(LastVisibilityDetected2NotInitDateTime, source.LastVisibilityDetected2NotInitDateTime, ref ChangesBitMask);
			LastVisibilityDetected2ErrorDateTime = CMIOB_BaseOb.Merge(LastVisibilityDetected2ErrorDateTime, source.LastVisibilityDetected2ErrorDateTime, ref ChangesBitMask);
			LastVisibilityDetected2NotDetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityDetected2NotDetectedDateTime, source.LastVisibilityDetected2NotDetectedDateTime, ref ChangesBitMask);

			LastVisibilityNotDetected2NotInitDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotDetected2NotInitDateTime, source.LastVisibilityNotDetected2NotInitDateTime, ref ChangesBitMask);
			LastVisibilityNotDetected2ErrorDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotDetected2ErrorDateTime, source.LastVisibilityNotDetected2ErrorDateTime, ref ChangesBitMask);
			LastVisibilityNotDetected2DetectedDateTime = CMIOB_BaseOb.Merge(LastVisibilityNotDetected2DetectedDateTime, source.LastVisibilityNotDetected2DetectedDateTime, ref ChangesBitMask);
		}
		
	    // ********************************************************************
		protected void Merge(CMIOB_VisibilityBaseOb source, ref int ChangesBitMask)
		{
			// Merge our special stuff from CMIOB_VisibilityBaseOb
			VisibilityMerge(source, ref ChangesBitMask);
			
			// Merge all other stuff from the base object (CMIOB_BaseOb)
			base.Merge(source, ref ChangesBitMask);
		}

	    // ********************************************************************
		protected void MergeWithoutLastModifiedTrigger(CMIOB_VisibilityBaseOb source, ref int ChangesBitMask)
		{
			// Merge our special stuff from CMIOB_VisibilityBaseOb
			VisibilityMerge(source, ref ChangesBitMask);
			
			// Merge all other stuff from the base object (CMIOB_BaseOb)
			base.MergeWithoutLastModifiedTrigger(source, ref ChangesBitMask);
		}
		
	    // ********************************************************************
		public override void DBInit()
		{
			// First call the base class
			base.DBInit();
			
			// set own standard values
			_Visibility = Welvetro.MInfraIS2.Info.Visibility.NotInit;

			// DBInit assigns the _Visibility field directly instead of the property, so no
			// transition gets stamped and every timestamp is reset explicitly here.
			LastVisibilityNotInit2ErrorDateTime = DateTime.MinValue;
			LastVisibilityNotInit2DetectedDateTime = DateTime.MinValue;
			LastVisibilityNotInit2NotDetectedDateTime = DateTime.MinValue;

			LastVisibilityError2NotInitDateTime = DateTime.MinValue;
			LastVisibilityError2DetectedDateTime = DateTime.MinValue;
			LastVisibilityError2NotDetectedDateTime = DateTime.MinValue;

			LastVisibilityDetected2NotInitDateTime = DateTime.MinValue;
			LastVisibilityDetected2ErrorDateTime = DateTime.MinValue;
			LastVisibilityDetected2NotDetectedDateTime = DateTime.MinValue;

			LastVisibilityNotDetected2NotInitDateTime = DateTime.MinValue;
			LastVisibilityNotDetected2ErrorDateTime = DateTime.MinValue;
			LastVisibilityNotDetected2DetectedDateTime = DateTime.MinValue;

			// The previous state is reset to NotInit as well, since the direct field write above
			// does not touch it.
			_LastVisibility = Welvetro.MInfraIS2.Info.Visibility.NotInit;
		}
		
		#endregion
		
		#region Private Methods
		
		// ********************************************************************
		[Conditional("ADMIN_DATES")]
		private void AdminTrace(string msgToAdd)
		{
			// Calls to AdminTrace are dropped, arguments included, unless ADMIN_DATES is defined
			// for the calling build; the line written is the type, the ID and the message joined
			// by " - ".
			Welvetro.MSystemHlp.OutputHelper.WriteLine(Typ.ToString()+" - "+ID+" - "+msgToAdd);
		}

		#endregion
	}
}
