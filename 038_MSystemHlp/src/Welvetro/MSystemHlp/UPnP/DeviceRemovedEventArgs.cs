using System;

namespace Welvetro.MSystemHlp.UPnP
{
    /// <summary>
    /// A UPnP device no longer answers searches.
    /// </summary>
    public sealed class DeviceRemovedEventArgs : EventArgs
    {
        public DeviceRemovedEventArgs(string udn)
        {
            UDN = udn;
        }

        public string UDN { get; private set; }
    }
}
