namespace App.Network
{
    using Welvetro.MInfraIS2.Http;
    using Welvetro.MInfraIS2.Info;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// One scan round of the IP/MAC scanner: its HTTP probes, whose results it hands to the
    /// scanner as page and special-device results of the probed host.
    /// </summary>
    internal sealed class ScanContext : IHttpScanListener
    {
        private readonly IScanListener scanner;
        private readonly List<HttpProbe> probes = new List<HttpProbe>();

        internal ScanContext(IScanListener scanner)
        {
            this.scanner = scanner;
        }

        internal void Probe(IPAddress address, HTTPSpecialDetectType detectionType)
        {
            HttpProbe probe = new HttpProbe(address, this, address.ToString(), detectionType);
            lock (probes)
                probes.Add(probe);
            probe.Start();
        }

        internal bool AllCompleted
        {
            get
            {
                lock (probes)
                    return probes.TrueForAll(p => p.IsCompleted);
            }
        }

        internal void Release()
        {
            lock (probes)
            {
                foreach (HttpProbe probe in probes)
                    probe.Dispose();
                probes.Clear();
            }
        }

        public void OnPageResult(IPAddress address, MainPageResult pageResult)
        {
            scanner.OnPageScanned(address.ToString(), pageResult);
        }

        public void OnSpecialDeviceResult(IPAddress address, HTTPSpecialDetectType detectType, HTTPSpecialDevice specialDevice)
        {
            scanner.OnSpecialDeviceFound(address.ToString(), specialDevice);
        }
    }
}
