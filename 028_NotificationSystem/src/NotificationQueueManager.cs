using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;
using ELBEREN.CoreStorage;

namespace NotificationSystem
{
    /// <summary>
    /// The one notification queue of the program. Notifications wait ordered by QueuePrio (lower
    /// first, in arrival order within one value); a new notification of a kind already waiting
    /// replaces it. Network notifications are kept apart, grouped by type. Push notifications come
    /// from the push list in the Resources storage (PushNotifications.xml), filtered by the facts
    /// of IPushinfoDataCallback; a clicked one is remembered per user and not shown again.
    /// </summary>
    public class NotificationQueueManager : INotificationQueueManager
    {
        internal const string PushFileName = "PushNotifications.xml";

        static readonly object _instanceLock = new object();
        static NotificationQueueManager _instance;

        readonly object _queueLock = new object();
        readonly List<Notification> _queue = new List<Notification>();
        readonly GroupedList<NetworkNotificationType, NetworkNotification> _networkNotifs = new GroupedList<NetworkNotificationType, NetworkNotification>();

        readonly object _pushLock = new object();
        readonly HashSet<string> _pushGenerated = new HashSet<string>();
        IPushinfoDataCallback _pushCallback;
        bool _pushRunning;
        bool _online;

        public event NotificationChangedEventHandler TopmostNotificationChanged;
        public event NetworkNotificationChangedEventHandler NetworkNotificationChanged;

        NotificationQueueManager()
        {
        }

        public static INotificationQueueManager Create()
        {
            lock (_instanceLock)
            {
                if (_instance == null)
                    _instance = new NotificationQueueManager();
                return _instance;
            }
        }

        public static void Destroy()
        {
            lock (_instanceLock)
            {
                _instance = null;
            }
        }

        #region queue

        public void Lock()
        {
            Monitor.Enter(_queueLock);
        }

        public void Unlock()
        {
            Monitor.Exit(_queueLock);
        }

        public void EnqueueNotification(Notification notif)
        {
            if (notif == null)
                return;
            bool isTop;
            lock (_queueLock)
            {
                int same = _queue.FindIndex(n => IsSameKind(n, notif));
                if (same >= 0)
                    _queue.RemoveAt(same);
                int pos = _queue.FindIndex(n => n.QueuePrio > notif.QueuePrio);
                if (pos < 0)
                    pos = _queue.Count;
                _queue.Insert(pos, notif);
                isTop = pos == 0;
            }
            if (isTop && TopmostNotificationChanged != null)
                TopmostNotificationChanged(this, new NotificationChangedEventArgs(notif));
        }

        public Notification PeekNotification()
        {
            lock (_queueLock)
            {
                return _queue.Count > 0 ? _queue[0] : null;
            }
        }

        public Notification DequeueNotification()
        {
            lock (_queueLock)
            {
                if (_queue.Count == 0)
                    return null;
                Notification notif = _queue[0];
                _queue.RemoveAt(0);
                return notif;
            }
        }

        /// <summary>
        /// A clicked push notification is done for this user.
        /// </summary>
        public void NotificationClicked(Notification notif)
        {
            PushNotification push = notif as PushNotification;
            if (push != null && _pushCallback != null)
                MarkPushDone(push.Id);
        }

        public void NotificationClosed(Notification notif)
        {
        }

        public void NotificationPulledBack(Notification notif)
        {
            lock (_queueLock)
            {
                _queue.Remove(notif);
            }
        }

        static bool IsSameKind(Notification a, Notification b)
        {
            PushNotification pa = a as PushNotification, pb = b as PushNotification;
            if (pa != null || pb != null)
                return pa != null && pb != null && pa.Id == pb.Id;
            return a.GetType() == b.GetType();
        }

        #endregion

        #region network notifications

        public void AddNetworkNotification(NetworkNotification notif)
        {
            if (notif == null)
                return;
            GroupedList<NetworkNotificationType, NetworkNotification> all;
            lock (_queueLock)
            {
                _networkNotifs.Add(notif.MessageType, notif);
                all = _networkNotifs.Copy();
            }
            if (NetworkNotificationChanged != null)
                NetworkNotificationChanged(this, new NetworkNotificationChangedEventArgs(all));
        }

