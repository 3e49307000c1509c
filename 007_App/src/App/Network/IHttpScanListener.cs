namespace App.Network
{
    using Welvetro.MInfraIS2.Http;
    using Welvetro.MInfraIS2.Info;
    using System.Net;

    /// <summary>
    /// Receives the outcome of an HTTP probe for one address: either the main page result, or a
    /// special device matched for a given detection type.
    /// </summary>
    internal interface IHttpScanListener
    {
        void OnPageResult(IPAddress address, MainPageResult pageResult);
        void OnSpecialDeviceResult(IPAddress address, HTTPSpecialDetectType detectType, HTTPSpecialDevice specialDevice);
    }
}
