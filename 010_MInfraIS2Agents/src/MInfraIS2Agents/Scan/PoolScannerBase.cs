#define DEBUG_OUT

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using AgentInternals;

namespace MInfraIS2Agents.Scan
{
	#region Public classes or data definitions

	/// <summary>
	/// A class used as base for pool scanner classes.
	/// </summary>
	/// 
	public abstract class PoolScannerBase
	{
		#region Private objects
		/// <summary>
		/// Left null until RunScan runs; the helpers below treat a null value as an abort.
		/// </summary>
		private IThreadSyncHandles _Signals = null;
		private string _WorkerId;
		private IPoolScannerSignals _Agent = null;
		#endregion

		#region Protected classes and internal data definitions
		/// <summary>
		/// The values of Abort and CommandReceived are the handle indexes WaitForMessage passes to
		/// WaitAny, so they must keep that order.
		/// </summary>
		protected enum ScannerMsg
		{
			NoMsg = -1,
			Abort = 0,
			CommandReceived = 1
		}
		#endregion

		#region Public properties
		#region Protected properties
		/// <summary>
		/// Set only from the start parameters in RunScan, so it is null before that and in any
		/// earlier debug output.
		/// </summary>
		protected string WorkerId { get { return _WorkerId; }
			private set { _WorkerId = value;} }
		protected IPoolScannerSignals Agent { get { return _Agent; }
			private set { _Agent = value;} }
		#endregion
		#endregion

		#region Constructors/Destructors
		#region Class PoolScannerBase
		/// <summary>
		/// Class constructor of PoolScannerBase
		/// </summary>
		/// <seealso cref="RunScan"/>
		protected PoolScannerBase()
		{
		}
		#endregion

		#endregion
		#region Methods
		#region Public methods
		internal event GenericEventHandler<PoolScannerBase.MessageEventArgs> MessageReceived;

		#region Abstract methods definitions
		/// <summary>
		/// Runs on the worker thread. The returned value is passed to MessageReceived as the stop
		/// code after the finished signal is set.
		/// </summary>
		protected abstract Int32 StartScan(PoolScannerStartParams startParams);
		#endregion
		#endregion

