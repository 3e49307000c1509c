/*
 * Configuration handed to the dialog manager for the notification dialog. It carries the
 * view-facing notification manager and fixes the start mode and layout.
 */
using System.Windows;
using System.Windows.Controls;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Shared.Model;
using System.Windows.Threading;
using MVShared.Model;

namespace DlgManagerNS
{
    public class DlgNotificationSystemParameter : DlgManagerParameter
    {
        /// <summary>
        /// Reference to the notification system manager
        /// </summary>
        public INSManager4View NotificationSystemManager
        { get; private set; }

        public DlgNotificationSystemParameter(INSManager4View notificationManager)
        {
            NotificationSystemManager = notificationManager;

            _startMode = DlgManagerStartMode.DlgNotificationSystem;
            // The height follows the content while the width is fixed at 300, so no Height value
            // is set here.
            SizeToContent = SizeToContent.Height;
            Width = 300;
        }
    }
}
