/*
 * Runs a repeater firmware upgrade, and the later check that the device came back with the new
 * firmware, each on its own thread. StartRepeaterSpeedportFWUpgrade and
 * CheckFinishRepeaterSpeedportFWUpgrade copy their arguments into fields under _reentranceLock,
 * then start a thread that takes the lock again for its whole run. Runs are therefore serialized
 * against each other and against new start calls. The upgrade path validates its input, finds the
 * device by serial number, runs the upgrade and reports through
 * RepeaterSpeedportFWUpgrade_Changed. The check path waits, finds the device again, compares its
 * firmware version and reports through RepeaterSpeedportFWCheckFinish_Changed.
 */
#define DEBUGOUT

using System;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;

using MVShared;

using Common;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.OS;

namespace WizFWUpdateNS.Shared.Model
{
    internal class RepeaterFWUpgradeHandler
    {
        /// <summary>
        /// Handed to every RepeaterCheckSerial call. WaitFor polls its CancellationPending flag to
        /// end a wait early.
        /// </summary>
        private BackgroundWorker _worker;

        // params
        string _IPAddress;          // SELROLIA Repeater ip address
        string _SerialNumber;       // SELROLIA Repeater serial number
        string _FWUpgradeFile;      // FW upgrade file which will be used for upgrade
        /// <summary>
        /// _newFirmware and _result are written only by CheckFinishRepeaterSpeedportFWUpgrade and
        /// read back by its thread; the upgrade path does not use them.
        /// </summary>
        private Firmware _newFirmware;
        private RepeaterUpgradeResult _result;
        /// <summary>
        /// Guards the parameter fields and is held by each background run from start to end.
        /// Monitor locks are reentrant, so a nested lock on the same thread does not block.
        /// </summary>
        private object _reentranceLock = new object();

        ////////////////
        // constructors

        internal RepeaterFWUpgradeHandler(BackgroundWorker worker)
        {
            _worker = worker;
        }

        //######################################################################
        //
        #region StartRepeaterSpeedportupgrade

        /// <summary>
        /// event funcs are called on events upgrade process
        /// </summary>
        public event EventHandler<RepeaterSpeedportFWUpgradeEventArgs> RepeaterSpeedportFWUpgrade_Changed;     // call async
        internal void StartRepeaterSpeedportFWUpgrade(string ipAddress,            // SELROLIA Repeater ip address
                                                        string SerialNumber,      // SELROLIA Repeater serial number
                                                        string fwUpgradeFile)     // FW upgrade file which will be used for upgrade
        {
            // Blocks here while an earlier upgrade or check run still holds the lock, so the
            // fields cannot change under a running thread.
            lock (_reentranceLock)
            {
                _IPAddress = ipAddress;
                _SerialNumber = SerialNumber;
                _FWUpgradeFile = fwUpgradeFile;
            }
            // The new thread reads the fields, not the arguments, under the lock. It keeps the
            // lock until the upgrade and its final commitingEnd event are done.
            ThreadingHelper.DoAsyncInOwnThread(() =>
            {
                lock (_reentranceLock)
                {
                    SyncRepeaterSpeedportFWUpgrade(_IPAddress,      // SELROLIA Repeater ip address
                                                   _SerialNumber,   // SELROLIA Repeater serial number
                                                   _FWUpgradeFile); //FW upgrade file which will be used for upgrade
                }
            });
        }

        #endregion StartRepeaterSpeedportupgrade
        //
        //######################################################################
        //
        #region CheckFinishRepeaterSpeedportFWUpgrade

        public event EventHandler<RepeaterSpeedportFWUpgradeEventArgs> RepeaterSpeedportFWCheckFinish_Changed; // call async
        internal void RaiseCheckFinishProgress(RepeaterUpgradeProgress progress,
                                                  SystemErrorCodes ec,
                                                  RepeaterUpgradeResult res,
                                                  string ipAddress)
        {
            // Copying the delegate first means a handler removed between the null test and the
            // call cannot cause a NullReferenceException. Unlike RaiseUpdateProgress, this method
            // does not catch handler exceptions, so they leave the check thread.
            EventHandler<RepeaterSpeedportFWUpgradeEventArgs> threadSafeEvent = RepeaterSpeedportFWCheckFinish_Changed;
            if (threadSafeEvent != null)
            {
                threadSafeEvent(this, new RepeaterSpeedportFWUpgradeEventArgs(progress, ec, res, ipAddress));
            }
        }

