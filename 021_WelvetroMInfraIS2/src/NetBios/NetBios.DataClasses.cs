using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Text;

namespace Welvetro.MInfraIS2.NetBios
{
    /// <summary>
    /// DataMember Order fixes the wire order of the four members, so renumbering changes the
    /// serialized layout seen by peers.
    /// </summary>
    [DataContract]
    public sealed class NameRequestResult
    {
        /// <summary>
        /// Create a new instance with the given parameters.
        /// </summary>
        /// <param name="name">Identified Name.</param>
        /// <param name="domainName">Identified Domain/Workgroup Name.</param>
        /// <param name="compType">Identified Computer Type.</param>
        /// <param name="MACAddressNBUnitID">Identified Unit Id (Mac formatted) of remote machine.</param>
        public NameRequestResult(string name, string domainName, ComputerType compType, MSystemHlp.Container.MACAddress MACAddressNBUnitID)
        {
            this.Name = name;
            this.WorkGroupOrDomainName = domainName;
            this.CompType = compType;
            this.MACAddressNBUnitID = MACAddressNBUnitID;
        }

        #region Daten
        string _name;
        string _domName;
        ComputerType _compType;
        MSystemHlp.Container.MACAddress _MACAddress;
        #endregion

        /// <summary>
        /// set or get the identified name.
        /// </summary>
        [DataMember(Order=1)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
		
		/// <summary>
		/// set or get the identified domain - or workgroup name.
		/// </summary>
        [DataMember(Order=2)]
        public string WorkGroupOrDomainName
        {
            get { return _domName; }
            set { _domName = value; }
        }
		
		/// <summary>
		/// set or get the identified computer type.
		/// </summary>
        [DataMember(Order=3)]
        public ComputerType CompType
        {
            get { return _compType; }
            set { _compType = value; }
        }
		
		/// <summary>
		/// set or get the unit id of remote computer
		/// </summary>
        [DataMember(Order=4)]
        public MSystemHlp.Container.MACAddress MACAddressNBUnitID
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }
		
		/// <summary>
		/// Return this objects values formatted as a string.
		/// </summary>
		/// <returns>this objects values as human readable string representation.</returns>
        public override string ToString()
        {
            StringBuilder myData = new StringBuilder();

            myData.Append("Name = [");
            myData.Append(this.Name);
            myData.Append("], Domain/Workgroup = [");
            myData.Append(this.WorkGroupOrDomainName);
            myData.Append("], Comp. Type = [");
            myData.Append(this.CompType);
            myData.Append("], Hardware Adress = [");
            // Calls ToString on the address directly, so a null MACAddressNBUnitID throws here.
            myData.Append(this.MACAddressNBUnitID.ToString());
            myData.Append("]");

            return myData.ToString();
        }
    }
}
