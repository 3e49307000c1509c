// Stand-in for the COM interop assembly of the Windows Firewall API (FirewallAPI.dll, type
// library NetFwTypeLib) that tlbimp would generate: only the interfaces and members the share
// helper calls, declared in the type library's slot order so the calls reach the real COM objects
// (HNetCfg.FwMgr, HNetCfg.FwPolicy2) on Windows.
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.CustomMarshalers;

namespace NetFwTypeLib
{
    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        NET_FW_PROFILE2_ALL = 0x7FFFFFFF
    }

    public enum NET_FW_SERVICE_TYPE_
    {
        NET_FW_SERVICE_FILE_AND_PRINT = 0,
        NET_FW_SERVICE_UPNP = 1,
        NET_FW_SERVICE_REMOTE_DESKTOP = 2,
        NET_FW_SERVICE_NONE = 3
    }

    [ComImport, Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    [ComImport, Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    [ComImport, Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwProfile
    {
        int Type { get; }
        bool FirewallEnabled { get; set; }
        bool ExceptionsNotAllowed { get; set; }
        bool NotificationsDisabled { get; set; }
        bool UnicastResponsesToMulticastBroadcastDisabled { get; set; }
        object RemoteAdminSettings { get; }
        object IcmpSettings { get; }
        object GloballyOpenPorts { get; }
        INetFwServices Services { get; }
    }

    [ComImport, Guid("79649BB4-903E-421B-94C9-79848E79F6EE"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwServices : IEnumerable
    {
        int Count { get; }
        INetFwService Item(NET_FW_SERVICE_TYPE_ svcType);
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(EnumeratorToEnumVariantMarshaler))]
        new IEnumerator GetEnumerator();
    }

    [ComImport, Guid("79FD57C8-908E-4A36-9888-D5B3F0A444CF"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwService
    {
        string Name { get; }
        NET_FW_SERVICE_TYPE_ Type { get; }
        bool Customized { get; }
        int IpVersion { get; set; }
        int Scope { get; set; }
        string RemoteAddresses { get; set; }
        bool Enabled { get; set; }
    }

    [ComImport, Guid("98325047-C671-4174-8D81-DEFCD3F03186"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwPolicy2
    {
        int CurrentProfileTypes { get; }
        bool get_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileType);
        void put_FirewallEnabled(NET_FW_PROFILE_TYPE2_ profileType, bool enabled);
        object get_ExcludedInterfaces(NET_FW_PROFILE_TYPE2_ profileType);
        void put_ExcludedInterfaces(NET_FW_PROFILE_TYPE2_ profileType, object interfaces);
        bool get_BlockAllInboundTraffic(NET_FW_PROFILE_TYPE2_ profileType);
        void put_BlockAllInboundTraffic(NET_FW_PROFILE_TYPE2_ profileType, bool block);
        bool get_NotificationsDisabled(NET_FW_PROFILE_TYPE2_ profileType);
        void put_NotificationsDisabled(NET_FW_PROFILE_TYPE2_ profileType, bool disabled);
        bool get_UnicastResponsesToMulticastBroadcastDisabled(NET_FW_PROFILE_TYPE2_ profileType);
        void put_UnicastResponsesToMulticastBroadcastDisabled(NET_FW_PROFILE_TYPE2_ profileType, bool disabled);
        object Rules { get; }
        object ServiceRestriction { get; }
        void EnableRuleGroup(int profileTypesBitmask, string group, bool enable);
        bool IsRuleGroupEnabled(int profileTypesBitmask, string group);
    }
}
