/*
 * Base for the work done on a scanner thread. RunScan is the thread entry: it takes the label and
 * signal source from the start params, runs the derived StartScan, then sets the work-finished
 * event and raises ScanFinished asynchronously with the result code, 0 for success. While
 * scanning, derived code polls PeekAbortMessage or blocks in WaitForMessage to react to abort,
 * force-refresh or its own handles. A missing signal source, or one whose wait fails with a caught
 * exception, is reported as abort so the scan ends.
 */
#define DEBUG_OUT

using System;
using System.Threading;
using System.Collections.Generic;

using Welvetro.MSystemHlp;

namespace MInfraIS2Agents.Scan
{
    public abstract class ThreadScannerBase
    {
        #region Data-Structures

        internal sealed class ScanResultArgs : EventArgs
        {
            #region Members

            /// <summary>
            /// Zero means success. ScanContextBase treats any other value as an error code.
            /// </summary>
            internal readonly int resultCode;

            #endregion

            #region Constructors

            internal ScanResultArgs(int args)
            {
                resultCode = args;
            }

            #endregion
        }

        /// <summary>
        /// The values equal the positions of the abort and force-refresh events in the array
        /// WaitForMessage waits on, so a WaitAny index converts directly. Extra handles give 2, 3
        /// and so on, which have no named member.
        /// </summary>
        protected enum ScannerMsg
        {
            NoMsg = -1,

            Abort = 0,

            ForceRefresh = 1
        };

        #endregion

        #region Members

        /// <summary>
        /// Set in RunScan. Before that it is null, and both wait helpers report abort.
        /// </summary>
        private IThreadScannerSignals _SignalMutexes;

        /// <summary>
        /// Used only as the trace prefix.
        /// </summary>
        private string myLabel;

        private GenericEventHandler<ScanResultArgs> myProcessingFinished_Event;

        #endregion

        #region Constructors

        protected ThreadScannerBase()
        {
        }

        #endregion

        #region Events

        internal event GenericEventHandler<ScanResultArgs> ScanFinished
        {
            add
            {
                // Lock-free subscribe: combine with the current delegate and store the result only
                // if the field still holds that delegate. If another thread changed it meanwhile,
                // retry with the new value, so concurrent subscriptions are not lost.
                GenericEventHandler<ScanResultArgs> temp = myProcessingFinished_Event;
                GenericEventHandler<ScanResultArgs> comparand;
                do
                {
                    comparand = temp;
                    temp = System.Threading.Interlocked.CompareExchange<GenericEventHandler<ScanResultArgs>>
                                  (ref myProcessingFinished_Event, (GenericEventHandler<ScanResultArgs>)System.Delegate.Combine(comparand, value), comparand);
                }
                while (temp != comparand);
            }
            remove
            {
                // Same compare-and-swap loop using Delegate.Remove. Removing a handler that is not
                // subscribed leaves the list unchanged.
                GenericEventHandler<ScanResultArgs> temp = myProcessingFinished_Event;
                GenericEventHandler<ScanResultArgs> comparand;
                do
                {
                    comparand = temp;
                    temp = System.Threading.Interlocked.CompareExchange<GenericEventHandler<ScanResultArgs>>
                                   (ref myProcessingFinished_Event, (GenericEventHandler<ScanResultArgs>)System.Delegate.Remove(comparand, value), comparand);
                }
                while (temp != comparand);
            }
        }
        #endregion

        #region Public methodes (friend access for ScanContextBase Interface)

