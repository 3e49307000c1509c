using System;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Hardware address compared without regard to case or separator, so "aa-bb" equals "AA:BB"
    /// (discovery and the program's MACAddress write them differently). Null and empty
    /// strings count as the same address.
    /// </summary>
    public sealed class MacAddress: IEquatable<MacAddress>
    {
		private string m_macstring;
		//Konstructor
        public MacAddress(string mac)
        {
			this.m_macstring = mac;
        }

		public override string ToString()
		{
			string mac=m_macstring;
			return mac;
		}

		/// <summary>
		/// An object of any other type throws InvalidCastException here instead of returning false.
		/// This also happens inside collections that call Equals(object).
		/// </summary>
		public override bool Equals(Object obj)
		{
			bool ret;
			if( null == obj )
			{
				ret = false;
			} 
			else if(obj.GetType() != GetType()) 
			{
				throw new InvalidCastException("Incompatible type for equality test.");
			} 
			else
			{
				ret = Equals((MacAddress)obj);
			}
			return ret;
		}

		public Boolean Equals(MacAddress other)
		{
			bool ret;
			if( null == (object)other ) 
			{
				ret = false;
			} 
			else if (string.IsNullOrEmpty(this.m_macstring) && string.IsNullOrEmpty(other.m_macstring))
			{
				ret = true;
			}
			else if (string.IsNullOrEmpty(this.m_macstring) || string.IsNullOrEmpty(other.m_macstring)) 
			{
				ret = false;
			} 
			else if (Normalized(this.m_macstring) == Normalized(other.m_macstring)) 
			{
				ret = true;
			}
			else 
			{
				ret = false;
			}
			return ret;
		}

		private static string Normalized(string mac)
		{
			return mac.ToUpperInvariant().Replace(':', '-');
		}

		public override int GetHashCode()
		{
			// The hash uses the same upper-case form as Equals, so equal addresses always give the
			// same hash. Unset addresses hash to 0.
			int ret = string.IsNullOrEmpty(m_macstring) ? 0 : Normalized(m_macstring).GetHashCode();
			return ret;
		}

		public static Boolean operator ==(MacAddress mac1, MacAddress mac2)
		{
			// Two null references are equal. A null reference never equals an instance, even one
			// whose string is empty.
			bool ret = ReferenceEquals(mac1, null) ? ReferenceEquals(mac2, null) : mac1.Equals(mac2);
			return ret;
		}

		public static Boolean operator !=(MacAddress mac1, MacAddress mac2)
		{			
			bool ret;
			if (!(mac1 == mac2)) 
			{
				ret = true;
			} 
			else 
			{
				ret = false;
			}
			return ret;
		}
    }
}
