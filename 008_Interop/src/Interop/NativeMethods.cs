using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Interop
{
   internal sealed class NativeMethods
   {
      /// <summary>
      /// Sequential layout keeps the six pointer-sized fields in declaration order, so the field
      /// count and order must match the native structure. Being a class, it is marshalled by
      /// reference when passed to the query delegate.
      /// </summary>
      [StructLayout( LayoutKind.Sequential )]
      internal sealed class ProcessBasicInfo
      {
         internal IntPtr Reserved1;

         internal IntPtr PebBaseAddress;

         internal IntPtr Reserved2;

         internal IntPtr Reserved3;

         internal IntPtr UniqueProcessId;

         internal IntPtr InheritedProcessId;
      }

      /// <summary>
      /// The length argument should be the marshalled size of ProcessBasicInfo, six pointers: 48
      /// bytes in a 64-bit process and 24 in a 32-bit one.
      /// </summary>
      internal delegate int QueryProcessInfoHandler(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInfo ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

      internal delegate int QueryDebugPortHandler(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

      internal delegate int ProbeHandler();

      /// <summary>
      /// LPStr marshals the message as an ANSI string, so characters outside the current code page
      /// may not survive.
      /// </summary>
      internal delegate void OutputStringHandler([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

      internal delegate int IsDebuggerPresentHandler(IntPtr hProcess, ref int pbDebuggerPresent);

      internal delegate int WindowEnumHandler(IntPtr wnd, IntPtr lParam);

      internal delegate int EnumWindowsInvoker(WindowEnumHandler lpEnumFunc, IntPtr lParam);

      /// <summary>
      /// The parameter is the last-error code to set, despite its name.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
      internal static extern void SetLastError(uint hProcess);

      [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
      internal static extern int CloseHandle(IntPtr hObject);

      [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
      internal static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId);

      [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
      internal static extern uint GetCurrentProcessId();

      /// <summary>
      /// With CharSet.Auto and ExactSpelling false, the runtime binds the Unicode variant of
      /// LoadLibrary on current Windows.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
      internal static extern IntPtr LoadLibrary(string v);

      /// <summary>
      /// Each GetProcAddress overload marshals the same export's return value to a different
      /// delegate type. The type chosen must match the signature of the function named in v2.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern QueryProcessInfoHandler GetProcAddress(IntPtr v, string v2);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern QueryDebugPortHandler GetProcAddressDebugPort(IntPtr v, string v2);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern IsDebuggerPresentHandler GetProcAddressDebuggerPresent(IntPtr v, string v2);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern ProbeHandler GetProcAddressProbe(IntPtr v, string v2);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern OutputStringHandler GetProcAddressOutput(IntPtr v, string v2);

      [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = false)]
      internal static extern EnumWindowsInvoker GetProcAddressEnumWindows(IntPtr v, string v2);

      /// <summary>
      /// CharSet.Auto resolves to the Unicode variant here too, so count is in characters and
      /// should not exceed the StringBuilder capacity.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, ExactSpelling = false, PreserveSig = true)]
      internal static extern int GetClassName(IntPtr vw, StringBuilder text, int count);

      /// <summary>
      /// 1024 is 0x400 and 64 is 0x40. They are OpenProcess access-right flags and can be combined
      /// with bitwise OR.
      /// </summary>
      internal const uint ProcessQueryAccess = 1024u;

      internal const uint ProcessMemoryAccess = 64u;

      internal const int NoFlags = 0;
   }
}