        // wait for end of forcedboot
        internal void CheckFinishRepeaterSpeedportFWUpgrade(string ipAddress,      // SELROLIA Repeater ip address
                                                            string SerialNumber,   // SELROLIA Repeater serial number
                                                            Firmware newFirmware,
                                                            RepeaterUpgradeResult result)
        {
            // Same handoff as the upgrade start: the fields are set under the lock, then a new
            // thread runs the check while holding it.
            lock (_reentranceLock)
            {
                _IPAddress = ipAddress;
                _SerialNumber = SerialNumber;
                _newFirmware = newFirmware;
                _result = result;
            }
            ThreadingHelper.DoAsyncInOwnThread(() =>
            {
                lock (_reentranceLock)
                {
                    DoCheckFinishRepeaterSpeedportFWUpgrade(_IPAddress,      // SELROLIA Repeater ip address
                                                            _SerialNumber,   // SELROLIA Repeater serial number
                                                            _newFirmware,
                                                            _result);
                }
            });
        }


        // check if upgrade successfull
        void DoCheckFinishRepeaterSpeedportFWUpgrade(string ipAddress,      // SELROLIA Repeater ip address
                                                        string serialNumber,
                                                        Firmware newFirmware,
                                                        RepeaterUpgradeResult result)
        {
            // wait for committed
            lock (_reentranceLock)
            {

            }
            // The empty lock above returns at once when reached from
            // CheckFinishRepeaterSpeedportFWUpgrade's thread, which already holds _reentranceLock.
            // ec stays ERROR_SUCCESS for every event this method raises.
            SystemErrorCodes ec = SystemErrorCodes.ERROR_SUCCESS;
            RaiseCheckFinishProgress(RepeaterUpgradeProgress.waitNewProcess,
                                        ec,
                                        result,
                                        ipAddress);


            bool okDeviceFound = false;
            bool wrongDeviceFound = false;
            // One helper is used for every attempt. After a serial match, the same helper supplies
            // the version checked by IsFWVersionOK.
            SPW100RepeaterHelper desc = new SPW100RepeaterHelper(ipAddress);

            // wait until speedport is available
            WaitFor(90000, _worker);
            // The WaitFor(90000) call before this is 180 steps of 500 ms, about 90 s, and ends
            // early only on cancellation. The check goes on to the connection attempts either way.
            RaiseCheckFinishProgress(RepeaterUpgradeProgress.retryToConnectStart,
                                        ec,
                                        result,
                                        ipAddress);

            // try to connect to speedport 10 times
            RepeaterUpgradeResult rres = new RepeaterUpgradeResult();
            // Up to ten serial checks, with a pause that depends on the result. ok ends the loop;
            // wrongDevice waits 10 s; deviceNotReachable and any other result retry at once;
            // connectionLost waits 15 s; networkConnectFailure raises retryToConnectNoNetwork and
            // waits 15 s. Ten connectionLost results add 150 s after the first 90 s.
            for (int i = 0; i < 10 && !okDeviceFound; i++)
            {
                rres = desc.RepeaterCheckSerial(_worker, serialNumber);
                if (rres == RepeaterUpgradeResult.ok)
                {
                    okDeviceFound = true;  // ok
                    wrongDeviceFound = false;
                }
                else
                {
                    if (rres == RepeaterUpgradeResult.wrongDevice)
                    {
                        wrongDeviceFound = true;
                        WaitFor(10000, _worker); // retry in 10 second
                    }
                    else if (rres == RepeaterUpgradeResult.deviceNotReachable)
                        continue;
                    else if (rres == RepeaterUpgradeResult.connectionLost)
                    {
                        WaitFor(15000, _worker);   // speedport may not be operable yet
                        continue;
                    }
                    else if (rres == RepeaterUpgradeResult.networkConnectFailure)
                    {
                        RaiseCheckFinishProgress(RepeaterUpgradeProgress.retryToConnectNoNetwork,
                                                    ec,
                                                    result,
                                                    ipAddress);
                        WaitFor(15000, _worker);   // speedport may not be operable yet
                        continue;
                    }
                }
            }

            // Failures are ranked. networkConnectFailure on the last attempt comes first, then a
            // wrongDevice seen on any attempt, otherwise deviceNotReachable. Example: wrongDevice
            // on attempt 1 and deviceNotReachable on the other nine gives wrongDevice. The same
            // run ending in networkConnectFailure on attempt 10 gives networkConnectFailure.
            if (!okDeviceFound)
            {
                if (rres == RepeaterUpgradeResult.networkConnectFailure)
                {
                    Debugout("CheckFinishRepeaterSpeedportFWUpgrade: error NetworkConnectFailure");
                    result = RepeaterUpgradeResult.networkConnectFailure;
                }
                else if (wrongDeviceFound)
                {
                    Debugout("CheckFinishRepeaterSpeedportFWUpgrade: error wrong device detected");
                    result = RepeaterUpgradeResult.wrongDevice;
                }
                else
                {
                    Debugout("CheckFinishRepeaterSpeedportFWUpgrade: error device is not reachable");
                    result = RepeaterUpgradeResult.deviceNotReachable;
                }

            }
            else if (!desc.IsFWVersionOK(newFirmware.FirmwareVersion))
            {
                // newFirmware is dereferenced only on this path, after a serial match.
                Debugout($"CheckFinishRepeaterSpeedportFWUpgrade: device fw wrong {desc.FirmwareVersion}, must be {newFirmware.FirmwareVersion}");
                result = RepeaterUpgradeResult.fwVersionWrong;
            }
            else
            {
                result = RepeaterUpgradeResult.ok;
            }
            // The final event carries the ranked result. ec is still ERROR_SUCCESS here, so
            // subscribers see a failure only in res.
            RaiseCheckFinishProgress(RepeaterUpgradeProgress.retryToConnectEnd,
                                        ec,
                                        result,
                                        ipAddress);
        }

