using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Net.Sockets;

using MVShared.MView;
using LORRAVEX.Model.INetAvailManager;

using BELVOLIA.Shared;
using BELVOLIA.Shared.View.Helper;
using WindowMessages;
using BELVOLIA.Shared.Model;

namespace BELVOLIA.Pages.PageNetworkOverview
{        
}
