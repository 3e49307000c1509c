using System;

namespace NotificationSystem
{
    /// <summary>
    /// The program's facts that decide which push notifications are shown.
    /// </summary>
    public interface IPushinfoDataCallback
    {
        SystemStateOS GetOS();
        decimal GetNetzmanagerVersion();
        string GetCurrentUser();
        bool IsFirstUse();
        bool ShowMasterNotifOnly();
        bool MedienCenterLoginStatusValidated();
        bool MeineDiensteLoginStatusValidated();
        bool HotspotLoginDataExists();
        ulong NumberOfNetzmanagerStarts();
        SystemStateBandwidth GetBookedBandwidth();
        bool UserCreatedWLanProfileExists();
        bool UserCreatedHotspotProfileExists();
        bool ActiveLANConnectionExists();
        bool NetworkShareExists();
        bool LocalShareExists();
        bool UserCreatedLocalShareExists();
        bool SpeedportRouterExists();
        bool SpeedportBridgeExists();
        bool SpeedportPowerlanExists();
        bool NetworkPrinterExists();
    }
}
