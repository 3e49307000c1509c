/*
 * Chooses the DataTemplate for an item in the notification display from the item's message type.
 * The four templates are assigned from outside as properties. SelectTemplate starts from
 * DefaultTemplate and swaps in one of three specialized templates only when the item is a
 * Notification whose MessageType matches one of the three listed cases.
 */
using System.Windows;
using System.Windows.Controls;
 
using MVShared.MView;

using NotificationSystem;

namespace DlgManagerNS.Pages.PageDlgNotificationSystem
{
    /// <summary>
    /// ******************************************
    /// Class: NotificationDataTemplateSelector
    /// ******************************************
    /// 
    /// The notification object is internally converted into a notification presentation object to set different presentation templates. 
    /// 
    /// </summary>
    public class NotificationDataTemplateSelector : DataTemplateSelector
    {
        #region Declarations

        // Property: DefaultTemplate
        public DataTemplate DefaultTemplate { get; set; }

        // Property: PushNotificationTemplate
        public DataTemplate PushNotificationTemplate { get; set; }

        // Property: NotificationWithHintTemplate
        public DataTemplate NotificationWithHintTemplate { get; set; }

        // Property: ApolloVolume_NotificationTemplate
        public DataTemplate ApolloVolume_NotificationTemplate { get; set; }

        #endregion Declarations

        #region Overrides

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // DefaultTemplate is the fallback for every path that does not match below: a null
            // item, an item that is not a Notification, or an unlisted message type.
            DataTemplate template = DefaultTemplate;

            // The as cast yields null for any other type, which skips the switch instead of
            // throwing.
            Notification notificationData = item as Notification;

            if(notificationData != null)
            {
                // Example: a Notification with MessageType MessageDlgNotificationWithHint gets
                // NotificationWithHintTemplate. If that property was never assigned, the result is
                // null even though DefaultTemplate is set.
                switch (notificationData.MessageType)
                {
                    case NotificationType.ApolloVolume_NotificationType:
                        {
                            template = ApolloVolume_NotificationTemplate;
                            break;
                        }

                    case NotificationType.MessageDlgNotificationWithHint:
                        {
                            template = NotificationWithHintTemplate;
                            break;
                        }

                    case NotificationType.ApolloPush_AboNotificationType:
                        {
                            template = PushNotificationTemplate;
                            break;
                        }

                    default:
                        {
                            break;
                        }

                }
            }

            return template;
        }
        #endregion Overrides
    }
}
