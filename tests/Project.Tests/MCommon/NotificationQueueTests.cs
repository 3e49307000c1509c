using System;
using System.Collections.Generic;
using System.Xml;
using ELBEREN.CoreStorage;
using NotificationSystem;
using Xunit;

namespace Project.Tests.MCommonTests
{
    public class NotificationQueueTests : IDisposable
    {
        readonly INotificationQueueManager _queue;

        public NotificationQueueTests()
        {
            NotificationQueueManager.Destroy();
            _queue = NotificationQueueManager.Create();
        }

        public void Dispose()
        {
            NotificationQueueManager.Destroy();
        }

        [Fact]
        public void MoreUrgentNotificationsGoFirstAndAnnounceThemselves()
        {
            List<Notification> topmost = new List<Notification>();
            _queue.TopmostNotificationChanged += (s, e) => topmost.Add(e.Notif);
            Notification online = new OnlineNotification();
            Notification push = new PushNotification("p1");
            Notification failed = new HotSpotSessionAliveErrNotification { QueuePrio = 2 };

            _queue.EnqueueNotification(online);
            _queue.EnqueueNotification(push);
            _queue.EnqueueNotification(failed);

            Assert.Equal(new[] { online, failed }, topmost);
            Assert.Same(failed, _queue.DequeueNotification());
            Assert.Same(online, _queue.DequeueNotification());
            Assert.Same(push, _queue.DequeueNotification());
            Assert.Null(_queue.DequeueNotification());
        }

        [Fact]
        public void ANewerNotificationOfTheSameKindReplacesTheWaitingOne()
        {
            OnlineNotification first = new OnlineNotification(), second = new OnlineNotification();
            _queue.EnqueueNotification(first);
            _queue.EnqueueNotification(second);
            Assert.Same(second, _queue.DequeueNotification());
            Assert.Null(_queue.PeekNotification());
        }

        [Fact]
        public void NetworkNotificationsAreGroupedAndTakenByType()
        {
            GroupedList<NetworkNotificationType, NetworkNotification> announced = null;
            _queue.NetworkNotificationChanged += (s, e) => announced = e.NotifList;
            _queue.AddNetworkNotification(new DeviceNotification(Guid.NewGuid()));
            _queue.AddNetworkNotification(new ShareNotification(Guid.NewGuid(), "Musik"));
            _queue.AddNetworkNotification(new DeviceNotification(Guid.NewGuid()));

            Assert.Equal(new[] { NetworkNotificationType.Device, NetworkNotificationType.Share }, announced.GetGroups().ToArray());
            Assert.Equal(2, _queue.RemoveNetworkNotifications(NetworkNotificationType.Device).Count);
            Assert.Equal(new[] { NetworkNotificationType.Share }, _queue.GetAllNetworkNotifications().GetGroups().ToArray());
        }

        class Facts : IPushinfoDataCallback
        {
            public SystemStateOS GetOS() { return SystemStateOS.Windows7; }
            public decimal GetNetzmanagerVersion() { return 1.2m; }
            public string GetCurrentUser() { return "tester"; }
            public bool IsFirstUse() { return false; }
            public bool ShowMasterNotifOnly() { return false; }
            public bool MedienCenterLoginStatusValidated() { return false; }
            public bool MeineDiensteLoginStatusValidated() { return false; }
            public bool HotspotLoginDataExists() { return false; }
            public ulong NumberOfNetzmanagerStarts() { return 5; }
            public SystemStateBandwidth GetBookedBandwidth() { return SystemStateBandwidth.Bandwidth2; }
            public bool UserCreatedWLanProfileExists() { return false; }
            public bool UserCreatedHotspotProfileExists() { return false; }
            public bool ActiveLANConnectionExists() { return true; }
            public bool NetworkShareExists() { return false; }
            public bool LocalShareExists() { return false; }
            public bool UserCreatedLocalShareExists() { return false; }
            public bool SpeedportRouterExists() { return true; }
            public bool SpeedportBridgeExists() { return false; }
            public bool SpeedportPowerlanExists() { return false; }
            public bool NetworkPrinterExists() { return false; }
        }

        [Fact]
        public void PushNotificationsFollowTheSystemFactsAndStayDoneOnceClicked()
        {
            using (new TempAppData())
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<PushNotifications version='3'>"
                    + "<Notification id='router' HWRouter='true' CurrentOS='WindowsVista,Windows7' Header='Router' />"
                    + "<Notification id='norouter' HWRouter='false' Header='Kein Router' />"
                    + "<Notification id='newer' NMVersion='2.0' Header='Neue Version' />"
                    + "<Notification id='often' UsageCnt='5' BookedBW='Bandwidth2' Header='Oft benutzt' />"
                    + "</PushNotifications>");
                ELBERENCoreStorage.WriteDocument(ELBERENStorageLocation.Resources, "PushNotifications.xml", doc);

                _queue.StartPushNotificationGenerator(new Facts(), false);
                Assert.Null(_queue.PeekNotification());
                _queue.SignalINetAvailabilityChange(true);

                List<string> shown = new List<string>();
                Notification n;
                while ((n = _queue.DequeueNotification()) != null)
                    shown.Add(((PushNotification)n).Id);
                Assert.Equal(new[] { "router", "often" }, shown);

                _queue.NotificationClicked(new PushNotification("router"));
                _queue.PullBackAllPushNotifications();
                _queue.StartPushNotificationGenerator(null, false);
                Assert.Equal("often", ((PushNotification)_queue.DequeueNotification()).Id);
                Assert.Null(_queue.DequeueNotification());
            }
        }
    }
}
