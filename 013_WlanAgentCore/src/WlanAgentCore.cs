/*
 * Hosts a WLAN scanning agent behind a per-session WCF service, AgentWLanIF, which runs its
 * base-class state check, registers the caller's callback and then hands the call to a WlanAgent
 * it created for that session. WlanAgent holds the session's interface GUID, adapter and profile
 * names, events, timers and worker thread, each shared value behind its own lock or marked
 * volatile, and Dispose stops the timers and worker before releasing references. WlanScanner takes
 * its session id and events from an IWlanAgentCore and publishes results through four events.
 * ResourceLoader reads one embedded resource into a byte array when the type is first used, and
 * NativeMethods declares kernel32 and user32 imports with delegates to bind exports looked up by
 * name. Defining EXTENDED_DEBUGOUT keeps calls to the Conditional WriteDebugOutput(string) in this
 * file compiled in.
 */
#define EXTENDED_DEBUGOUT

namespace WlanAgentCore
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Threading;

	using Welvetro.MInfraIS2;
	using Welvetro.MInfraIS2.Info;
	using Welvetro.MSystemHlp;
	using Welvetro.MSystemHlp.Container;
	using Welvetro.MSystemHlp.OS;
	using Welvetro.MSystemHlp.WLAN;
	using MInfraIS2Agents;

	internal sealed partial class WlanScanner
	{
		/// <summary>
		/// Takes its short session id from the core and cuts it to at most 20 characters, so a
		/// 25-character id keeps characters 0 to 19; a null id stays null.
		/// </summary>
		internal WlanScanner(IWlanAgentCore agentCore)
		{
			this.agentCore = agentCore;
			// The scanner starts in Scanning, not Idle, as soon as it is constructed.
			this.scanState = WlanScanState.Scanning;
			this.shortSessionId = agentCore.GetShortSessionId();
			if (this.shortSessionId != null)
			{
				if (this.shortSessionId.Length > 20)
				{
					this.shortSessionId = this.shortSessionId.Substring(0, 20);
				}
			}
		}

		/// <summary>
		/// In decimal the delays are 0, 5000, 7500, 10000, 12500 and 15000, rising by 2500 after
		/// the first nonzero entry.
		/// </summary>
		private int[] scanDelays = new int[] { 0, 5000, 0x1d4c, 0x2710, 0x30d4, 0x3a98 };
		/// <summary>
		/// In decimal the timeouts are 0, 34000, 43000, 52000, 61000 and 70000, rising by 9000;
		/// like the delays, the array has six entries and index 0 holds 0.
		/// </summary>
		private int[] scanTimeouts = new int[] { 0, 0x84d0, 0xa7f8, 0xcb20, 0xee48, 0x11170 };
		private WlanScanState scanState;
		private AutoResetEvent[] signalEvents;
		private WlanApiHelper wlanApi;
		private IWlanAgentCore agentCore;
		private string shortSessionId;
		private bool isActive;

		/// <summary>
		/// Subscribers receive the failing SystemErrorCodes value wrapped in ErrorEventArgs.
		/// </summary>
		internal event GenericEventHandler<ErrorEventArgs> ErrorOccurred;
		/// <summary>
		/// Carries both BSSID list forms together with a flag saying whether there were results.
		/// </summary>
		internal event GenericEventHandler<BssidListEventArgs> BssidListReceived;
		internal event GenericEventHandler<ProfileListEventArgs> ProfilesReceived;
		internal event GenericEventHandler<ConnectionEventArgs> ConnectionChanged;

		private enum WlanScanState
		{
			Idle = 0,
			Scanning = 1
		}

		internal sealed class ErrorEventArgs : EventArgs
		{
			internal readonly SystemErrorCodes ErrorCode;

			internal ErrorEventArgs(SystemErrorCodes errorCode)
			{
				this.ErrorCode = errorCode;
			}
		}

		internal sealed class BssidListEventArgs : EventArgs
		{
			internal readonly bool HasResults;
			internal readonly NdisBssidEntryEx[] NdisBssids;
			internal readonly WlanBssidEntryEx[] WlanBssids;

			internal BssidListEventArgs(bool hasResults, NdisBssidEntryEx[] ndisBssids, WlanBssidEntryEx[] wlanBssids)
			{
				this.HasResults = hasResults;
				this.NdisBssids = ndisBssids;
				this.WlanBssids = wlanBssids;
			}
		}

		internal sealed class ProfileListEventArgs : EventArgs
		{
			internal readonly WLanProfileEx[] Profiles;

			internal ProfileListEventArgs(WLanProfileEx[] profiles)
			{
				this.Profiles = profiles;
			}
		}

		internal sealed class ConnectionEventArgs : EventArgs
		{
			/// <summary>
			/// Nullable, so a handler may receive a ConnectionEventArgs without attributes.
			/// </summary>
			internal readonly WlanConnectionAttributes? ConnectionAttributes;

			internal ConnectionEventArgs(WlanConnectionAttributes? connectionAttributes)
			{
				this.ConnectionAttributes = connectionAttributes;
			}
		}

		private enum WlanScannerMsg
		{
			Abort = 0,
			ForceRefresh = 1,
			NoMsg = 2
		}
	}

	internal sealed partial class ResourceLoader
	{
		internal static readonly byte[] ResourceBytes;

		/// <summary>
		/// Runs once, before the first use of ResourceLoader; the resource name is the assembly's
		/// simple name written twice in a row.
		/// </summary>
		static ResourceLoader()
		{
			if (ResourceBytes == null)
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(executingAssembly.GetName().Name + executingAssembly.GetName().Name);
				ResourceBytes = StreamUtil.bq(manifestResourceStream);
			}
		}
	}

	internal sealed partial class StreamUtil
	{
	}

	internal sealed partial class WlanAgent : IWlanAgentCore, IDisposable
	{
		/// <summary>
		/// Field initializers run before this body, so dbWorker already exists when it is stored as
		/// the database interface.
		/// </summary>
		internal WlanAgent(IAgentBaseMainProtected<IAgentWLanCallback> callingAgent)
		{
			this.callingAgent = callingAgent;
			this.shortSessionId = this.callingAgent.GetShortSessionID();
			this.database = this.dbWorker;
			this.callingAgent.SetCapabilities(CapabilitiesFlags.None);
			// The base agent is told that this agent declares no capabilities and is given an
			// abort timeout of 500.
			this.callingAgent.SetAbortTimeout(500);
		}

		/// <summary>
		/// Two minutes.
		/// </summary>
		private static readonly TimeSpan WaitTimeout = new TimeSpan(0, 2, 0);
		private System.Timers.Timer refreshTimer;
		/// <summary>
		/// Volatile makes each thread read the latest event reference; it does not order signalling
		/// of the event itself.
		/// </summary>
		private volatile AutoResetEvent stopEvent;
		private volatile AutoResetEvent scanEvent;
		private volatile AutoResetEvent abortEvent;
		private volatile AgentPrio priority = new AgentPrio(1);
		private volatile bool isPaused;
		private WlanScanner scanner;
		private Guid interfaceGuid = Guid.Empty;
		private Thread workerThread;
		private string profileName;
		private string adapterDeviceId;
		private string adapterDeviceName;
		private DBCMIOBWorker dbWorker = new DBCMIOBWorker();
		private IAgentBaseMainProtected<IAgentWLanCallback> callingAgent;
		private IManagMIOBDatabase database;
		private MACAddress macAddress;
		private volatile AdapterStateValues adapterState;
		private string shortSessionId;
		private object disposeLock = new object();
		private volatile bool isDisposed = false;
		private object scanLock = new object();
		private object stateLock = new object();
		private object interfaceGuidLock = new object();
		private object adapterDeviceIdLock = new object();
		private object profileNameLock = new object();
		private Timer startScanTimer;

		internal AgentPrio Priority
		{
			get
			{
				return this.priority;
			}
			set
			{
				this.priority = value;
			}
		}
		/// <summary>
		/// A Guid is a 16-byte struct whose reads and writes are not atomic, so the lock keeps a
		/// reader from seeing half of an update.
		/// </summary>
		internal Guid InterfaceGuid
		{
			get
			{
				Guid guid;
				object obj2;
				Monitor.Enter(obj2 = this.interfaceGuidLock); // synclock
				try
				{
					guid = this.interfaceGuid;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
				return guid;
			}
			set
			{
				object obj2;
				Monitor.Enter(obj2 = this.interfaceGuidLock); // synclock
				try
				{
					this.interfaceGuid = value;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
			}
		}
		/// <summary>
		/// Each field has its own lock, so setting the device id never blocks readers of the
		/// profile name, but nothing keeps the two fields consistent with each other.
		/// </summary>
		internal string AdapterDeviceId
		{
			get
			{
				string str;
				object obj2;
				Monitor.Enter(obj2 = this.adapterDeviceIdLock); // synclock
				try
				{
					str = this.adapterDeviceId;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
				return str;
			}
			set
			{
				object obj2;
				Monitor.Enter(obj2 = this.adapterDeviceIdLock); // synclock
				try
				{
					this.adapterDeviceId = value;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
			}
		}
		internal string ProfileName
		{
			get
			{
				string str;
				object obj2;
				Monitor.Enter(obj2 = this.profileNameLock); // synclock
				try
				{
					str = this.profileName;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
				return str;
			}
			set
			{
				object obj2;
				Monitor.Enter(obj2 = this.profileNameLock); // synclock
				try
				{
					this.profileName = value;
				}
				finally
				{
					Monitor.Exit(obj2);
				}
			}
		}
		internal bool IsPaused
		{
			get
			{
				return this.isPaused;
			}
			set
			{
				this.isPaused = value;
			}
		}
		internal AutoResetEvent StopEvent
		{
			get
			{
				return this.stopEvent;
			}
			set
			{
				this.stopEvent = value;
			}
		}
		internal AutoResetEvent ScanEvent
		{
			get
			{
				return this.scanEvent;
			}
			set
			{
				this.scanEvent = value;
			}
		}
		internal AutoResetEvent AbortEvent
		{
			get
			{
				return this.abortEvent;
			}
			set
			{
				this.abortEvent = value;
			}
		}

		/// <summary>
		/// Runs under disposeLock so concurrent Dispose calls are serialized; timers and the worker
		/// are stopped before references are released, and isDisposed is set last.
		/// </summary>
		public void Dispose()
		{
			object obj2;
			Monitor.Enter(obj2 = this.disposeLock); // synclock
			try
			{
				this.StopTimersAndWorker();
				this.ReleaseReferences();
				this.isDisposed = true;
			}
			finally
			{
				Monitor.Exit(obj2);
			}
		}
	}
}

namespace MInfraIS2Agents
{
	using System;
	using System.Diagnostics;
	using System.ServiceModel;
	using Welvetro.MInfraIS2;
	using Welvetro.MInfraIS2.Info;
	using Welvetro.MSystemHlp;

 	/// <summary>
 	/// PerSession gives each client session its own AgentWLanIF instance and so its own WlanAgent.
 	/// </summary>
 	[ServiceBehavior(
 		Namespace = "MInfraIS2AgentsBH",
 		InstanceContextMode = InstanceContextMode.PerSession)]
	public sealed class AgentWLanIF : AgentBase<IAgentWLan, IAgentWLanCallback>, IAgentBase, IAgentWLan
	{
		private WlanAgentCore.WlanAgent agent = null;

		public AgentWLanIF()
			: base(AgentType.WLan, false)
		{
			// Passes itself as the calling agent; the WlanAgent constructor immediately calls back
			// for the session id, capabilities and abort timeout.
			this.agent = new WlanAgentCore.WlanAgent(this);
		}

		protected override ICallbackHandler<IAgentWLanCallback> CreateCallbackInstance()
		{
			return new AgentWLanCallbackHandler(this);
		}

		/// <summary>
		/// Logs the state when it is not 0, then disposes the core agent and clears the reference,
		/// which is why GetAlive tests agent for null.
		/// </summary>
		protected override void OnDispose()
		{
			AgentState actState = GetState().actState;
			if (actState != 0)
				this.WriteDebugOutput(WlanAgentCore.ResourceLoader.bk(8553) + actState.ToString());
			if (this.agent != null)
				this.agent.Dispose();
			this.agent = null;
		}

		#region IAgentWLan members

		/// <summary>
		/// Registers the caller's callback before delegating; a failure is logged and rethrown with
		/// throw, which keeps the original stack trace.
		/// </summary>
		public void ChangePrio(AgentPrio prio)
		{
			this.AddCallback();
			try
			{
				this.agent.ChangePrio(prio);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8594));
				throw;
			}
		}

		public Footprint GetFootprintTable(int label)
		{
			this.AddCallback();
			try
			{
				return this.agent.GetFootprintTable(label);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8615));
				throw;
			}
		}

		/// <summary>
		/// Builds one message from the context text and the exception's string form, then passes it
		/// to the conditional overload below.
		/// </summary>
		private void WriteDebugOutput(Exception exception, string context)
		{
			this.WriteDebugOutput(string.Concat(new object[] { WlanAgentCore.ResourceLoader.bk(8792), context, WlanAgentCore.ResourceLoader.bk(8546), Environment.NewLine, exception }));
		}

		/// <summary>
		/// Calls to this method are compiled only where EXTENDED_DEBUGOUT is defined, as it is at
		/// the top of this file.
		/// </summary>
		[Conditional("EXTENDED_DEBUGOUT")]
		private void WriteDebugOutput(string message)
		{
			OutputHelper.WriteLine(WlanAgentCore.ResourceLoader.bk(8819) + this.GetShortSessionID() + WlanAgentCore.ResourceLoader.bk(8826) + message);
		}

		/// <summary>
		/// CheckInit gates the call: only SUCCESS registers the callback and reaches the core
		/// agent, and any other result is returned unchanged.
		/// </summary>
		public AgentReturn Init()
		{
			AgentReturn returnValue = this.CheckInit();
			if (returnValue == AgentReturn.SUCCESS)
			{
				this.AddCallback();
				try
				{
					return this.agent.Init();
				}
				catch (Exception ex)
				{
					this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8650));
					throw;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Unlike Init, Cleanup does not register a callback before delegating.
		/// </summary>
		public AgentReturn Cleanup()
		{
			AgentReturn returnValue = this.CheckCleanup();
			if (returnValue == AgentReturn.SUCCESS)
			{
				try
				{
					return this.agent.Cleanup();
				}
				catch (Exception ex)
				{
					this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8659));
					throw;
				}
			}
			return returnValue;
		}

		public AgentReturn Pause()
		{
			AgentReturn returnValue = this.CheckPause();
			if (returnValue == AgentReturn.SUCCESS)
			{
				try
				{
					return this.agent.Pause();
				}
				catch (Exception ex)
				{
					this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8674));
					throw;
				}
			}
			return returnValue;
		}

		public AgentReturn Resume()
		{
			AgentReturn returnValue = this.CheckResume();
			if (returnValue == AgentReturn.SUCCESS)
			{
				try
				{
					return this.agent.Resume();
				}
				catch (Exception ex)
				{
					this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8685));
					throw;
				}
			}
			return returnValue;
		}

		public AgentReturn Abort()
		{
			AgentReturn returnValue = this.CheckAbort();
			if (returnValue == AgentReturn.SUCCESS)
			{
				try
				{
					return this.agent.Abort();
				}
				catch (Exception ex)
				{
					this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8698));
					throw;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// The base result is handed to the core agent, which may replace it; after OnDispose has
		/// cleared agent, the base result is returned as is.
		/// </summary>
		public override StateChange GetAlive(bool WithCallback)
		{
			StateChange stateChange = base.GetAlive(WithCallback);
			try
			{
				if (this.agent != null)
					stateChange = this.agent.GetAlive(stateChange);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8709));
				throw;
			}
			return stateChange;
		}

		public AgentReturn StartWLanScan(AgentPrio prio, Guid interfaceGuid, bool bVista, string AdapterDeviceID, string AdapterDeviceName)
		{
			// Any nonzero result from CheckStartXXX is returned without registering a callback or
			// starting a scan.
			AgentReturn returnValue = base.CheckStartXXX();
			if (returnValue != 0)
				return returnValue;
			this.AddCallback();
			try
			{
				return this.agent.StartWLanScan(prio, interfaceGuid, bVista, AdapterDeviceID, AdapterDeviceName);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8726));
				throw;
			}
		}

		/// <summary>
		/// Runs with no state check and no callback registration, and goes straight to the core
		/// agent.
		/// </summary>
		public void ForceProfileRefresh(Guid interfaceGuid, string ProfileName)
		{
			try
			{
				this.agent.ForceProfileRefresh(interfaceGuid, ProfileName);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8753));
				throw;
			}
		}

		/// <summary>
		/// Like ForceProfileRefresh, forwards the adapter state with no state check and no callback
		/// registration.
		/// </summary>
		public void SignalAdapterState(AdapterStateValues adapterState)
		{
			try
			{
				this.agent.SignalAdapterState(adapterState);
			}
			catch (Exception ex)
			{
				this.WriteDebugOutput(ex, WlanAgentCore.ResourceLoader.bk(8726));
				throw;
			}
		}

		/// <summary>
		/// Explicit interface members forward to the base class implementations.
		/// </summary>
		void IAgentBase.EnableTracing()
		{
			base.EnableTracing();
		}

		CapabilitiesFlags IAgentBase.GetCapabilities()
		{
			return base.GetCapabilities();
		}

		#endregion
	}
}

