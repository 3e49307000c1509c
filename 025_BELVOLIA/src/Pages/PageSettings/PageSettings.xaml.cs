/*
 * Declares the enum naming the settings page's expander sections; None comes first, so it is the
 * zero default.
 */
using System.Windows;
using System.Windows.Controls;
using BELVOLIA.Shared;
using BELVOLIA.Shared.View;
using BELVOLIA.Shared.View.Helper;
using MVShared.MView;
using System.Windows.Media.Animation;



namespace BELVOLIA.Pages.PageSettings
{
    internal enum SettingsExpander { None, General, Connections, SELROLIAServices, BandwidthTest, NetworkScan }
}
