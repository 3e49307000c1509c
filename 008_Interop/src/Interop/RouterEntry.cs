using Welvetro.RtrAgent;

namespace Interop
{
    /// <summary>
    /// A router the controller has detected: its serial number (the key of its CMIOB_TR64Router),
    /// MAC address, gateway address and the referer its requests are sent with.
    /// </summary>
    internal sealed class RouterEntry
    {
        internal readonly string SerialNumber;
        internal readonly MacAddress Mac;
        internal readonly string Gateway;
        internal readonly int Refer;

        internal RouterEntry ( string serialNumber, MacAddress mac, string gateway, int refer ) {
            SerialNumber = serialNumber;
            Mac = mac;
            Gateway = gateway;
            Refer = refer;
        }
    }
}
