using System;

namespace Welvetro.MSystemHlp.UPnP
{
    /// <summary>
    /// A UPnP device answered a search for the first time: its unique device name and the URL of
    /// its description.
    /// </summary>
    public sealed class DeviceAddedEventArgs : EventArgs
    {
        public DeviceAddedEventArgs(string udn, string location)
        {
            UDN = udn;
            Location = location;
        }

        public string UDN { get; private set; }

        public string Location { get; private set; }
    }
}
