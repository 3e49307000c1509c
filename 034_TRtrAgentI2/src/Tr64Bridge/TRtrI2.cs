using System;
using System.Collections.Generic;
using System.Threading;

using FENLENOR;
using TRtrAgentI2;

namespace Tr64Bridge
{
    interface INativeBridge
    {
        /// <summary>
        /// The 1-byte U1 form of the flag here differs from the 4-byte BOOL of the native
        /// declarations below.
        /// </summary>
        int InitThread([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool traceOn);
        /// <summary>
        /// Init writes the native instance handle through the ref argument. Later calls take that
        /// same handle, and Cleanup ends its use.
        /// </summary>
        int Init(ref IntPtr iInstance);
        int FindRouters(IntPtr iInstance, string pszIPAddr, int duration);
        int GetSSDPData(IntPtr iInstance, int Index, SSDPDataType iType, ref IntPtr pchSSDPServerName, ref UInt32 dwSSDPServerNameLen);
        /// <summary>
        /// Break takes the same instance handle as FindRouters.
        /// </summary>
        int Break(IntPtr iInstance);
        int Cleanup(IntPtr iInstance);
    }

    interface ITr64Operations
    {
        int InitSSDPThread([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool traceOn);
        /// <summary>
        /// Discovery results are added to the list passed by reference.
        /// </summary>
        int FindRouters(string AdapterIP, int duration, ref List<SSDP_Data> pList);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool DoTR64Detect(ref TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2DetectResult result, ManualResetEvent breakEvent);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool DoGetStatus(ref TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2StatusResult result, ManualResetEvent breakEvent);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool DoGetExtraData(ref TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2ExtraData resultExtra, ManualResetEvent breakEvent);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool DoCheckRouterPWD(ref TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2SetParamValueResult resultSetParam, string routerpwd, ManualResetEvent breakEvent);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool DoSetWLAN_Data(ref TOTR64I2DataContainer TOTR64I2DataCon, string oldSSID, TR64I2ExtraDataWLAN setParamValues, ref TR64I2SetParamValueResult resultSetParam, string routerpwd, ManualResetEvent breakEvent);

    }
}

//Define exportable TOTR64I2Device-Library
sealed class ModuleI2
{
    /// <summary>
    /// Each entry point is declared twice, once against the 32-bit library and once against the
    /// 64-bit one, under the same export name. Only the library matching the process bitness can be
    /// loaded, so callers pick the _32 or _64 form at run time, for example by IntPtr.Size being 4
    /// or 8.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll", EntryPoint = "TOTR64I2Device_Init")]
    public static extern int TOTR64I2Device_Init_32(ref IntPtr iInstance);
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll", EntryPoint = "TOTR64I2Device_Init")]
    public static extern int TOTR64I2Device_Init_64(ref IntPtr iInstance);


    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll", EntryPoint = "TOTR64I2Device_Cleanup")]
    public static extern int TOTR64I2Device_Cleanup_32(IntPtr iInstance);
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll", EntryPoint = "TOTR64I2Device_Cleanup")]
    public static extern int TOTR64I2Device_Cleanup_64(IntPtr iInstance);

    /// <summary>
    /// The adapter address is marshalled as an ANSI C string. duration is passed unchanged as a
    /// 32-bit integer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll",
    CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "TOTR64I2Device_FindRouters")]
    public static extern int TOTR64I2Device_FindRouters_32(IntPtr iInstance, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pszIPAddr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int duration);

    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll",
    CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "TOTR64I2Device_FindRouters")]
    public static extern int TOTR64I2Device_FindRouters_64(IntPtr iInstance, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string pszIPAddr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int duration);

    /// <summary>
    /// traceOn has no MarshalAs here, so it is marshalled as a 4-byte Windows BOOL. The interfaces
    /// declare the same flag as a 1-byte U1, so a wrapper that passes one through to the other must
    /// keep the native export's width in mind.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll", EntryPoint = "TOTR64I2Device_Init_Thread")]
    public static extern int TOTR64I2Device_Init_Thread32(bool traceOn);
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll", EntryPoint = "TOTR64I2Device_Init_Thread")]
    public static extern int TOTR64I2Device_Init_Thread64(bool traceOn);


    /// <summary>
    /// The string comes back through pchSSDPServerName as a native pointer with its length in
    /// dwSSDPServerNameLen. The marshaller does not copy it, so the caller reads it with Marshal
    /// and must not assume ownership of the memory.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll",
    CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "TOTR64I2Device_GetSSDPData")]
    public static extern int TOTR64I2Device_GetSSDPData_32(IntPtr iInstance, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] SSDPDataType iType, ref IntPtr pchSSDPServerName, ref UInt32 dwSSDPServerNameLen);

    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll",
    CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "TOTR64I2Device_GetSSDPData")]
    public static extern int TOTR64I2Device_GetSSDPData_64(IntPtr iInstance, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int Index, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] SSDPDataType iType, ref IntPtr pchSSDPServerName, ref UInt32 dwSSDPServerNameLen);

    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device3.dll", EntryPoint = "TOTR64I2Device_Break")]
    public static extern int TOTR64I2Device_Break_32(IntPtr iInstance);
    [System.Runtime.InteropServices.DllImport(".\\TOTR64I2Device6.dll", EntryPoint = "TOTR64I2Device_Break")]
    public static extern int TOTR64I2Device_Break_64(IntPtr iInstance);


};
