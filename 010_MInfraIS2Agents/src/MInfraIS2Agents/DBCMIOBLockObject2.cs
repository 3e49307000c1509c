using System;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace MInfraIS2Agents
{
	/// <summary>
	/// An object returned by class DBCMIOBTransactions2::LockTable method
	/// </summary>
	/// <seealso cref="DBCMIOBTransactions2{CMIOB}.LockTable"/>
	/// <seealso cref="DBCMIOBTransactions2{CMIOB}.ReleaseLock"/>
	/// 
	public sealed class DBCMIOBLockObject2<CMIOB> : IDisposable
		where CMIOB : CMIOB_BaseOb, new()
	{
		private volatile bool _Disposed = false;
		private string _Caller = string.Empty;
		private string _ObjectGuid = string.Empty;

		internal DBCMIOBLockObject2(string objectGuid, string caller)
		{
			this._Caller = string.Empty;
			// The record key and caller are kept so Dispose can release the same record lock.
			this._ObjectGuid = objectGuid;
			this._Caller = caller;
		}

        public void Dispose()
        {
            // Must run on the thread that took the lock, because the record lock is also a
            // Monitor.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		private void Dispose(bool disposing)
		{
			if (false == _Disposed)
				DBCMIOBTransactions2<CMIOB>.ReleaseLock(_ObjectGuid, _Caller);
			_Disposed = true;
		}

        ~DBCMIOBLockObject2()
		{
			// Runs on the finalizer thread, where releasing the Monitor fails and is only logged.
			Dispose(false);
		}
	}
}
