using System;
using System.Runtime.InteropServices;

/// <summary>
/// The same entry points are bound twice: TOTR64Device6.dll under the plain names, and
/// TOTR64Device3.dll through EntryPoint under names with a 3. Both sets must keep the same
/// signatures.
/// </summary>
internal sealed class Module
{
    //-------------------------------------------------------------------------------
    //	TOTR64Device_Cleanup()
    //---------------------------
    //Beim Aufruf wird die vorher angelegte TR64-Device Klasse wieder Freigegeben.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll")]
    public static extern int TOTR64Device_Cleanup(IntPtr iInstance);


    //------------------------------------------------------------------------------- 
    //	TOTR64Device_Init()
    //--------------------------------------------------
    //Dabei wird versucht das Objekt zu erzeugen.
    //Dabei wird ein Interface-Pointer auf dieses zurückgegeben.
    //Der Pointer wird bei Aufrufen an die DLL übergeben.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll")]
    public static extern int TOTR64Device_Init(ref IntPtr iInstance, bool traceOn);

    //------------------------------------------------------------------------------- 
    //	TOTR64Device_Break()
    //--------------------------------------------------
    //Bricht die laufende Aktivität der TR64-Device Klasse ab.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll", CharSet = CharSet.Auto)]
    public static extern int TOTR64Device_Break(IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device_FindRouterExEx()
    //--------------------------------------------------
    //Sucht den Router über SSDP auf dem Netzwerkadapter mit der angegebenen IP.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device_FindRouterExEx(
        [MarshalAs(UnmanagedType.LPStr)] string pszGatewayAddr,
        [MarshalAs(UnmanagedType.LPStr)] string pszIPAddr,
        [MarshalAs(UnmanagedType.U4)]int duration,
        IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device_GetSSDPData()
    //--------------------------------------------------
    //Über diese Methode werden die SSDP-Daten eines erkannten Routers abgefragt.
    //Parameter:
    //index		- Index des Routers
    //iType		- Art der SSDP-Daten
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device_GetSSDPData(
        [MarshalAs(UnmanagedType.U4)]int Index,
        [MarshalAs(UnmanagedType.U4)]int iType,
        ref IntPtr pchSSDPServerName,
        ref int dwSSDPServerNameLen,
        IntPtr iInstance);


    //-------------------------------------------------------------------------------
    //	TOTR64Device_GetServiceList()
    //--------------------------------------------------
    //Über diese Methode werden alle im Routern erkannten gültigen Service-ListenInformationen
    //abgefragt.
    //Parameter:
    //index		- Index des Routers
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device_GetServiceList(
        [MarshalAs(UnmanagedType.U4)]int Index,
        ref IntPtr pchServiceList,
        ref int dwServiceListLen,
        ref IntPtr pchIPwPort,
        ref int dwIPwPortLen,
        IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device_FindRouterEx()
    //--------------------------------------------------
    //Sucht den Router mit der angegebenen IP über SSDP.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device6.dll", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device_FindRouterEx(
        [MarshalAs(UnmanagedType.LPStr)] string pszIPAddr,
        [MarshalAs(UnmanagedType.U4)]int duration,
        IntPtr iInstance);
    //-------------------------------------------------------------------------------
    //	TOTR64Device3_Cleanup()
    //---------------------------
    //Beim Aufruf wird die vorher angelegte TR64-Device Klasse wieder Freigegeben.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_Cleanup")]
    public static extern int TOTR64Device3_Cleanup(IntPtr iInstance);


    //------------------------------------------------------------------------------- 
    //	TOTR64Device3_Init()
    //--------------------------------------------------
    //Dabei wird versucht das Objekt zu erzeugen.
    //Dabei wird ein Interface-Pointer auf dieses zurückgegeben.
    //Der Pointer wird bei Aufrufen an die DLL übergeben.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_Init")]
    public static extern int TOTR64Device3_Init(ref IntPtr iInstance, bool traceOn);

    //------------------------------------------------------------------------------- 
    //	TOTR64Device3_Break()
    //--------------------------------------------------
    //Bricht die laufende Aktivität der TR64-Device Klasse ab.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_Break", CharSet = CharSet.Auto)]
    public static extern int TOTR64Device3_Break(IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device3_FindRouterExEx()
    //--------------------------------------------------
    //Sucht den Router über SSDP auf dem Netzwerkadapter mit der angegebenen IP.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_FindRouterExEx", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device3_FindRouterExEx(
        [MarshalAs(UnmanagedType.LPStr)] string pszGatewayAddr,
        [MarshalAs(UnmanagedType.LPStr)] string pszIPAddr,
        [MarshalAs(UnmanagedType.U4)]int duration,
        IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device3_GetSSDPData()
    //--------------------------------------------------
    //Über diese Methode werden die SSDP-Daten eines erkannten Routers abgefragt.
    //Parameter:
    //index		- Index des Routers
    //iType		- Art der SSDP-Daten
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_GetSSDPData", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device3_GetSSDPData(
        [MarshalAs(UnmanagedType.U4)]int Index,
        [MarshalAs(UnmanagedType.U4)]int iType,
        ref IntPtr pchSSDPServerName,
        ref int dwSSDPServerNameLen,
        IntPtr iInstance);


    //-------------------------------------------------------------------------------
    //	TOTR64Device3_GetServiceList()
    //--------------------------------------------------
    //Über diese Methode werden alle im Routern erkannten gültigen Service-ListenInformationen
    //abgefragt.
    //Parameter:
    //index		- Index des Routers
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_GetServiceList", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device3_GetServiceList(
        [MarshalAs(UnmanagedType.U4)]int Index,
        ref IntPtr pchServiceList,
        ref int dwServiceListLen,
        ref IntPtr pchIPwPort,
        ref int dwIPwPortLen,
        IntPtr iInstance);

    //-------------------------------------------------------------------------------
    //	TOTR64Device3_FindRouterEx()
    //--------------------------------------------------
    //Sucht den Router mit der angegebenen IP über SSDP.
    //-------------------------------------------------------------------------------
    [DllImport(@".\TOTR64Device3.dll", EntryPoint = "TOTR64Device_FindRouterEx", CharSet = CharSet.Ansi)]
    public static extern int TOTR64Device3_FindRouterEx(
        [MarshalAs(UnmanagedType.LPStr)] string pszIPAddr,
        [MarshalAs(UnmanagedType.U4)]int duration,
        IntPtr iInstance);
} // class