        public GroupedList<NetworkNotificationType, NetworkNotification> GetAllNetworkNotifications()
        {
            lock (_queueLock)
            {
                return _networkNotifs.Copy();
            }
        }

        public List<NetworkNotification> RemoveNetworkNotifications(NetworkNotificationType type)
        {
            lock (_queueLock)
            {
                return _networkNotifs.Remove(type);
            }
        }

        public void RemoveAllNetworkNotifications()
        {
            lock (_queueLock)
            {
                _networkNotifs.Clear();
            }
        }

        #endregion

        #region push notifications

        public void SignalINetAvailabilityChange(bool bOnline)
        {
            _online = bOnline;
            if (bOnline)
                GeneratePushNotifications();
        }

        /// <summary>
        /// A paused start only keeps the callback; the next start that is not paused generates.
        /// </summary>
        public void StartPushNotificationGenerator(IPushinfoDataCallback cbPushinfoData, bool bStartPaused)
        {
            lock (_pushLock)
            {
                if (cbPushinfoData != null)
                    _pushCallback = cbPushinfoData;
                _pushRunning = !bStartPaused && _pushCallback != null;
            }
            GeneratePushNotifications();
        }

        public void PullBackAllPushNotifications()
        {
            lock (_queueLock)
            {
                _queue.RemoveAll(n => n is PushNotification);
            }
            lock (_pushLock)
            {
                _pushGenerated.Clear();
            }
        }

