using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AgentInternals
{
	/// <summary>
	/// Import of Win32, Advanvced API declarations
	/// </summary>
	internal sealed class NativeMethods
	{
		/// <summary>
		/// Access rights for OpenProcess: 1024 is PROCESS_QUERY_INFORMATION and 64 is
		/// PROCESS_DUP_HANDLE.
		/// </summary>
		internal const uint QueryInformationAccess = 1024u;
		internal const uint DuplicateHandleAccess = 64u;
		internal const int NoFlags = 0;

		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint dwLastError);

		/// <summary>
		/// Closes an open object handle.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr hObject);
		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();

		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr LoadLibrary(string lpFileName);
		/// <summary>
		/// Each GetProcAddress import has a different delegate return type, so the marshaler turns
		/// the native function pointer into that delegate. Only ask for a procedure whose signature
		/// matches the delegate.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern QueryProcessInformationDelegate GetProcAddress(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern QueryProcessDebugPortDelegate GetProcAddressDebugPort(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern CheckDebuggerPresentDelegate GetProcAddressDebuggerPresent(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern GetIntDelegate GetProcAddressGetInt(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern OutputDebugStringDelegate GetProcAddressOutputDebugString(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern EnumWindowsDelegate GetProcAddressEnumWindows(IntPtr hModule, string procName);

		[DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
		internal static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

		/// <summary>
		/// Basic information about a process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal sealed class ProcessBasicInformation
		{
			/// <summary>
			/// The field order must match the native structure. IntPtr fields keep the size correct
			/// for both 32-bit and 64-bit processes.
			/// </summary>
			internal IntPtr ExitCode;
			internal IntPtr PebAddress;
			internal IntPtr AffinityMask;
			internal IntPtr BasePriority;
			internal IntPtr ProcessId;
			internal IntPtr ParentProcessId;
		}

		#region Delegate mapping

		/// <summary>
		/// Retrieves information about the specified process.
		/// </summary>
		internal delegate int QueryProcessInformationDelegate(
			IntPtr ProcessHandle,
			int ProcessInformationClass,
			ProcessBasicInformation ProcessInformation,
			uint ProcessInformationLength,
			out uint ReturnLength);
		/// <summary>
		/// Retrieves information about the specified process.
		/// </summary>
		internal delegate int QueryProcessDebugPortDelegate(
			IntPtr ProcessHandle,
			int ProcessInformationClass,
			out uint debugPort,
			uint ProcessInformationLength,
			out uint ReturnLength);
		internal delegate int GetIntDelegate();
		internal delegate void OutputDebugStringDelegate(
			 [MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
		internal delegate int CheckDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);
		internal delegate int WindowEnumProcDelegate(IntPtr wnd, IntPtr lParam);
		internal delegate int EnumWindowsDelegate(WindowEnumProcDelegate lpEnumFunc, IntPtr lParam);

		#endregion
	}
}
