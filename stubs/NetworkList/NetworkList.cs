// Stand-in for the COM interop declarations of the Windows Network List Manager (netlistmgr.h,
// type library NETWORKLIST), written by hand with the members the program uses. The COM class is
// only there on Windows.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NETWORKLIST
{
    public enum NLM_NETWORK_CATEGORY
    {
        NLM_NETWORK_CATEGORY_PUBLIC = 0,
        NLM_NETWORK_CATEGORY_PRIVATE = 1,
        NLM_NETWORK_CATEGORY_DOMAIN_AUTHENTICATED = 2,
    }

    [Flags]
    public enum NLM_CONNECTIVITY
    {
        NLM_CONNECTIVITY_DISCONNECTED = 0,
        NLM_CONNECTIVITY_IPV4_NOTRAFFIC = 0x1,
        NLM_CONNECTIVITY_IPV6_NOTRAFFIC = 0x2,
        NLM_CONNECTIVITY_IPV4_SUBNET = 0x10,
        NLM_CONNECTIVITY_IPV4_LOCALNETWORK = 0x20,
        NLM_CONNECTIVITY_IPV4_INTERNET = 0x40,
        NLM_CONNECTIVITY_IPV6_SUBNET = 0x100,
        NLM_CONNECTIVITY_IPV6_LOCALNETWORK = 0x200,
        NLM_CONNECTIVITY_IPV6_INTERNET = 0x400,
    }

    [Flags]
    public enum NLM_NETWORK_PROPERTY_CHANGE
    {
        NLM_NETWORK_PROPERTY_CHANGE_CONNECTION = 0x1,
        NLM_NETWORK_PROPERTY_CHANGE_DESCRIPTION = 0x2,
        NLM_NETWORK_PROPERTY_CHANGE_NAME = 0x4,
        NLM_NETWORK_PROPERTY_CHANGE_CATEGORY_VALUE = 0x10,
    }

    [Flags]
    public enum NLM_CONNECTION_PROPERTY_CHANGE
    {
    }

    public enum NLM_ENUM_NETWORK
    {
    }

    public delegate void INetworkEvents_NetworkAddedEventHandler(Guid networkId);
    public delegate void INetworkEvents_NetworkDeletedEventHandler(Guid networkId);
    public delegate void INetworkEvents_NetworkConnectivityChangedEventHandler(Guid networkId, NLM_CONNECTIVITY newConnectivity);
    public delegate void INetworkEvents_NetworkPropertyChangedEventHandler(Guid networkId, NLM_NETWORK_PROPERTY_CHANGE flags);
    public delegate void INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler(Guid connectionId, NLM_CONNECTIVITY newConnectivity);
    public delegate void INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler(Guid connectionId, NLM_CONNECTION_PROPERTY_CHANGE flags);
    public delegate void INetworkListManagerEvents_ConnectivityChangedEventHandler(NLM_CONNECTIVITY newConnectivity);

    /// <summary>
    /// INetwork: one network the computer has connected to (vtable order of netlistmgr.h).
    /// </summary>
    [ComImport, Guid("DCB00002-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetwork
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetName();
        void SetName([MarshalAs(UnmanagedType.BStr)] string szNetworkNewName);
        [return: MarshalAs(UnmanagedType.BStr)] string GetDescription();
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string szDescription);
        Guid GetNetworkId();
        int GetDomainType();
        [return: MarshalAs(UnmanagedType.Interface)] object GetNetworkConnections();
        void GetTimeCreatedAndConnected(out uint pdwLowDateTimeCreated, out uint pdwHighDateTimeCreated,
                                        out uint pdwLowDateTimeConnected, out uint pdwHighDateTimeConnected);
        bool IsConnectedToInternet { get; }
        bool IsConnected { get; }
        NLM_CONNECTIVITY GetConnectivity();
        NLM_NETWORK_CATEGORY GetCategory();
        void SetCategory(NLM_NETWORK_CATEGORY NewCategory);
    }

    /// <summary>
    /// INetworkListManager (vtable order of netlistmgr.h).
    /// </summary>
    [ComImport, Guid("DCB00000-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetworkListManager
    {
        [return: MarshalAs(UnmanagedType.Interface)] object GetNetworks(NLM_ENUM_NETWORK Flags);
        INetwork GetNetwork(Guid gdNetworkId);
        [return: MarshalAs(UnmanagedType.Interface)] object GetNetworkConnections();
        [return: MarshalAs(UnmanagedType.Interface)] object GetNetworkConnection(Guid gdNetworkConnectionId);
        bool IsConnectedToInternet { get; }
        bool IsConnected { get; }
        NLM_CONNECTIVITY GetConnectivity();
    }

    /// <summary>
    /// The Network List Manager COM class (CLSID_NetworkListManager).
    /// </summary>
    [ComImport, Guid("DCB00C01-570F-4A9B-8D69-199FDBA5723B"), ClassInterface(ClassInterfaceType.None)]
    public class NetworkListManagerClass : INetworkListManager
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern object GetNetworks(NLM_ENUM_NETWORK Flags);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern INetwork GetNetwork(Guid gdNetworkId);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern object GetNetworkConnections();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern object GetNetworkConnection(Guid gdNetworkConnectionId);

        public virtual extern bool IsConnectedToInternet
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        public virtual extern bool IsConnected
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern NLM_CONNECTIVITY GetConnectivity();
    }
}
