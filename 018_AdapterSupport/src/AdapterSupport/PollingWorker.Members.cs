using System;
using System.IO;
using System.Threading;
using MInfraIS2Agents.Helper;
using SoftPlugInterop;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace AdapterSupport
{
    /// <summary>
    /// Runs the long jobs of the adapter session on its own thread, one at a time: the LEA
    /// firmware upgrade through the powerline connector library.
    /// </summary>
    internal sealed partial class PollingWorker
    {
        internal delegate void UpgradeReport(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac);

        private Action job;

        /// <summary>
        /// Upgrades the LEA device with the firmware (.nvm) and parameter (.pib) file of the
        /// folder; report gets the start and the result.
        /// </summary>
        internal void StartUpgrade(MACAddress deviceMac, MACAddress adapterMac, string firmwareFolder, UpgradeReport report)
        {
            lock (this.syncRoot)
            {
                this.job = delegate { this.Upgrade(deviceMac, adapterMac, firmwareFolder, report); };
            }
            this.triggerEvent.Set();
        }

        private void Upgrade(MACAddress deviceMac, MACAddress adapterMac, string firmwareFolder, UpgradeReport report)
        {
            report(HomeplugUpgradeProgress.Started, SystemErrorCodes.ERROR_SUCCESS, LEAUpgradeResult.None, deviceMac);
            string nvm = FindFile(firmwareFolder, NvmExtension);
            string pib = FindFile(firmwareFolder, PibExtension);
            if (nvm == null || pib == null)
            {
                report(HomeplugUpgradeProgress.Finished, SystemErrorCodes.ERROR_FILE_NOT_FOUND, LEAUpgradeResult.UnknownError, deviceMac);
                return;
            }
            UpgradeResult result = UpgradeResult.UnknownError;
            SystemErrorCodes ec;
            try
            {
                // The connector of the process's bitness: driver64 for 64 bit.
                if (IntPtr.Size == 8)
                {
                    SoftPlug6Native.Open64();
                    SoftPlug6Native.UpgradeFirmware64(deviceMac.ToString(), adapterMac.ToString(), nvm, pib, ref result);
                    SoftPlug6Native.Close64();
                }
                else
                {
                    SoftPlug3Native.Open();
                    SoftPlug3Native.UpgradeFirmware(deviceMac.ToString(), adapterMac.ToString(), nvm, pib, ref result);
                    SoftPlug3Native.Close();
                }
                ec = result == UpgradeResult.Success ? SystemErrorCodes.ERROR_SUCCESS : SystemErrorCodes.ERROR_GEN_FAILURE;
            }
            catch (Exception ex)
            {
                // No connector library on this system.
                this.LogException(ex, "Upgrade");
                ec = SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
            report(HomeplugUpgradeProgress.Finished, ec, (LEAUpgradeResult)((int)result + 1), deviceMac);
        }

        private static string FindFile(string folder, string extension)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return null;
            string[] files = Directory.GetFiles(folder, "*" + extension);
            return files.Length > 0 ? files[0] : null;
        }

        private void ThreadProc()
        {
            try
            {
                while (!this.stopRequested)
                {
                    WaitHandle.WaitAny(new WaitHandle[] { this.triggerEvent, this.wakeEvent });
                    if (this.stopRequested)
                        break;
                    Action work;
                    lock (this.syncRoot)
                    {
                        work = this.job;
                        this.job = null;
                    }
                    if (work == null)
                        continue;
                    try
                    {
                        work();
                    }
                    catch (Exception ex)
                    {
                        this.LogException(ex, "ThreadProc");
                    }
                }
            }
            finally
            {
                lock (this.syncRoot)
                {
                    this.exitSignaled = true;
                    if (this.exitedEvent != null)
                        this.exitedEvent.Set();
                }
            }
        }

        private void StopThread()
        {
            this.stopRequested = true;
            lock (this.syncRoot)
            {
                if (this.workerThread == null || this.exitSignaled)
                    return;
                this.wakeEvent.Set();
            }
            this.exitedEvent.WaitOne(5000);
            this.workerThread = null;
        }

        private void LogException(Exception ex, string where)
        {
            OutputHelper.WriteLine("PollingWorker " + where + ": " + ex.Message);
        }
    }
}
