/*
 * Keeps user-set data for an object, namely a description, an icon choice and whether automatic
 * garbage deletion is suppressed, serialized as a data contract and merged field by field into a
 * caller's change mask.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
	[Serializable]
	[DataContract]
	public sealed class UserInfo
	{
		[DataMember( Order = 1 )]
		public bool SuppressGarbageAutoDeletion { set; get; }

		[DataMember( Order = 2 )]
		public int IconIndex { set; get; } // 0,1,2==(device|server|service) order

		[DataMember( Order = 3 )]
		public string Description { set; get; }

		public UserInfo() {}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			// A null or empty description is shown as #unknownDevice.
			if( String.IsNullOrEmpty(this.Description) ) { sb.Append(" #unknownDevice"); }
			else { sb.Append( this.Description ); }
			sb.Append( "#Icon[" );
			sb.Append( this.IconIndex.ToString() );
			sb.Append( "]Suppress[" );
			sb.Append( this.SuppressGarbageAutoDeletion.ToString() );

			return sb.ToString();
		}

		public void Merge(UserInfo source, ref int ChangesBitMask)
		{
			// A null source throws here before any field changes.
			SuppressGarbageAutoDeletion = CMIOB_BaseOb.MergeAnyValue<bool>( SuppressGarbageAutoDeletion, source.SuppressGarbageAutoDeletion, ref ChangesBitMask );
			IconIndex = CMIOB_BaseOb.MergeAnyValue<int>( IconIndex, source.IconIndex, ref ChangesBitMask );
			Description = CMIOB_BaseOb.MergeAnyValue<string>( Description, source.Description, ref ChangesBitMask );
			// Equals is not overridden in this class, so this adds one only when source is this
			// same instance.
			if ( this.Equals(source) )
			{
				++ChangesBitMask;
			}
		}
	}
}
