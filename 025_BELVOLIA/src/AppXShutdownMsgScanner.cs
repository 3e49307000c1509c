/*
 * Listens on a background thread for a machine-wide named event and, when another process sets it,
 * closes the application's windows through the UI dispatcher and then shuts the application down.
 * StartShutdownMsgScanner launches the thread running WaitForShutdownMsg. That thread posts
 * window-closing work to the dispatcher, counts successful closes in a field shared with those
 * posted callbacks, and posts the shutdown once enough windows have closed. Defining DEBUGOUT here
 * keeps the Debugout trace calls compiled in.
 */
#define DEBUGOUT

using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Diagnostics;

using MVShared.Model;
using Welvetro.MSystemHlp;
using System.Windows.Threading;

namespace BELVOLIA
{
    public class AppXShutdownMsgScanner
    {
        #region Variables

        /// <summary>
        /// The Global\ prefix puts the event in the global kernel namespace, so processes in other
        /// sessions can open it by this name.
        /// </summary>
        const string strNMShutdownMtxName = "Global\\NetzmanagerShutdownMtx";

        ITAHMAppModelMain _lorravexAppModelMain;
        Dispatcher _dispatcher;

        /// <summary>
        /// Incremented on the dispatcher thread by each posted close that reports success, and
        /// compared against _lastWindowCloseSuccessCount after every sleep.
        /// </summary>
        short _lastWindowClosedCount = 0;
        /// <summary>
        /// Milliseconds the scanner sleeps after each close request, giving the dispatcher time to
        /// run it.
        /// </summary>
        short _windowCloseTimeout = 1000;
        /// <summary>
        /// The count must exceed this value, so four successful closes are needed before the
        /// shutdown is posted.
        /// </summary>
        short _lastWindowCloseSuccessCount = 3;

        #endregion Variables 

        #region Constructors

        /// <summary>
        /// Both arguments are required; a null one throws NullReferenceException.
        /// </summary>
        public AppXShutdownMsgScanner(ITAHMAppModelMain lorravexAppModelMain, Dispatcher dispatcher)
        {
            if (dispatcher == null)
                throw new NullReferenceException("Dispatcher ptr is null (AppXShutdownMsgScanner)");
            _dispatcher = dispatcher;

            if (lorravexAppModelMain == null)
                throw new NullReferenceException("LORRAVEXAppModelMain ptr is null (AppXShutdownMsgScanner)");
            _lorravexAppModelMain = lorravexAppModelMain;
        }

        #endregion Constructors

        #region Methods

        public void StartShutdownMsgScanner()
        {
            Thread scannerThread = new Thread(new ThreadStart(WaitForShutdownMsg));
            scannerThread.Name = "NetzmanagerShutdownMsgWaiter";
            // A background thread does not keep the process alive, so the endless wait does not
            // block exit.
            scannerThread.IsBackground = true;
            scannerThread.Start();
        }

        private void WaitForShutdownMsg()
        {
            try
            {
                EventWaitHandleSecurity aSecurity = new EventWaitHandleSecurity();
                // Grants Everyone Modify rights so that other processes can open and set the
                // event.
                EventWaitHandleAccessRule aRule = new EventWaitHandleAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), EventWaitHandleRights.Modify, AccessControlType.Allow);
                aSecurity.AddAccessRule(aRule);
                bool createdNew = false;
                // Opens the event if it already exists, otherwise creates it unsignaled; AutoReset
                // makes each Set release a single wait and then reset.
                EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, strNMShutdownMtxName, out createdNew, aSecurity);
                while (true)
                {
                    // Times out every 10 seconds and simply waits again, so the loop never ends on
                    // its own.
                    if (waitHandle.WaitOne(10000))
                    {
                        Debugout("Shutdown msg from AppX received");

                        bool closedWinSuccess = false;

                        // At most 20 rounds of about one second each. For example, if every close
                        // succeeds, the count passes 3 in the fourth round, about four seconds
                        // after the signal.
                        for (int i = 0; i < 20; i++)
                        {
                            // BeginInvoke returns at once, so the close runs later on the UI
                            // thread while this thread sleeps.
                            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(
                            delegate
                            {
                                Debugout("Try to close top windows");
                                bool windowClosed = _lorravexAppModelMain.CloseAllTopWindowsBeneathActiveWindow();
                                if (windowClosed == true)
                                {
                                    Debugout("Close Top Window " + _lastWindowClosedCount);
                                    _lastWindowClosedCount++;
                                }
                                return null;
                            }), null);

                            Debugout("Sleep again " + _windowCloseTimeout);

                            Thread.Sleep(_windowCloseTimeout);

                            if (_lastWindowClosedCount > _lastWindowCloseSuccessCount)
                            {
                                closedWinSuccess = true;
                                _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(
                                    delegate
                                    {
                                        Debugout("BeginInvoke shutdown Main Window");
                                        _lorravexAppModelMain.ShutdownAppWithoutDisconnectingEstablishedConnections(0);
                                        return null;
                                    }), null);
                                break;
                            }

                        }

                        // After 20 rounds without enough successful closes, no shutdown is posted
                        // and the scanner goes back to waiting.
                        if(closedWinSuccess == true)
                            continue;

                        Debugout("Prob closing Window");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and ends the scanner thread, so no later signal is
                // handled.
                Debugout("Error wait for shutdown Msg " + ex.ToString());
            }

        }

        /// <summary>
        /// Conditional drops every call to this method unless DEBUGOUT is defined where the call is
        /// compiled.
        /// </summary>
        [Conditional("DEBUGOUT")]
        private void Debugout(string str)
        {
            OutputHelper.WriteLine("AppX-ShutdownMsgScanner " + str);
        }

        #endregion Methods
    }
}
