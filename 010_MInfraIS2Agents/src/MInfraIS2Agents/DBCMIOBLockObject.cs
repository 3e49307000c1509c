#define DEBUGOUT

using System;
using System.Diagnostics;
using System.Threading;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents
{
	/// <summary>
	/// An object returned by class DBCMIOBTransactions::LockTable method
	/// </summary>
	/// <seealso cref="DBCMIOBTransactions{CMIOB}.LockTable"/>
	/// <seealso cref="DBCMIOBTransactions{CMIOB}.ExitMonitor"/>
	/// 
	public sealed class DBCMIOBLockObject<CMIOB> : IDisposable
		where CMIOB : CMIOB_BaseOb, new()
	{
		private volatile bool _Disposed = false;
		private string _Caller = string.Empty;

		internal DBCMIOBLockObject(string caller)
		{
			// Releases the table lock once, on Dispose or finalization.
			this._Caller = string.Empty;
			this._Caller = caller;
		}

        public void Dispose()
        {
            // Monitor locks belong to a thread, so Dispose must run on the thread that called
            // LockTable. Exit from any other thread fails and is only logged.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		private void Dispose(bool disposing)
		{
			if (false == _Disposed)
				DBCMIOBTransactions<CMIOB>.ExitMonitor(_Caller);
			_Disposed = true;
		}

        ~DBCMIOBLockObject()
		{
			// Runs on the finalizer thread, where Monitor.Exit cannot release the lock; it only
			// logs the failure.
			Dispose(false);
		}
	}

	/// <summary>
	/// A class useful to gain exclusive access to the database table corresponding
	/// to the serviced class (CMIOB).
	/// </summary>
	/// <seealso cref="DBCMIOBLockObject{CMIOB}"/>
	/// 
	public static class DBCMIOBTransactions<CMIOB>
		where CMIOB : CMIOB_BaseOb, new()
	{
		private static object _Locker = new object();

        /// <summary>
        /// Lock the database to be sure that only one thread can access it
        /// </summary>
        /// <returns>The lock object, or null in case of error</returns>
        /// <seealso cref="DBCMIOBLockObject{CMIOB}"/>
		/// <seealso cref="ExitMonitor"/>
		public static DBCMIOBLockObject<CMIOB> LockTable(string caller)
		{
			// Returns null when taking the lock fails, so callers must check for null before using
			// the result.
			DBCMIOBLockObject<CMIOB> lockObj = null;

			try
			{
				// One lock exists for each CMIOB type, because static fields are separate for each
				// closed generic type. The same thread can enter it again, and each entry needs
				// its own release.
				Monitor.Enter(_Locker);


				lockObj = new DBCMIOBLockObject<CMIOB>(caller);
			}
			catch (Exception exc)
			{
				TablePrintDebugMsg("Exception " + exc.ToString ());
			}

			return lockObj;
		}

		internal static void ExitMonitor(string caller)
		{
			try
			{
				Monitor.Exit(_Locker);
			}
			catch (Exception exc)
			{
				TablePrintDebugMsg("Exception " + exc.ToString ());
			}
		}

		#region Debug methods
		[Conditional("DEBUGOUT")]
		private static void TablePrintDebugMsg(string message)
		{
			string logInfo = typeof(CMIOB).ToString();
			// The log shows at most the last 10 characters of the type name, for example
			// "OB_Adapter" from "CMIOB_Adapter".
			int logSliceLen = (logInfo.Length > 10 ? 10 : logInfo.Length);

            OutputHelper.WriteLine(string.Format("class={0} -> {1}", logInfo.Substring(logInfo.Length - logSliceLen, logSliceLen), message));
		}

		[Conditional("EXT_DEBUGOUT")]
		private static void TablePrintExtDebugMsg(string message)
		{
			string logInfo = typeof(CMIOB).ToString();
			int logSliceLen = (logInfo.Length > 10 ? 10 : logInfo.Length);

			OutputHelper.WriteLine(string.Format("class={0} -> {1}", logInfo.Substring(logInfo.Length - logSliceLen, logSliceLen), message));
		}
		#endregion
	}
}