		#region Protected methods
		#region OnMessageReceived
		/// <summary>
		/// Subscribers run on a thread-pool thread through the delegate's BeginInvoke, so the
		/// worker never waits for them and their exceptions do not reach this method.
		/// </summary>
		private void OnMessageReceived(Int32 messageId)
		{
			GenericEventHandler<PoolScannerBase.MessageEventArgs> handler = MessageReceived;

			if (null != handler)
			{
				try
				{
					foreach (GenericEventHandler<PoolScannerBase.MessageEventArgs> singleHandler in handler.GetInvocationList())
					{
						singleHandler.BeginInvoke(new PoolScannerBase.MessageEventArgs(messageId), null, null);
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (ArgumentException exp)
				{
					PrintDebugMsg("Exception: " + exp.ToString());
				}
				catch (Exception exp)
				{
					PrintDebugMsg("Exception: " + exp.ToString());
				}
			}
		}
		#endregion

		#region RunScan
		/// <summary>
		/// Thread entry point. It always tries to set the finished signal and raise
		/// MessageReceived, even when StartScan throws or the thread is aborted.
		/// </summary>
		internal void RunScan(object startParams)
		{
			// Stays 1 when StartScan throws or the thread is aborted before it returns.
			Int32 sucStop = 1;

			try
			{
				PoolScannerStartParams scanParams = startParams as PoolScannerStartParams;

				this._WorkerId = scanParams.WorkerId;
				this._Agent = scanParams.ScannerSignals;
				this._Signals = scanParams.ScannerSignalsInternal;

				PrintDebugMsg("Staring agent");

				//Let the programmer define tasks to perform
				sucStop = StartScan(scanParams);
			}
			catch (ThreadAbortException)
			{
				// Cancels the abort so the finished signal and the stop message below still run on
				// this thread.
				Thread.ResetAbort();
			}
			catch (Exception exp)
			{
				PrintDebugMsg("Exception: " + exp.ToString());
			}

			if (null != this._Signals)
			{
				AutoResetEvent mutexFinished = this._Signals.WorkFinishedMutex();
				if (null != mutexFinished)
				{
					mutexFinished.Set();
				}
				else
				{
					PrintDebugMsg("null != this._Signals");
				}
			}
			else
			{
				PrintDebugMsg("null != (_Signals");
			}

			OnMessageReceived(sucStop);

			PrintDebugMsg("Stopping agent");
		}

		#endregion

		#region PeekAbortMessage
		/// <summary>
		/// Returns true on an abort signal, when the signals are missing, or when the wait fails;
		/// callers should stop on true.
		/// </summary>
		protected bool PeekAbortMessage()
		{
			bool bMsg = false;

			try
			{
				if (null == this._Signals)
				{
					PrintDebugMsg("null == this._Signals");
					bMsg = true;
					return bMsg;
				}

				AutoResetEvent mutex = this._Signals.AbortMutex();

				if (null == mutex)
				{
					PrintDebugMsg("null == mutex");
					bMsg = true;
					return bMsg;
				}


				// A zero timeout only polls. On an AutoResetEvent, a successful wait also clears
				// the signal.
				if (mutex.WaitOne(0, false))
				{
					PrintDebugMsg("Abort message found");

					bMsg = true;

					// Sets the event again so later polls and WaitForMessage still see the abort.
					mutex.Set();
				}
			}
			catch (ArgumentOutOfRangeException exp)
			{
				PrintDebugMsg("Exception: " + exp.ToString());
				bMsg = true;
			}
			catch (System.Threading.AbandonedMutexException exp)
			{
				PrintDebugMsg("Exception: " + exp.ToString());
				bMsg = true;
			}
			catch (System.InvalidOperationException exp)
			{
				PrintDebugMsg("Exception: " + exp.ToString());
				bMsg = true;
			}

			return bMsg;
		}
		#endregion

		#region WaitForMessage
		/// <summary>
		/// Waits up to iWait milliseconds on abort, refresh and any extra handles. Missing signals
		/// or a failed wait give Abort.
		/// </summary>
		protected ScannerMsg WaitForMessage(int iWait, WaitHandle[] mutexList)
		{
			ScannerMsg retMsg = ScannerMsg.NoMsg;
			List<WaitHandle> waitHandles = null;

			try
			{
				if (null == this._Signals)
				{
					PrintDebugMsg("null == this._Signals");
					retMsg = ScannerMsg.Abort;
					return retMsg;
				}

				waitHandles = new List<WaitHandle>();

				AutoResetEvent mutexAbort = this._Signals.AbortMutex();
				AutoResetEvent mutexQueuedCommands = this._Signals.ForceRefreshMutex();
				
				if (null == mutexAbort
					|| null == mutexQueuedCommands)
				{
					PrintDebugMsg("null == mutexAbort");
					retMsg = ScannerMsg.Abort;
					return retMsg;
				}

				// The abort handle must stay at index 0 and the refresh handle at index 1 to match
				// ScannerMsg.
				waitHandles.Add(mutexAbort);
				waitHandles.Add(mutexQueuedCommands);

				if (null != mutexList)
				{
					foreach (WaitHandle mutex in mutexList)
					{
						if (null == mutex)
						{
							PrintDebugMsg("null == mutex2");
							continue;
						}

						// Null entries are skipped, so with no nulls the Nth extra handle is
						// returned as the ScannerMsg value N + 2. WaitAny accepts at most 64
						// handles.
						waitHandles.Add(mutex);
					}
				}

				Int32 possibleAction = WaitHandle.WaitAny(waitHandles.ToArray(), iWait, false);

				// On a timeout the result is NoMsg, not an index.
				if (WaitHandle.WaitTimeout == possibleAction)
				{
					retMsg = ScannerMsg.NoMsg;
				}
				else
				{
					// When several handles are signaled, WaitAny returns the lowest index, so
					// abort takes priority.
					retMsg = (ScannerMsg)possibleAction;
				}
			}
			catch (ArgumentNullException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}
			catch (NotSupportedException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}
			catch (ArgumentOutOfRangeException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}
			catch (System.Threading.AbandonedMutexException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}
			catch (ArgumentException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}
			catch (InvalidOperationException exp)
			{
				PrintDebugMsg("Exception " + exp.ToString());
				retMsg = ScannerMsg.Abort;
			}

			finally
			{
				if (null != waitHandles)
				{
					waitHandles.Clear();
					waitHandles = null;
				}
			}

			return retMsg;
		}
		#endregion

		#region PullQueuedCommands
		/// <summary>
		/// Returns null when no signals are set; otherwise returns whatever PendingItems returns.
		/// </summary>
		protected List<object> PullQueuedCommands()
		{
			List<object> lstCommands = null;

			if (null == this._Signals)
			{
				PrintDebugMsg("null == this._Signals");
				return lstCommands;
			}

			lstCommands = this._Signals.PendingItems();

			return lstCommands;
		}
		#endregion
		#endregion

		#region Internal classes
		internal sealed class MessageEventArgs : EventArgs
		{
			internal readonly Int32 MessageId;

			internal MessageEventArgs(Int32 messageId)
			{
				this.MessageId = messageId;
			}
		}
		#endregion

		#region Debug functions
		[Conditional("DEBUG_OUT")]
		private void PrintDebugMsg(string message)
		{
			OutputHelper.WriteLine("CMIOBInfraIS2Scan::" + WorkerId +":" + message);
		}
		#endregion
		#endregion
	}
	#endregion

	#region Public classes or data definitions
	/// <summary>
	/// WorkerId and the internal signals are set by the owning code after construction; RunScan
	/// reads both.
	/// </summary>
	public class PoolScannerStartParams
	{
		private string _WorkerId;
		private IThreadSyncHandles _ScannerSignals = null;

		internal string WorkerId { get { return _WorkerId; }
			set { _WorkerId = value;} }
		public readonly IPoolScannerSignals ScannerSignals;

		public PoolScannerStartParams(
			IPoolScannerSignals scannerSignals
			)
		{
			this.ScannerSignals = scannerSignals;
		}

		internal IThreadSyncHandles ScannerSignalsInternal { get { return _ScannerSignals; }
			set { _ScannerSignals = value;} }
	}
	#endregion
}