namespace WlanAgentCore
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	internal sealed class NativeMethods
	{
		/// <summary>
		/// In decimal, BufferSize is 1024 and ChunkSize is 64.
		/// </summary>
		internal const uint BufferSize = 0x400u;
		internal const uint ChunkSize = 0x40;
		internal const int DefaultFlags = 0;

		private static bool initialized = false;

		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint dwErrCode);

		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr nativeHandle);

		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();

		[DllImport("Kernel32.dll", EntryPoint="LoadLibrary", CharSet=CharSet.Auto, SetLastError=true)]
		internal static extern IntPtr LoadLibrary(string name);

		/// <summary>
		/// GetProcAddress is imported several times with different delegate return types, so the
		/// marshaller turns each returned function pointer into a callable delegate of that type;
		/// Ansi matches the ANSI export names GetProcAddress expects.
		/// </summary>
		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern QueryProcessInfoDelegate GetProcAddressProcessInfo(IntPtr module, string procName);

		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern QueryDebugPortDelegate GetProcAddressDebugPort(IntPtr module, string procName);

		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern CheckRemoteDebuggerDelegate GetProcAddressRemoteDebugger(IntPtr module, string procName);

		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern DebuggerCheckDelegate GetProcAddressDebuggerCheck(IntPtr module, string procName);

		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern OutputStringDelegate GetProcAddressOutputString(IntPtr module, string procName);

		[DllImport("Kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet=CharSet.Ansi)]
		internal static extern EnumWindowsDelegate GetProcAddressEnumWindows(IntPtr module, string procName);

		[DllImport("User32.dll", EntryPoint = "GetClassName", CharSet=CharSet.Auto)]
		internal static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

		/// <summary>
		/// Sequential layout of six IntPtr fields, matching the native basic process information
		/// structure; as a class it is passed to native code by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal sealed class ProcessBasicInformation
		{
			internal IntPtr ExitStatus;
			internal IntPtr PebBaseAddress;
			internal IntPtr AffinityMask;
			internal IntPtr BasePriority;
			internal IntPtr UniqueProcessId;
			internal IntPtr InheritedFromUniqueProcessId;
		}

		/// <summary>
		/// The length argument should be the marshalled size of the structure, for example
		/// Marshal.SizeOf of ProcessBasicInformation.
		/// </summary>
		internal delegate int QueryProcessInfoDelegate(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

		internal delegate int QueryDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

		internal delegate int DebuggerCheckDelegate();

		internal delegate void OutputStringDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

		internal delegate int CheckRemoteDebuggerDelegate(IntPtr hProcess, ref int pbDebuggerPresent);

		/// <summary>
		/// A delegate passed to native enumeration must stay referenced until the native call
		/// returns, or the garbage collector may reclaim it while native code is still calling it.
		/// </summary>
		internal delegate int EnumWindowsProc(IntPtr wnd, IntPtr lParam);

		internal delegate int EnumWindowsDelegate(EnumWindowsProc lpEnumFunc, IntPtr lParam);
	}

}

namespace MInfraIS2Agents
{
	using System;
	using System.Diagnostics;
	using System.Text;
	using Welvetro.MInfraIS2;
	using Welvetro.MSystemHlp;

	public sealed class AgentWLanCallbackHandler : AgentBaseCallbackHandler<IAgentWLanCallback>, IAgentWLanCallback
	{
		public AgentWLanCallbackHandler(IAgentBaseMainProtected<IAgentWLanCallback> callingAgent)
			: base(callingAgent)
		{
		}

		/// <summary>
		/// Empty override: debug strings sent to this callback handler are discarded.
		/// </summary>
		public override void SignalDebugOut(string str)
		{
		}

		#region Welvetro.MInfraIS2.IAgentBaseCallback Members
		/// <summary>
		/// Explicit IAgentBaseCallback members forward unchanged to the base handler.
		/// </summary>
		void IAgentBaseCallback.StateChanged(StateChange stateChange)
		{ 
			base.StateChanged(stateChange);
		}

		void IAgentBaseCallback.PrioChanged(PrioChange prioChange)
		{ 
			base.PrioChanged(prioChange); 
		}

		void IAgentBaseCallback.IsAlive()
		{ 
			base.IsAlive(); 
		}
		#endregion

		/// <summary>
		/// Calls compile only where DEBUGOUT is defined; this file defines EXTENDED_DEBUGOUT, not
		/// DEBUGOUT.
		/// </summary>
		[Conditional("DEBUGOUT")]
		private void TraceDebugOutput(string debugOutput)
		{ 
			MTraceBase.Trace(WlanAgentCore.ResourceLoader.bk(8829) + debugOutput); 
		}
	}
}

namespace WlanAgentCore
{
	using System;

	/// <summary>
	/// Abstracts the core agent for WlanScanner, whose constructor reads the short session id
	/// through GetShortSessionId.
	/// </summary>
	internal interface IWlanAgentCore
	{
		bool IsWindowsVista();
		int GetPrio();
		Guid GetInterfaceGuid();
		string GetShortSessionId();
		System.Threading.AutoResetEvent GetStopEvent();
		System.Threading.AutoResetEvent GetScanEvent();
		System.Threading.AutoResetEvent GetAbortEvent();
	}
}