        ////////////////////////////////
        // wait and check worker pending
        RepeaterUpgradeResult WaitFor(int MaxwaitMSec, BackgroundWorker worker)
        {
            // Returns upgradeStopped after a full wait and cancelled on an early exit. The step
            // count uses integer division by 500: 15000 gives 30 steps, 10000 gives 20, and any
            // value below 500 gives none, so it returns at once. A pending cancel is noticed only
            // after the current 500 ms sleep.
            RepeaterUpgradeResult retVal = RepeaterUpgradeResult.upgradeStopped;
            int maxexMSec = 500;
            for (int countSec = MaxwaitMSec / maxexMSec; countSec > 0; countSec--)
            {
                System.Threading.Thread.Sleep(maxexMSec);   // 500 msec
                if (worker.CancellationPending == true)
                {
                    retVal = RepeaterUpgradeResult.cancelled;
                    break;
                }
            }
            return retVal;
        }

        #endregion CheckFinishRepeaterSpeedportFWUpgrade


        //######################################################################
        //
        #region Upgrade

        internal void RaiseUpdateProgress(RepeaterUpgradeProgress progress,
                                            SystemErrorCodes ec,
                                            RepeaterUpgradeResult res,
                                            string ipAddress)
        {
            // Handler exceptions are caught and logged, so a failing subscriber cannot stop the
            // upgrade thread before it reports the end.
            EventHandler<RepeaterSpeedportFWUpgradeEventArgs> threadSafeEvent = RepeaterSpeedportFWUpgrade_Changed;
            if (threadSafeEvent != null)
            {
                try
                {
                    threadSafeEvent(this, new RepeaterSpeedportFWUpgradeEventArgs(progress, ec, res, ipAddress));
                }
                catch (Exception ex)
                {
                    Debugout($" RaiseUpdateProgress: exception : {ex.ToString()}");
                }
            }
        }

        void SyncRepeaterSpeedportFWUpgrade(string ipAddress,      // SELROLIA Repeater ip address
                                               string SerialNumber, // Repeater serial number
                                               string upgradeFile) // FW upgrade file which will be used for upgrade)
        {
            // result starts as upgradeImageFailed. An exception from the upgrade itself is
            // therefore reported with that value plus the Win32 last-error code.
            SystemErrorCodes ec = SystemErrorCodes.ERROR_SUCCESS;
            RepeaterUpgradeResult result = RepeaterUpgradeResult.upgradeImageFailed;

            try
            {
                // Both failed checks end as invalidArgument without contacting the device. In that
                // case commitingStart is never raised, only commitingEnd.
                if (string.IsNullOrEmpty(ipAddress) || string.IsNullOrEmpty(upgradeFile))
                {
                    Debugout("SyncRepeaterSpeedportFWUpgrade: error invalid parameter");
                    result = RepeaterUpgradeResult.invalidArgument;
                }
                else if (!File.Exists(upgradeFile))
                {
                    Debugout($"SyncRepeaterSpeedportFWUpgrade: error file not found {upgradeFile}");
                    result = RepeaterUpgradeResult.invalidArgument;
                }
                else
                {
                    result = SyncRepeaterSpeedportFWUpgrade2(ipAddress, SerialNumber, upgradeFile);
                }

            }
            catch (Exception ex)
            {
                Debugout($" StartRepeaterSpeedportFWUpgrade: upgrade exception : {ex.ToString()}");
                ec = Win32Error.GetLastError();
            }

            // Raised whether the try block succeeded, failed validation or threw, so every upgrade
            // run ends with one commitingEnd.
            RaiseUpdateProgress(RepeaterUpgradeProgress.commitingEnd,
                                  ec,
                                  result,
                                  ipAddress);
        }

