#define DEBUGOUT

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents
{
	/// <summary>
	/// A class useful to gain exclusive access to a single object of the database table corresponding
	/// to the serviced class (CMIOB).
	/// </summary>
	/// <seealso cref="DBCMIOBLockObject2{CMIOB}"/>
	/// 
	public static class DBCMIOBTransactions2<CMIOB>
		where CMIOB : CMIOB_BaseOb, new()
	{
		private static Dictionary<string, object> _MapTableObject = new Dictionary<string, object>();
		private static readonly object _MapLocker = new object();

		public static DBCMIOBLockObject2<CMIOB> LockTable(string objectGuid, string caller)
		{
			// A null objectGuid throws here, before the try block.
			string logGuid = objectGuid.ToString();
			int logGuidLen = (logGuid.Length > 10 ? 10 : logGuid.Length);

			DBCMIOBLockObject2<CMIOB> lockObj = null;

			try
			{
				object locker = null;
				lock (_MapLocker)
				{
					// Map entries are never removed, so the map keeps one lock object for each key
					// ever locked.
					if (false == _MapTableObject.ContainsKey(objectGuid))
					{
						locker = new object();
						_MapTableObject[objectGuid] = locker;
					}
					else
					{
						locker = _MapTableObject[objectGuid];
						if (null == locker)
						{
							locker = _MapTableObject[objectGuid] = new object();
						}
					}
				}

				// Waits outside _MapLocker, so a thread blocked on one record does not block other
				// records.
				Monitor.Enter(locker);

				// Returns null when locking fails; callers must check for it.
				lockObj = new DBCMIOBLockObject2<CMIOB>(objectGuid, caller);
			}
			catch (Exception exc)
			{
				TablePrintDebugMsg("Exception " + exc.ToString ());
			}

			return lockObj;
		}

		internal static void ReleaseLock(string objectGuid, string caller)
		{
			string logGuid = objectGuid.ToString();
			int logGuidLen = (logGuid.Length > 10 ? 10 : logGuid.Length);

			try
			{
				object locker;
				lock (_MapLocker)
				{
					// An unknown key throws KeyNotFoundException, which is caught and logged
					// below.
					locker = _MapTableObject[objectGuid];
				}
				if (null != locker)
				{
					Monitor.Exit(locker);
				}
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
