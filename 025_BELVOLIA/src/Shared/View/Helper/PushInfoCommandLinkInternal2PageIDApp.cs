/*
 * Maps the internal names of notification command links to application page IDs through a static
 * dictionary, returning PageIDApp.nothing for a null or unknown name.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MVShared.MView;

namespace BELVOLIA.Shared.View.Helper
{
    class PushInfoCommandLinkInternal2PageIDApp
    {
        /// <summary>
        /// Keys use the default case-sensitive ordinal string comparer, so "cmdlinkfaq" matches
        /// nothing. A duplicate key would make this initializer throw when the type is first
        /// initialized.
        /// </summary>
        static private Dictionary<string, PageIDApp> _notificationCommandLinkInternalToPageIDApp = new Dictionary<string, PageIDApp>()
        {
            {"CmdLinkConnOverview" , PageIDApp.PageConnOverview},
            {"CmdLinkHotspotSearchConn" , PageIDApp.PageHotspotSearchConn},
            {"CmdLinkNetworkOverview" , PageIDApp.PageNetworkOverview},
            {"CmdLinkRouterCnfOverview" , PageIDApp.PageRouterCnfOverview},
            {"CmdLinkSystemDiag" , PageIDApp.PageSystemDiag},
            {"CmdLinkConnTest" , PageIDApp.PageConnTest},
            {"CmdLinkSecure" , PageIDApp.PageSecure},
            {"CmdLinkFAQ" , PageIDApp.PageFAQ},
            {"CmdLinkInetLinks" , PageIDApp.PageInetLinks},
            {"CmdLinkConnCnfNetw2" , PageIDApp.PageConnCnfNetw2},
            {"CmdLinkShares" , PageIDApp.PageShares},
            {"CmdLinkSettings" , PageIDApp.PageSettings},
            {"CmdLinkHelpErrorDiag" , PageIDApp.PageHelpErrorDiag},
            {"CmdLinkStatusCheck" , PageIDApp.PageStatusCheck},
            {"CmdLinkBandwidthTest" , PageIDApp.PageBandwidthTest},
        };

        static public PageIDApp GetPageIDForNotificationCommandLinkInternal(string commandLinkInternal)
        {
            // This guard is required because Dictionary.TryGetValue throws ArgumentNullException
            // on a null key.
            if (commandLinkInternal == null)
            {
                return PageIDApp.nothing;
            }

            PageIDApp page;
            if (_notificationCommandLinkInternalToPageIDApp.TryGetValue(commandLinkInternal, out page))
            {
                return page;
            }

            // Reached for any name that is not a key, for example "CmdLinkUnknown".
            return PageIDApp.nothing;
        }
    }
}