        RepeaterUpgradeResult SyncRepeaterSpeedportFWUpgrade2(string ipAddress,      // SELROLIA Repeater ip address
                                                       string serialNumber, // Repeater serial number
                                                       string upgradeFile) // FW upgrade file which will be used for upgrade)
        {
            Debugout($">>SyncRepeaterSpeedportFWUpgrade({ipAddress}, {upgradeFile})");
            RepeaterUpgradeResult result = RepeaterUpgradeResult.upgradeImageFailed;
            SystemErrorCodes ec = SystemErrorCodes.ERROR_SUCCESS;
            // commitingStart goes out with upgradeImageFailed in res, because no check has run
            // yet.
            RaiseUpdateProgress(RepeaterUpgradeProgress.commitingStart,
                                  ec,
                                  result,
                                  ipAddress);

            // make sure the device is reachable and is the correct one
            SPW100RepeaterHelper desc = new SPW100RepeaterHelper(ipAddress);
            bool okDeviceFound = false;
            bool wrongDeviceFound = false;

            // Only wrongDevice and connectionLost sleep the 3 s delay; deviceNotReachable and any
            // other result retry at once. Ten attempts therefore pause at most 30 s in total.
            var retryDelay = new TimeSpan(0, 0, 3); // try to connect to speedport for a 30 seconds
            for (int i = 0; i < 10 && !okDeviceFound; i++)
            {
                result = desc.RepeaterCheckSerial(_worker, serialNumber);
                if (result == RepeaterUpgradeResult.ok)
                {
                    okDeviceFound = true;  // ok
                    wrongDeviceFound = false;
                    continue;
                }
                else if (result == RepeaterUpgradeResult.wrongDevice)
                {
                    wrongDeviceFound = true;
                    Thread.Sleep(retryDelay);
                    continue;
                }
                else if (result == RepeaterUpgradeResult.deviceNotReachable)
                {
                    continue;
                }
                else if (result == RepeaterUpgradeResult.connectionLost)
                {
                    Thread.Sleep(retryDelay);
                    continue;
                }
            }
            // Unlike the check path, networkConnectFailure is not ranked here: without a
            // wrongDevice it ends as deviceNotReachable.
            if (!okDeviceFound)
            {
                if (wrongDeviceFound)
                {
                    Debugout("SyncRepeaterSpeedportFWUpgrade: error other device is found ");
                    result = RepeaterUpgradeResult.wrongDevice;
                }
                else
                {
                    Debugout("SyncRepeaterSpeedportFWUpgrade: error device is not reachable");
                    result = RepeaterUpgradeResult.deviceNotReachable;
                }
            }
            else
            {
                // cperasingStart is raised only after a serial match, while res still holds ok
                // from the last check.
                RaiseUpdateProgress(RepeaterUpgradeProgress.cperasingStart,
                                      ec,
                                      result,
                                      ipAddress);

                // start upgrade
                Debugout("upgrade: start upgrade()");
                // The helper's upgrade result becomes the return value and is later sent with
                // commitingEnd.
                result = desc.RepeaterUpdgrade(upgradeFile);
            }

            Debugout($"<<SyncRepeaterSpeedportFWUpgrade({ipAddress}, {upgradeFile}), result={result}");

            return result;
        }

        #endregion RaiseUpdateProgress

        #region prviate

        /// <summary>
        /// Puts the context text and the full exception text, stack trace included, on separate
        /// lines.
        /// </summary>
        private void TraceUnexpectedException(Exception ex, string str)
        {
            Debugout("unException: " + str.ToString() + " : " + Environment.NewLine + ex.ToString());
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless DEBUGOUT is defined in the
        /// calling file. The #define at the top of this file keeps every call here.
        /// </summary>
        [Conditional("DEBUGOUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine("rfuh: " + str);
        }

        #endregion prviate

    }
}
