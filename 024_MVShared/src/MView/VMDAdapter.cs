/*
 * Holds a view-side copy of one network adapter's properties, filled from a CMIOB_Adapter in a
 * single call. FillFromCMIOB_Adapter copies the source fields across directly. The exception is
 * AdapterState, which is turned into display text by ConverterNetworkAdapterStatus2String on the
 * way in.
 */
using System;
using AdapterTypeIdValues = Welvetro.MInfraIS2.Info.AdapterTypeIdValues;
using CMIOB_Adapter       = Welvetro.MInfraIS2.Info.CMIOB_Adapter;
using MVShared.View.ValueConverter;

namespace MVShared.MView
{
    public class VMDAdapter
    {
        public String   DeviceID            { get; set; }
        public String   MACAddress          { get; set; }
        public AdapterTypeIdValues AdapterTypeID { get; set; }
        public String   AdapterState        { get; set; }
        public String   Name                { get; set; }
        public String   NetConnectionID     { get; set; }
        /// <summary>
        /// Each address family has its own array. Nothing in this class ties a v4 entry to a v6
        /// entry at the same index.
        /// </summary>
        public String[] IPAddressv4       { get; set; }
        public String[] IPAddressv6       { get; set; }
        public String[] IPSubnetv4        { get; set; }
        public String[] IPSubnetv6        { get; set; }
        public String[] DNSServerIPv4     { get; set; }
        public String[] DNSServerIPv6     { get; set; }
        public String[] DefaultIPGatewayIPv4 { get; set; }
        public String[] DefaultIPGatewayIPv6 { get; set; }
        public String   DHCPServer          { get; set; }
        public Boolean  DHCPEnabled         { get; set; }
        public Int64    Speed               { get; set; }

        /// <summary>
        /// A null adapter returns at once and leaves every property as it was, so a reused instance
        /// keeps its previous values rather than being cleared.
        /// </summary>
        public void FillFromCMIOB_Adapter(CMIOB_Adapter adapter) {
            if(null == adapter)
                return;

            DeviceID              = adapter.DeviceID;
            MACAddress            = adapter.MACAddress;
            AdapterTypeID         = adapter.AdapterTypeID;
            Name                  = adapter.Name;
            NetConnectionID       = adapter.NetConnectionID;
            IPAddressv4           = adapter.IPAddressv4;
            IPAddressv6           = adapter.IPAddressv6;
            IPSubnetv4            = adapter.IPSubnetv4;
            IPSubnetv6            = adapter.IPSubnetv6;
            DefaultIPGatewayIPv4  = adapter.DefaultIPGatewayIPv4;
            DefaultIPGatewayIPv6  = adapter.DefaultIPGatewayIPv6;
            DNSServerIPv4         = adapter.DNSServerIPv4;
            DNSServerIPv6         = adapter.DNSServerIPv6;
            DHCPServer            = adapter.DHCPServer;
            DHCPEnabled           = adapter.DHCPEnabled;
            Speed                 = adapter.Speed;
            // Only this property is converted rather than copied, so readers of AdapterState get
            // the converter's text, not the source status value.
            AdapterState          = ConverterNetworkAdapterStatus2String.NetworkAdapterStatus2String(adapter.AdapterState);
        }
    }
}
