/*
 * Bundles a WCF ServiceHost with its address strings and TCP port in a value type; Host is
 * readonly but the other fields are mutable, and edits to a copied record do not reach the
 * original.
 */
using MInfraIS2Core;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace MInfraIS2Core
{
    public struct HostRecord
    {
        public readonly ServiceHost Host;
        public string Address;
        public string TCPAddress;
        public int TCPPortNumber;

        public HostRecord(ServiceHost host, string address, string tcpaddress, int tcpPortNumber)
        {
            this.Host = host;
            this.Address = address;
            this.TCPAddress = tcpaddress;
            this.TCPPortNumber = tcpPortNumber;
        }
    }
}
