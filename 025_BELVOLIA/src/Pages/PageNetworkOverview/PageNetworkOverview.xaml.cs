using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Net.Sockets;

using MVShared.MView;
using INetAvailManager;

using BELVOLIA.Shared;
using BELVOLIA.Model;
using BELVOLIA.Model.Type;
using LORRAVEXStatisticsAdaptor;
using BELVOLIA.Shared.View.Helper;
using Welvetro.MSystemHlp.MNetworkInfo;
using BELVOLIA.Configuration;
using Welvetro.MCommon.Log;
using Welvetro.MWindowsFormsHlp;
using WindowMessages;
using BELVOLIA.Shared.Model;
using NotificationSystem.Helper;

namespace BELVOLIA.Pages.PageNetworkOverview
{        
}
