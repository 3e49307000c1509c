using System;
using System.Threading;
using MInfraIS2Agents.Scan;
using TRtrAgentI2;
using Welvetro.MSystemHlp;

namespace RouterScan
{
    /// <summary>
    /// One I2 router found by the master: it is detected over TR-064 (the data provider is the
    /// detection), then its status is read again every StatusInterval and reported to the pool;
    /// a router whose status cannot be read any more is reported lost.
    /// </summary>
    internal sealed partial class SsdpScanner
    {
        private const int StatusInterval = 60000;

        private TOTR64I2DataContainer _ssdpContainer;
        private TRtrAgentI2.TRtrAgentI2 _agent;
        private SSDP_Data _ssdpData;
        private TR64I2DetectResult _dataProvider;
        private readonly ManualResetEvent _break = new ManualResetEvent(false);

        internal sealed class DeviceFoundArgs : EventArgs
        {
            internal readonly SSDP_Data Ssdp;
            internal readonly TR64I2DetectResult Detect;
            internal readonly TR64I2StatusResult Status;

            internal DeviceFoundArgs(SSDP_Data ssdp, TR64I2DetectResult detect, TR64I2StatusResult status)
            {
                Ssdp = ssdp;
                Detect = detect;
                Status = status;
            }
        }

        internal sealed class DeviceLostArgs : EventArgs
        {
            internal readonly SSDP_Data Ssdp;
            internal readonly TR64I2DetectResult Detect;

            internal DeviceLostArgs(SSDP_Data ssdp, TR64I2DetectResult detect)
            {
                Ssdp = ssdp;
                Detect = detect;
            }
        }

        internal sealed class ScanFailedArgs : EventArgs
        {
            internal readonly SSDP_Data Ssdp;

            internal ScanFailedArgs(SSDP_Data ssdp)
            {
                Ssdp = ssdp;
            }
        }

        private bool InitTOTR64RemoteDataProvider_I2(out TR64I2DetectResult provider)
        {
            provider = new TR64I2DetectResult();
            bool ok = _agent.DoTR64Detect(_ssdpContainer, ref provider, _break) && provider.m_bLastDetectSuccessfull;
            if (!ok)
            {
                IScanResultSignals pool = Agent as IScanResultSignals;
                if (pool != null)
                    pool.NotifyScanFailed(new ScanFailedArgs(_ssdpData));
            }
            return ok;
        }

        private ScanOutcome RunScan()
        {
            IScanResultSignals pool = Agent as IScanResultSignals;
            if (pool == null)
                return ScanOutcome.MissingParameters;
            do
            {
                TR64I2StatusResult status = new TR64I2StatusResult();
                if (_agent.DoGetStatus(_ssdpContainer, ref status, _break) && status.m_bLastStatusSuccessfull)
                    pool.NotifyDeviceFound(new DeviceFoundArgs(_ssdpData, _dataProvider, status));
                else
                {
                    pool.NotifyDeviceLost(new DeviceLostArgs(_ssdpData, _dataProvider));
                    return ScanOutcome.Failed;
                }
            } while (ScannerMsg.Abort != WaitForMessage(StatusInterval, null));
            _break.Set();
            return ScanOutcome.Aborted;
        }

        private void ScrapDump(string message)
        {
            OutputHelper.WriteLine("RouterI2 " + WorkerId + ": " + message);
        }

        private void ScrapDump2(string message)
        {
            ScrapDump(message);
        }
    }
}
