namespace App.Network
{
    using Welvetro.MInfraIS2.Arp;
    using Welvetro.MInfraIS2.Http;
    using Welvetro.MInfraIS2.NetBios;
    using Welvetro.MSystemHlp.Container;

    /// <summary>
    /// Callback surface for a network scan. Each host-related method receives the ARP entry and the
    /// MAC address of the host it concerns. NetBIOS share listing, name requests and server info
    /// each have a success method and a failure method that carries an ErrorCode. HTTP results are
    /// keyed by target name, and OnScanCompleted takes no arguments.
    /// </summary>
    internal interface IScanListener
    {
        void OnSharesListed(int totalEntries, ShareInfo[] shares, IPMACEntry entry, MACAddress macAddress);
        void OnShareListFailed(int totalEntries, ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress);
        void OnNameRequestResult(NBNRResult nbnrResult, NameRequestResult nameRequestResult, IPMACEntry entry, MACAddress macAddress);
        void OnNameRequestFailed(ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress);
        void OnServerInfoResult(NetServerInfoResult serverInfo, IPMACEntry entry, MACAddress macAddress);
        /// <summary>
        /// Unlike the success method, the failure method also carries the NetServerInfoLevel that
        /// was requested.
        /// </summary>
        void OnServerInfoFailed(ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress, NetServerInfoLevel level);
        void OnHostAdded(IPMACEntry entry, MACAddress macAddress);
        void OnHostChanged(IPMACEntry entry, MACAddress macAddress);
        void OnPageScanned(string targetName, MainPageResult pageResult);
        void OnSpecialDeviceFound(string targetName, HTTPSpecialDevice specialDevice);
        void OnScanCompleted();
    }
}
