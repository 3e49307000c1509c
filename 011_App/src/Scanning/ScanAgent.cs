/*
 * Runs one scan on the scanner thread, preparing a buffer and scanning the system network, and
 * returns a system error code as an int. Exceptions and thread aborts are logged, not rethrown.
 */
#define DEBUGOUT


using System;
using System.Threading;

namespace Scanning
{

  internal sealed partial class ScanAgent : MInfraIS2Agents.Scan.ThreadScannerBase
  {
    #region Private Methods


    protected override int StartScan(MInfraIS2Agents.Scan.ThreadScannerStartParams startParams)
    {
      Welvetro.MSystemHlp.OS.SystemErrorCodes result = Welvetro.MSystemHlp.OS.SystemErrorCodes.Undefined;

      try
      {
        ScanStartParams sParam = startParams as ScanStartParams;
        this.ScannerSignals = sParam.ScannerSignals as ScanSignals;

        endScan = new ManualResetEvent(false);

        CheckSettings();           //check if log is needed

        if (!PrepareScan())       //Create Buffer
        {
          result = Welvetro.MSystemHlp.OS.SystemErrorCodes.InitFailed;
          return (int)result;
        }
        result = ScanSystemNetwork();   
      }
      catch (ThreadAbortException)
      {
        // Cancels the pending abort so the method can still log and return normally.
        Thread.ResetAbort();
        DbgLog(ErrorMessages.scannerAborted);
      }
      catch (Exception exc)
      {
        DbgLog(ErrorMessages.exception + exc.ToString());
      }
      finally
      {
        // Runs on every exit path, including the early InitFailed return.
        LogScan();
        
        if (endScan != null)
          endScan.Close();
        endScan = null;
      }

      // Still Undefined if an exception was caught before the scan returned.
      return (int)result;
    }//StartScan

    #endregion


  }
}
