using System;
using MCommon;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.DB;

namespace MVShared.Model
{
    /// <summary>
    /// The service's scan mode as the program sets it: one instance per process, taking the
    /// mode from the user configuration and sending it to the service over the info client.
    /// </summary>
    public class ServiceScanMode : IServiceScanMode
    {
        private static readonly object _lock = new object();
        private static ServiceScanMode _instance;

        private readonly IConfiguration _config;
        private readonly MInfraISClientInfoMain _client;
        private ScanMode _scanMode;

        private ServiceScanMode(IConfiguration config, MInfraISClientInfoMain client)
        {
            _config = config;
            _client = client;
            _scanMode = config != null ? config.ServiceScanMode : ScanMode.NotScanning;
        }

        /// <summary>
        /// The process's instance; the first call fixes configuration and client.
        /// </summary>
        public static ServiceScanMode GetInstance(IConfiguration config, MInfraISClientInfoMain client)
        {
            lock (_lock)
            {
                if (_instance == null)
                    _instance = new ServiceScanMode(config, client);
                return _instance;
            }
        }

        /// <summary>
        /// The service's scanning value for a program scan mode.
        /// </summary>
        public static ScanningModus ToScanningModus(ScanMode scanMode)
        {
            switch (scanMode)
            {
                case ScanMode.low: return ScanningModus.Low;
                case ScanMode.medium: return ScanningModus.Medium;
                case ScanMode.high: return ScanningModus.High;
                default: return ScanningModus.None;
            }
        }

        public void SetScanMode(ScanMode scanMode)
        {
            _scanMode = scanMode;
            Send(false);
        }

        public void SetScanModeFromConfiguration()
        {
            SetScanMode(_config != null ? _config.ServiceScanMode : ScanMode.NotScanning);
        }

        /// <summary>
        /// Sends the current mode again and asks the service to scan now.
        /// </summary>
        public void TriggerScan()
        {
            Send(true);
        }

        public ScanMode GetScanMode()
        {
            return _scanMode;
        }

        private void Send(bool triggerNow)
        {
            if (_client == null)
                return;
            ServiceScanModeParams p = new ServiceScanModeParams();
            p.ScanMode = ToScanningModus(_scanMode);
            p.OnDemandRepeatCount = 0;
            _client.ForceScanningMode(p, triggerNow);
        }
    }
}
