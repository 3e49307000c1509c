using System;
using System.Threading;

using Welvetro.MSystemHlp.OS;

namespace App.Scanning {

	internal sealed class ScanDefaults {

		public ScanDefaults() {
		}
	}

	// [SIG-LEVEL : ALL] Requested by ScanWorker
	internal interface IScanEventSink : MInfraIS2Agents.Scan.IThreadScannerSignals {

		// [SIG-LEVEL : ALL] Requested by ScanWorker
		void ReportScanResult(ScanWorker.ScanResult p0);

		// [SIG-LEVEL : ALL] Requested by ScanWorker
		void ReportScanProgress(ScanWorker.ScanProgress p0);
	}

	// [SIG-LEVEL : ALL]
	internal sealed partial class ScanWorker : MInfraIS2Agents.Scan.ThreadScannerBase {

		// [SIG-LEVEL : ALL]
		protected override int StartScan(MInfraIS2Agents.Scan.ThreadScannerStartParams startParams) {

			// [SIG-FLOW-UTILITY-REQUEST]
			SystemErrorCodes RetVal = SystemErrorCodes.Undefined;

			// A startParams that is not a ScanStartArgs gives null here and throws into the
			// general catch.
			try {

				// [SIG-FLOW-COMMENT]
				// Get injected parameters
				ScanStartArgs h = startParams as ScanStartArgs;

				// [SIG-FLOW-METHOD-REQUEST]
				mSignals = h.ScannerSignals as IScanEventSink;

				// ========== [ BEGIN SCAN ] ==========

				{
					ScanBegin();

					bool BRetVal = PreScan();

					// The early return still passes through finally, so ScanEnd runs even when
					// PreScan fails.
					if (BRetVal == false) {

						// [SIG-FLOW-EXIT-POINT]
						return ((int)SystemErrorCodes.GeneralError);
					}
				}

				// ========== [ EXECUTE SCAN ] ==========

				RetVal = ExecuteScan();

			} catch (System.Threading.ThreadAbortException) {

				// Without this the abort is rethrown at the end of the catch; clearing it lets the
				// method return Undefined.
				Thread.ResetAbort();

				// [SIG-FLOW-COMMENT]
				// ***********************************************
				// From here onwards is only informational
				// ***********************************************

				PrintInfoMessage(ErrorMessages.GetResourceString(530));

			} catch (Exception Exc) {

				// RetVal stays Undefined for any caught failure.
				PrintInfoMessage(ErrorMessages.GetResourceString(605) + Exc.ToString());

			} finally {

				// [SIG-FLOW-METHOD-REQUEST]
				ScanEnd();
			}

			// [SIG-FLOW-EXIT-POINT]
			return ((int)RetVal);
		}

	}

}