        /// <summary>
        /// Loads the push list of the new version from the update server, when the stored list has
        /// another version, then generates from it.
        /// </summary>
        public void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion)
        {
            if (string.IsNullOrEmpty(newPushNotifVersion))
                return;
            XmlDocument current = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Resources, PushFileName);
            if (current != null && current.DocumentElement != null
                && current.DocumentElement.GetAttribute("version") == newPushNotifVersion)
            {
                GeneratePushNotifications();
                return;
            }
            string targetPath = ELBERENCoreStorage.MapLocationToPath(ELBERENStorageLocation.Resources, PushFileName);
            Welvetro.MSystemHlp.Web.FileRequest.FileDownload.StartDownloadAndReplace(
                Welvetro.MSystemHlp.SELROLIA.Firmware.Manager.Locations.UpdateServerUri + PushFileName,
                System.IO.Path.GetDirectoryName(targetPath), PushFileName, true, null, false, null,
                delegate(object sender, Welvetro.MSystemHlp.Web.FileRequest.DownloadResultEventArgs e)
                {
                    lock (_pushLock)
                    {
                        _pushGenerated.Clear();
                    }
                    GeneratePushNotifications();
                });
        }

        void GeneratePushNotifications()
        {
            IPushinfoDataCallback cb;
            lock (_pushLock)
            {
                if (!_pushRunning || !_online || _pushCallback == null)
                    return;
                cb = _pushCallback;
            }
            XmlDocument doc = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Resources, PushFileName);
            if (doc == null || doc.DocumentElement == null)
                return;
            HashSet<string> done = ReadPushDone(cb.GetCurrentUser());
            foreach (XmlElement item in doc.DocumentElement.SelectNodes("Notification"))
            {
                string id = item.GetAttribute("id");
                if (string.IsNullOrEmpty(id) || done.Contains(id))
                    continue;
                lock (_pushLock)
                {
                    if (_pushGenerated.Contains(id))
                        continue;
                }
                if (!PushConditionsHold(item, cb))
                    continue;
                lock (_pushLock)
                {
                    _pushGenerated.Add(id);
                }
                EnqueueNotification(CreatePushNotification(id, item));
            }
        }

        static PushNotification CreatePushNotification(string id, XmlElement item)
        {
            PushNotification push = new PushNotification(id);
            push.HeaderString = item.GetAttribute("Header");
            push.InfoString = item.GetAttribute("Info");
            push.CommandString = item.GetAttribute("Command");
            Uri link;
            if (Uri.TryCreate(item.GetAttribute("Link"), UriKind.Absolute, out link))
                push.CommandLink = link;
            push.CommandLinkInternal = item.GetAttribute("LinkInternal");
            int prio;
            if (int.TryParse(item.GetAttribute("Prio"), out prio))
                push.QueuePrio = prio;
            return push;
        }

        /// <summary>
        /// Each condition attribute present must hold; the names are those of
        /// SystemStateMissingData. NMVersion and UsageCnt are minimums, CurrentOS and BookedBW
        /// comma lists, the others true or false. Only Master="true" entries pass when the user
        /// wants master notifications only.
        /// </summary>
        static bool PushConditionsHold(XmlElement item, IPushinfoDataCallback cb)
        {
            if (cb.ShowMasterNotifOnly() && item.GetAttribute("Master") != "true")
                return false;
            foreach (XmlAttribute attr in item.Attributes)
            {
                string v = attr.Value;
                SystemStateMissingData field;
                if (!Enum.TryParse(attr.Name, false, out field))
                    continue;
                bool holds;
                switch (field)
                {
                    case SystemStateMissingData.NMVersion:
                        holds = cb.GetNetzmanagerVersion() >= decimal.Parse(v, CultureInfo.InvariantCulture);
                        break;
                    case SystemStateMissingData.UsageCnt:
                        holds = cb.NumberOfNetzmanagerStarts() >= ulong.Parse(v, CultureInfo.InvariantCulture);
                        break;
                    case SystemStateMissingData.CurrentOS:
                        holds = Array.IndexOf(v.Split(','), cb.GetOS().ToString()) >= 0;
                        break;
                    case SystemStateMissingData.BookedBW:
                        holds = Array.IndexOf(v.Split(','), cb.GetBookedBandwidth().ToString()) >= 0;
                        break;
                    default:
                        holds = bool.Parse(v) == GetFlag(field, cb);
                        break;
                }
                if (!holds)
                    return false;
            }
            return true;
        }

        static bool GetFlag(SystemStateMissingData field, IPushinfoDataCallback cb)
        {
            switch (field)
            {
                case SystemStateMissingData.UsageFirst: return cb.IsFirstUse();
                case SystemStateMissingData.ServiceMC: return cb.MedienCenterLoginStatusValidated();
                case SystemStateMissingData.ServiceMD: return cb.MeineDiensteLoginStatusValidated();
                case SystemStateMissingData.ServiceHS: return cb.HotspotLoginDataExists();
                case SystemStateMissingData.ConTypWlan: return cb.UserCreatedWLanProfileExists();
                case SystemStateMissingData.ConTypHS: return cb.UserCreatedHotspotProfileExists();
                case SystemStateMissingData.ConTypLAN: return cb.ActiveLANConnectionExists();
                case SystemStateMissingData.ShareNW: return cb.NetworkShareExists();
                case SystemStateMissingData.ShareLO: return cb.LocalShareExists();
                case SystemStateMissingData.ShareLOA: return cb.UserCreatedLocalShareExists();
                case SystemStateMissingData.HWRouter: return cb.SpeedportRouterExists();
                case SystemStateMissingData.HWBridge: return cb.SpeedportBridgeExists();
                case SystemStateMissingData.HWPowerl: return cb.SpeedportPowerlanExists();
                default: return cb.NetworkPrinterExists();
            }
        }

        static string PushDoneFileName(string user)
        {
            return "PushNotificationsDone_" + user + ".xml";
        }

        static HashSet<string> ReadPushDone(string user)
        {
            HashSet<string> done = new HashSet<string>();
            XmlDocument doc = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Resources, PushDoneFileName(user));
            if (doc != null && doc.DocumentElement != null)
                foreach (XmlElement item in doc.DocumentElement.SelectNodes("Done"))
                    done.Add(item.GetAttribute("id"));
            return done;
        }

        void MarkPushDone(string id)
        {
            string user = _pushCallback.GetCurrentUser();
            XmlDocument doc = ELBERENCoreStorage.ReadDocument(ELBERENStorageLocation.Resources, PushDoneFileName(user));
            if (doc == null || doc.DocumentElement == null)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateElement("PushNotificationsDone"));
            }
            XmlElement item = doc.CreateElement("Done");
            item.SetAttribute("id", id);
            doc.DocumentElement.AppendChild(item);
            ELBERENCoreStorage.WriteDocument(ELBERENStorageLocation.Resources, PushDoneFileName(user), doc);
        }

        #endregion
    }
}