        internal void RunScan(object param)
        {
            // Runs on the thread ScanContextBase creates, with the start params passed to
            // Thread.Start.
            Trace(@"...ENTER");

            int RetVal = 0;

            try
            {
                ThreadScannerStartParams startParams = param as ThreadScannerStartParams;
                myLabel = startParams.Label;
                _SignalMutexes = startParams.ScannerSignals;

                // param must be a ThreadScannerStartParams; anything else makes startParams null
                // and the scan ends through the generic handler with result 1.
                RetVal = StartScan(startParams);
            }
            catch (ThreadAbortException)
            {
                // normal event for aborting a thread
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Trace(@"...toplevel exception handler: " + e.ToString());
                RetVal = 1;
            }

            // RetVal stays 0 after an abort, so the context treats it like a normal finish; after
            // an exception it is 1, which the context reports as an error.
            if ((_SignalMutexes != null) && (_SignalMutexes.WorkFinishedMutex() != null))
            {
                // Also reached after Thread.Abort, because ResetAbort cancels the automatic
                // rethrow. Setting the event wakes a DestroyThreadScanner waiting in
                // SignalAndWait. If nobody is waiting, it stays set until the next wait.
                _SignalMutexes.WorkFinishedMutex().Set();
            }
            else
            {
                Trace(@"...can not set WorkFinishedMutex.");
            }

            OnProcessing(RetVal);
            Trace(@"...EXIT");
        }

        /// <summary>
        /// Non-blocking check for a pending abort. It returns true when abort is signalled, or when
        /// the signal source or the event is unavailable.
        /// </summary>
        protected bool PeekAbortMessage()
        {
            bool RetVal = false;

            try
            {
                if (_SignalMutexes == null)
                {
                    Trace(@"...signal mutexes was not initialized");
                    RetVal = true;
                }
                else
                {
                    AutoResetEvent abort_Mutex = _SignalMutexes.AbortMutex();

                    if (abort_Mutex == null)
                    {
                        Trace("...signal mutexes was not initialized");
                        RetVal = true;
                    }
                    else
                    {
                        // A zero timeout tests without blocking. A successful test resets the
                        // auto-reset event, so it is set again to keep the abort pending for later
                        // checks and for WaitForMessage.
                        if (abort_Mutex.WaitOne(0, false))
                        {
                            Trace(@"...found one message");
                            RetVal = true;
                            abort_Mutex.Set();
                        }
                    }
                }
            }
            catch (ArgumentOutOfRangeException aoe)
            {
                Trace(@"...check the agent's Work Method! " + aoe.ToString());
                RetVal = true;
            }
            catch (AbandonedMutexException ame)
            {
                Trace(@"...check the agent's Work Method! " + ame.ToString());
                RetVal = true;
            }
            catch (InvalidOperationException ioe)
            {
                // A closed event raises ObjectDisposedException, which derives from
                // InvalidOperationException and so also ends up here as abort.
                Trace(@"...check the agent's Work Method! " + ioe.ToString());
                RetVal = true;
            }

            return RetVal;
        }

