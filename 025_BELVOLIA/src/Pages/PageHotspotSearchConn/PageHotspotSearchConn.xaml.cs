/*
 * Declares an enum that pairs whether a hotspot is available with whether login data exists; None
 * comes first and is its zero default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MVShared.MView;


using Microsoft.Win32;
using System.Windows.Forms;

using BELVOLIA.Shared;
using BELVOLIA.Shared.Model;


using BELVOLIA.Shared.View.Helper;
using LORRAVEX.Model.INetAvailManager;

using NotificationSystem;
using DlgMisc;


namespace BELVOLIA.Pages.PageHotspotSearchConn
{
    internal enum HSAvailabilityLoginData
    {
        None,
        HSAvailableNoLoginData,
        HSNotAvailableLoginData,
        HSAvailableLoginData
    }    
}
