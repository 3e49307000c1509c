/*
 * Binds one native connector library's exports through P/Invoke in two copies: both static classes
 * import the same thirteen entry points, one from a driver folder and the other, with a 64 suffix
 * on each method, from a driver64 folder. Nothing here keeps state; every import returns an int
 * status and, where present, hands results back through ref parameters that the native side writes
 * into.
 */
using MInfraIS2Agents.Helper;
using System;
using System.Runtime.InteropServices;

namespace SoftPlugInterop
{
    /// <summary>
    /// Each method binds by its EntryPoint string, which must match the export exactly, while the
    /// C# name is free. SetLastError is off, so Marshal.GetLastWin32Error is meaningless after
    /// these calls, and the GetLastError import here is unrelated to it.
    /// </summary>
    internal static class SoftPlug3Native
    {
        /// <summary>
        /// The DLL loads on the first call to any method, so a missing file raises
        /// DllNotFoundException at that call, and a missing export raises
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "erge")]
        internal static extern int Open();

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "erga")]
        internal static extern int Close();

        /// <summary>
        /// ref nint passes a pointer to a pointer-sized value that native code can read and write,
        /// so it must be assigned before the call; it is 4 bytes in a 32-bit process and 8 in a
        /// 64-bit one.
        /// </summary>
        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "erre")]
        internal static extern int GetHandle(ref nint p0);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "errge")]
        internal static extern int GetLastError();

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "effe")]
        internal static extern int GetPortInfo(ref nint p0, ref ulong p1);

        /// <summary>
        /// LPStr copies each string into a null-terminated ANSI buffer for the call only, and a
        /// null string passes a null pointer; Bool sends a 4-byte Win32 BOOL, 1 for true and 0 for
        /// false.
        /// </summary>
        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "efge")]
        internal static extern int OpenDevice([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.Bool)] bool p1, ref nint p2, ref ulong p3);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "dffe")]
        internal static extern int ReadRegister([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "dfgf")]
        internal static extern int WriteRegister([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "dfgg")]
        internal static extern int ReadRegisterEx([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2, ref ulong p3);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "abcd")]
        internal static extern int ConnectDevice([MarshalAs(UnmanagedType.LPStr)] String p0, ref nint p1);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "dcba")]
        internal static extern int SetDeviceName([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1);

        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "abab")]
        internal static extern int SetDeviceKey([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1);

        /// <summary>
        /// p4 comes back as a 4-byte int mapped by member position: 0 is Success, 3 is
        /// NetworkTimeout, 8 is UnknownError. Reordering UpgradeResult changes that mapping, and a
        /// value outside 0 to 8 is kept as an undefined enum value rather than rejected.
        /// </summary>
        [DllImport(".\\driver\\SoftPlugLibConnector3.dll", EntryPoint = "cfge")]
        internal static extern int UpgradeFirmware([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, [MarshalAs(UnmanagedType.LPStr)] String p2, [MarshalAs(UnmanagedType.LPStr)] String p3, ref UpgradeResult p4);
    }

    /// <summary>
    /// Same exports as SoftPlug3Native, differing only in library path and method suffix. A DLL
    /// whose bitness does not match the process fails with BadImageFormatException on the first
    /// call, so callers must use the class that matches the running process.
    /// </summary>
    internal static class SoftPlug6Native
    {

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "erge")]
        internal static extern int Open64();

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "erga")]
        internal static extern int Close64();

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "erre")]
        internal static extern int GetHandle64(ref nint p0);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "errge")]
        internal static extern int GetLastError64();

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "effe")]
        internal static extern int GetPortInfo64(ref nint p0, ref ulong p1);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "efge")]
        internal static extern int OpenDevice64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.Bool)] bool p1, ref nint p2, ref ulong p3);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "dffe")]
        internal static extern int ReadRegister64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "dfgf")]
        internal static extern int WriteRegister64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "dfgg")]
        internal static extern int ReadRegisterEx64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, ref nint p2, ref ulong p3);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "abcd")]
        internal static extern int ConnectDevice64([MarshalAs(UnmanagedType.LPStr)] String p0, ref nint p1);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "dcba")]
        internal static extern int SetDeviceName64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1);

        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "abab")]
        internal static extern int SetDeviceKey64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1);

        /// <summary>
        /// As with UpgradeFirmware, p4 must be assigned before the call because it is passed by
        /// ref.
        /// </summary>
        [DllImport(".\\driver64\\SoftPlugLibConnector6.dll", EntryPoint = "cfge")]
        internal static extern int UpgradeFirmware64([MarshalAs(UnmanagedType.LPStr)] String p0, [MarshalAs(UnmanagedType.LPStr)] String p1, [MarshalAs(UnmanagedType.LPStr)] String p2, [MarshalAs(UnmanagedType.LPStr)] String p3, ref UpgradeResult p4);
    }
}
