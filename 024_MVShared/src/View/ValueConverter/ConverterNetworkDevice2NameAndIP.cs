using MVShared.MView;

namespace MVShared.View.ValueConverter
{
    /// <summary>
    /// The name under which a network device is found in the network: its NetBIOS name, else its
    /// DNS name, else its IP address; null when it has none of them.
    /// </summary>
    public class ConverterNetworkDevice2NameAndIP
    {
        public static string NetworkDevice2NameOrIP(VMDNetworkDevice device)
        {
            if (device == null)
                return null;
            if (!string.IsNullOrEmpty(device.NBName))
                return device.NBName;
            if (!string.IsNullOrEmpty(device.DNSName))
                return device.DNSName;
            return string.IsNullOrEmpty(device.IP) ? null : device.IP;
        }
    }
}