        /// <summary>
        /// Blocks up to iWait milliseconds (Timeout.Infinite waits forever) for abort,
        /// force-refresh or any non-null extra handle. It returns NoMsg on timeout, and Abort when
        /// the signal source is missing or the wait fails.
        /// </summary>
        protected ScannerMsg WaitForMessage(int iWait, WaitHandle[] mutexList)
        {
            ScannerMsg RetVal = ScannerMsg.NoMsg;

            List<WaitHandle> scannerMutexes = null; ;

            try
            {
                if (_SignalMutexes == null)
                {
                    Trace(@"...signal mutexes was not initialized");
                    RetVal = ScannerMsg.Abort;
                }
                else
                {
                    scannerMutexes = new List<WaitHandle>();

                    AutoResetEvent _Abort_Mutex = _SignalMutexes.AbortMutex();
                    AutoResetEvent _ForceRefresh_Mutex = _SignalMutexes.ForceRefreshMutex();

                    if ((_Abort_Mutex == null) || (_ForceRefresh_Mutex == null))
                    {
                        Trace(@"...signal mutexes was not initialized");
                        RetVal = ScannerMsg.Abort;
                    }
                    else
                    {
                        scannerMutexes.Add(_Abort_Mutex);
                        // Abort comes first, so when several handles are signalled WaitAny reports
                        // abort at the lowest index. Unlike in PeekAbortMessage, an event consumed
                        // here is not set again.
                        scannerMutexes.Add(_ForceRefresh_Mutex);

                        if (mutexList != null)
                        {
                            foreach (WaitHandle wh in mutexList)
                            {
                                if (wh != null)
                                {
                                    // WaitAny accepts at most 64 handles, so mutexList may add up
                                    // to 62. More than that raises NotSupportedException, which
                                    // becomes Abort.
                                    scannerMutexes.Add(wh);
                                }
                                else
                                {
                                    Trace(@"...additional mutex is null pointer and will be inored.");
                                }
                            }
                        }

                        // Example: with one extra handle signalled and neither event set, WaitAny
                        // returns 2 and the caller receives (ScannerMsg)2.
                        int wret = WaitHandle.WaitAny(scannerMutexes.ToArray(), iWait, false);
                        /// Slightly hackish way to distinguish from real message.
                        if ((int)WaitHandle.WaitTimeout == wret)
                            RetVal = ScannerMsg.NoMsg;
                        else
                            RetVal = (ScannerMsg)wret;
                    }
                }
            }
            catch (ArgumentNullException ane)
            {
                Trace(@"...check the agent's Work Method! " + ane.ToString());
                RetVal = ScannerMsg.Abort;
            }
            catch (NotSupportedException nse)
            {
                Trace(@"...check the agent's Work Method! " + nse.ToString());
                RetVal = ScannerMsg.Abort;
            }
            catch (ArgumentOutOfRangeException aoe)
            {
                Trace(@"...check the agent's Work Method! " + aoe.ToString());
                RetVal = ScannerMsg.Abort;
            }
            catch (AbandonedMutexException ame)
            {
                Trace(@"...check the agent's Work Method! " + ame.ToString());
                RetVal = ScannerMsg.Abort;
            }
            catch (ArgumentException ae)
            {
                Trace(@"...check the agent's Work Method! " + ae.ToString());
                RetVal = ScannerMsg.Abort;
            }
            catch (InvalidOperationException ioe)
            {
                Trace(@"...check the agent's Work Method! " + ioe.ToString());
                RetVal = ScannerMsg.Abort;
            }
            finally
            {
                if (scannerMutexes != null)
                {
                    scannerMutexes.Clear();
                    scannerMutexes = null;
                }
            }

            return RetVal;
        }

        #endregion

        #region Abstract methodes

        /// <summary>
        /// Derived scan work. Its return value becomes the result code, with 0 meaning success, and
        /// any exception escaping it is reported as 1.
        /// </summary>
        protected abstract int StartScan(ThreadScannerStartParams startParams);

        #endregion

        #region Helper methodes

        private void OnProcessing(int eventArgs)
        {
            // A snapshot of the delegate, so a concurrent unsubscribe cannot turn it null between
            // the check and the calls.
            GenericEventHandler<ScanResultArgs> _CallbackEvent = myProcessingFinished_Event;

            if (_CallbackEvent != null)
            {
                try
                {
                    foreach (GenericEventHandler<ScanResultArgs> singleHandler in _CallbackEvent.GetInvocationList())
                    {
                        // Each handler is started with BeginInvoke on a thread-pool thread. The
                        // scanner thread therefore does not wait for ScanContextBase's lock and
                        // can end.
                        singleHandler.BeginInvoke(new ScanResultArgs(eventArgs), null, null);
                    }
                }
                catch (ThreadAbortException)
                {
                    // Normal event if thread was aborted.
                }
                catch (ArgumentException ae)
                {
                    Trace(@"...menu handler of ScanContext: " + ae.ToString());
                }
                catch (Exception e)
                {
                    Trace(@"...toplevel handler of ScanContext: " + e.ToString());
                }
            }
        }

        [System.Diagnostics.ConditionalAttribute("DEBUG_OUT")]
        private void Trace(string message)
        {
            // Shows empty brackets until RunScan sets the label. Calls compile only because
            // DEBUG_OUT is defined at the top of this file.
            OutputHelper.WriteLine(@"[" + myLabel + @"]" + " " + message);
        }

        #endregion
    }
}
