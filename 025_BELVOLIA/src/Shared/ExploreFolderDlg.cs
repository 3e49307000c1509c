/*
 * Shows a cancellable progress dialog while a separate thread searches for a folder, then opens
 * that folder in the shell and shows any failure in the dialog. ExploreFolder checks the
 * parameters, wraps them in a settings object and hands it to DlgProgressWorkerThread through the
 * dialog. The worker starts the search thread and polls a ManualResetEvent every 500 ms. The
 * search thread stores its result code under thLock and sets that event. The final code goes back
 * into the shared settings object, which ExploreFolder returns.
 */
#define DEBUGOUT

using System;
using System.Windows;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

using DlgMisc;
using Welvetro.MSystemHlp.Library;
using Welvetro.MSystemHlp.OS;
using MVShared.MView.Helper;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Process;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Entry point for showing a folder; all state for one call lives in an
    /// ExploreFolderDlgSettings instance.
    /// </summary>
    internal static class ExploreFolderDlg
    {
        /// <summary>
        /// Returns ERROR_INVALID_PARAMETER for a null parameter or an empty Path. The dialog is
        /// created and given its owner before that check. Otherwise it returns the code the worker
        /// leaves in _EC.
        /// </summary>
        public static SystemErrorCodes ExploreFolder(Window Owner, ExploreFolderDlgParams param)
        {
            DlgTProgress dlg = new DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlg, Owner);

            if (param == null) { return SystemErrorCodes.ERROR_INVALID_PARAMETER; }
            if (string.IsNullOrEmpty(param.Path)) { return SystemErrorCodes.ERROR_INVALID_PARAMETER; }

            string dbText = "ExploreFolder(" + param.Path + ", " + param.FindTimoutSec.ToString() + ")";
            ExploreFolderDlg.Debugout(dbText);

            dlg.Title = param.DlgTitle;
            dlg.DialogText = param.DlgText;
            dlg.CancelAllowed = true;

            ExploreFolderDlgSettings Params = new ExploreFolderDlgSettings();
            Params._EC = SystemErrorCodes.ERROR_SUCCESS;
            Params._Params = param;

            // This runs after param is stored in Params._Params, so the worker sees the change; it
            // also changes the caller's object. Example: 0 becomes 5, which gives 10 polls of 500
            // ms.
            if (param.FindTimoutSec == 0) { param.FindTimoutSec = 5; }

            // The outcome is taken from Params._EC, which the worker writes, not from dlgRet.
            var dlgRet = dlg.RunWorkerThread(Params, DlgProgressWorkerThread);
            if (dlg != null) { dlg = null; }

            ExploreFolderDlg.Debugout("ExploreFolder(" + param.Path + ") ret => " + Params._EC.ToString());
            return Params._EC;
        }


        /// <summary>
        /// Shared between the worker and the search thread. The worker creates thLock and _EvtFound
        /// before starting that thread. _EC starts as ERROR_SUCCESS.
        /// </summary>
        private class ExploreFolderDlgSettings : DlgProgressSettings
        {
            public object thLock;
            public SystemErrorCodes _EC;
            public ExploreFolderDlgParams _Params;
            public ManualResetEvent _EvtFound;
        }
        private static void DlgProgressWorkerThread(Object sender, DoWorkEventArgs e)
        {
            ExploreFolderDlg.Debugout("DlgProgressWorkerThread(" + sender.ToString() + e.ToString() + ") Entry");
            // Exceptions are only logged, so ExploreFolder then returns whatever _EC held at that
            // point, which may still be ERROR_SUCCESS.
            try
            {
                BackgroundWorker worker = (BackgroundWorker)sender;

                ExploreFolderDlgSettings args = (ExploreFolderDlgSettings)e.Argument;
                ExploreFolderDlg.Debugout("ExploreFolder(" + args._Params.Path + ") search for folder...");

                // The first entry of DlgProgressTexts replaces this default only if it is non-null
                // and non-empty.
                string dlgProgressText = "Suche Ordner...";
                if (args._Params.DlgProgressTexts != null)
                {
                    if (args._Params.DlgProgressTexts.Length > 0)
                    {
                        if (!string.IsNullOrEmpty(args._Params.DlgProgressTexts[0])) { dlgProgressText = args._Params.DlgProgressTexts[0]; }
                    }
                }
                worker.ReportProgress(Int32.MinValue, dlgProgressText);

                args.thLock = new object();
                args._EvtFound = new ManualResetEvent(false);

                Thread thExploreFindFolder = new Thread(new ParameterizedThreadStart((threadParams) =>
                {
                    ExploreFolderDlg.Debugout("thExploreFindFolder(" + args._Params.Path + ") Entry");
                    
                    var tmpEC = ExplorerHelper.ExploreFindFolder(args._Params.Path);
                    // The result is stored and the event set under one lock, so once the event is
                    // seen, _EC already holds the search result.
                    lock (args.thLock)
                    {
                        args._EC = tmpEC;
                        args._EvtFound.Set();
                    }
                    ExploreFolderDlg.Debugout("thExploreFindFolder(" + args._Params.Path + ") Exit");
                }));
                // As a background thread it does not keep the process alive if it hangs.
                thExploreFindFolder.IsBackground = true;
                thExploreFindFolder.Name = "ExploreFindFolder";
                thExploreFindFolder.Start();
                
                // Wait for the search, polling twice a second
                int timoutCount = args._Params.FindTimoutSec * 2;
                // Ends on the signal, on cancellation, or when the count runs out. Example:
                // FindTimoutSec 5 gives 10 waits, about 5 s.
                while (timoutCount > 0)
                {
                    bool bFound;
                    lock (args.thLock) { bFound = args._EvtFound.WaitOne(500, false); }
                    if (bFound) { break; }
                    if (worker.CancellationPending) { break; }
                    --timoutCount;
                }
                if (!worker.CancellationPending)
                {
                    SystemErrorCodes tmpEC;
                    lock (args.thLock) { tmpEC = args._EC; }
                    // The short second wait catches a signal that came after the last poll. The
                    // folder is opened only if the search also reported success.
                    if (args._EvtFound.WaitOne(5, false) && tmpEC == SystemErrorCodes.ERROR_SUCCESS)
                    {
                        worker.ReportProgress(Int32.MinValue, "Öffne Explorer...");
                        tmpEC = ExplorerHelper.ExploreOpenFolder(args._Params.Path);

                        // Wait for shell finding the file
                        bool ret = args._EvtFound.Reset();
                        int i = 4;
                        while (i > 0)
                        {
                            if (!args._EvtFound.WaitOne(500, false))
                            {
                                if (worker.CancellationPending) { break; }
                                --i;
                            }
                            else { break; }
                        }
                    }
                    else
                    {
                        // A search error code is kept; only a success that came too late is turned
                        // into WAIT_TIMEOUT.
                        if (tmpEC == SystemErrorCodes.ERROR_SUCCESS)
                        {
                            tmpEC = SystemErrorCodes.WAIT_TIMEOUT;
                        }
                        ExploreFolderDlg.Debugout("ExploreFolder(" + args._Params.Path + ") Timeout");
                        thExploreFindFolder.Abort();
                    }
                    // Written back under the lock so ExploreFolder returns this code.
                    lock (args.thLock) { args._EC = tmpEC; }

                    // Report ret
                    if (tmpEC != SystemErrorCodes.ERROR_SUCCESS)
                    {
                        ExploreFolderDlg.Debugout("ExploreFolder() => ERROR: " + tmpEC.ToString());
                        string dialogText;
                        // ERROR_FILE_NOT_FOUND is shown as an unsupported operating system. Every
                        // other code except WAIT_TIMEOUT gets the generic error text.
                        switch (tmpEC)
                        {
                            case SystemErrorCodes.WAIT_TIMEOUT:
                                dialogText = "TIMEOUT! Ordner nicht gefunden";
                                break;
                            case SystemErrorCodes.ERROR_FILE_NOT_FOUND:
                                dialogText = "Dieses Betriebssystem wird nicht unterstützt!";
                                break;
                            case SystemErrorCodes.ERROR_INVALID_FUNCTION:
                            default:
                                dialogText = "Ein Fehler ist aufgetreten!";
                                break;

                        }
                        worker.ReportProgress(Int32.MinValue, dialogText);
                        const int waitFactor = 500;

                        // Give the user some time to read the dialog
                        int count = 6;
                        // Six sleeps of 500 ms keep the message up for about 3 s, unless the user
                        // cancels.
                        while (count > 0)
                        {
                            Thread.Sleep(waitFactor);
                            if (worker.CancellationPending) { break; }
                            --count;
                        }
                    }
                }
                if (worker.CancellationPending) { return; } // Worker wasn't finished in time, just get out now
            }
            catch (Exception exc) { ExploreFolderDlg.Debugout("File explore failed: " + exc.ToString()); }
        }

        /// <summary>
        /// Calls to this method are compiled only while DEBUGOUT is defined, as it is at the top.
        /// </summary>
        [Conditional("DEBUGOUT")]
        private static void Debugout(string str) { OutputHelper.WriteLine("ExploreFolderDlg => " + str); }
    }
    /// <summary>
    /// Created through the Params factories, which fill in German dialog texts and a 5 s search
    /// timeout.
    /// </summary>
    public class ExploreFolderDlgParams
    {
        public string Path;
        public int FindTimoutSec;
        public string DlgTitle;
        public string DlgText;
        public string[] DlgProgressTexts;
        public static ExploreFolderDlgParams Params(string Path)
        {
            ExploreFolderDlgParams _retVal = new ExploreFolderDlgParams();
            _retVal.Path = Path;
            _retVal.FindTimoutSec = 5;
            _retVal.DlgTitle = string.Empty;
            _retVal.DlgText = "Das Verzeichnis wird im Explorer geöffnet...";
            _retVal.DlgProgressTexts = new string[1];
            _retVal.DlgProgressTexts[0] = "Suche Ordner...";
            return _retVal;
        }
        /// <summary>
        /// A findTimoutSec of 0 keeps the default of 5 seconds.
        /// </summary>
        public static ExploreFolderDlgParams Params(string Path, int findTimoutSec)
        {
            ExploreFolderDlgParams _retVal = Params(Path);
            if (findTimoutSec != 0) { _retVal.FindTimoutSec = findTimoutSec; }
            return _retVal;
        }
    }

}
