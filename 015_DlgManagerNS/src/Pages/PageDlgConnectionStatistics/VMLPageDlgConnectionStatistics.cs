/*
 * Fills the connection statistics page from the application's statistics database. For the checked
 * connection types it shows the current connection, the last one and totals for a period.
 * OnSetActive sets the period to the previous month, subscribes to ConnectionChanged, sets the
 * checkboxes and starts a one-second timer. OnKillActive unsubscribes and OnHidePage disposes the
 * timer, so these calls come in pairs. Each tick queues DoUpdate, which runs one query and updates
 * all displays from the same ordered records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Welvetro.CommonUtils;
using Welvetro.Statistics.ConnectionsDatabase;
using Welvetro.Transferrate;
using MVShared.Model;
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgConnectionStatistics
{
  public class VMLPageDlgConnectionStatistics : VMLPageBase
  {
    IStatisticsDatabase manager;
    ITraceFactory _tFactory;
    ITrace _tracer;
    ITAHMAppModelMain _lorravexAppModelMain;
    IConfiguration _config;
    DoWithLambdaCatch __catcher;

    public DlgTemplateParameter param
    { get { return GetParam<DlgTemplateParameter>(); } }

    public VMPageDlgConnectionStatistics vm
    { get { return GetVM<VMPageDlgConnectionStatistics>(); } }

    /// <summary>
    /// Created anew on each OnSetActive and disposed in OnHidePage.
    /// </summary>
    private Timer _updateTimer;

    public override void OnInitPage()
    {
      base.OnInitPage();

      _tFactory = TraceFactory.Create(new DebugOutHandler((s, a) => { }));
      _tracer = _tFactory.GetDebugTracer();
      // The running Application must implement ITAHMAppModelMain; otherwise the cast yields null
      // and the next line throws.
      _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
      _config = _lorravexAppModelMain.GetIConfiguration();
      manager = _lorravexAppModelMain.GetStatistics();

      __catcher = LambdaCatchCreator.CreateTraceCatcher(_tracer);

      PageCalledOnInitPage(this);
    }

    public override bool OnSetActive()
    {
      var lastMonthInterval = GetMonthDateIntervalForLastMonth();
      vm.DateTimeFrom.Value = lastMonthInterval.From;
      vm.DateTimeTo.Value = lastMonthInterval.To;

      // Balanced by the unsubscribe in OnKillActive; activating twice without it registers the
      // handler twice.
      manager.ConnectionChanged += ConnectionChanged;
      SetInitialValues();

      // System.Threading.Timer fires on a pool thread, first after one second and then every
      // second, so the tick only queues DoUpdate on the GUI dispatcher.
      _updateTimer = new Timer(o => { _guiDispatcher.BeginInvoke(new Action(() => { DoUpdate(); })); }, null, 1000, 1000);

      return PageCalledOnSetActive(this);
    }

    /// <summary>
    /// This and the following overrides only pass the call on to the matching PageCalled method
    /// with this page.
    /// </summary>
    public override void OnShowPage()
    {
      PageCalledOnShowPage(this);
    }

    public override bool OnKillActive()
    {
      manager.ConnectionChanged -= ConnectionChanged;
      return PageCalledOnKillActive(this);
    }

    public override void OnHidePage()
    {
      _updateTimer.Dispose();
      PageCalledOnHidePage(this);
    }

    public override void OnCleanupPage()
    {
      PageCalledOnCleanupPage(this);
    }

    public override bool OnQueryIsModified()
    {
      return PageCalledOnQueryIsModified(this);
    }

    public override bool OnQueryCancel()
    {
      return PageCalledOnQueryCancel(this);
    }

    public override void OnCancel()
    {
      PageCalledOnCancel(this);
    }

    public override bool OnApply()
    {
      return PageCalledOnApply(this);
    }

    public override void OnOK()
    {
      PageCalledOnOK(this);
    }

    public override bool OnNext()
    {
      return PageCalledOnNext(this);
    }

    public override bool OnBack()
    {
      return PageCalledOnBack(this);
    }

    public override bool OnFinish()
    {
      return PageCalledOnFinish(this);
    }

    /// <summary>
    /// Computes the previous calendar month from the local clock. In January this is December of
    /// the prior year. To is midnight starting the last day, such as day 28 of February in a
    /// non-leap year. The Z suffix makes Parse read UTC and return local time.
    /// </summary>
    private LastMonthInterval GetMonthDateIntervalForLastMonth()
    {
      var currentDate = DateTime.Now;
      var currentYear = currentDate.Month == 1 ? currentDate.Year - 1 : currentDate.Year;
      var currentMonth = currentDate.Month == 1 ? 12 : currentDate.Month - 1;

      var firstDay = 1;
      var daysInMonth = DateTime.DaysInMonth(currentYear, currentMonth);

      var fromDate = DateTime.Parse(string.Format("{0}-{1}-{2}T00:00:00.0000000Z", currentYear, currentMonth, firstDay));
      var toDate = DateTime.Parse(string.Format("{0}-{1}-{2}T00:00:00.0000000Z", currentYear, currentMonth, daysInMonth));

      return new LastMonthInterval(fromDate, toDate);
    }

    private void SetInitialValues()
    {
      var currentConnection = manager.GetRecordForCurrentSession();

      var DSL = true;
      var WLAN = true;
      var Modem = true;
      var HotSpot = true;

      // Each flag ends true only if the database holds records of that type; types without records
      // get disabled checkboxes.
      DoEntriesOfTypeExist(ref DSL, ref WLAN, ref Modem, ref HotSpot);
      this.EnableCheckBoxes(DSL, WLAN, Modem, HotSpot);

      // Without a current session matching the checked types, every type with records is checked;
      // otherwise only the current session's type is.
      if(currentConnection == null || IsUIValidConnection(currentConnection) == false)
      {
        this.SetCheckBoxes(DSL, WLAN, Modem, HotSpot);
        return;
      }

      this.SetCheckBoxes(
          currentConnection.WideConnectionType == WideAreaNetworkType.WideDSL,
          currentConnection.WideConnectionType == WideAreaNetworkType.LAN && currentConnection.LocalConnectionType == LocalAreaNetworkType.WLAN,
          currentConnection.WideConnectionType == WideAreaNetworkType.WideGSM,
          currentConnection.WideConnectionType == WideAreaNetworkType.WideHotSpot);

    }

    private void SetCheckBoxes(Boolean DSL, Boolean WLAN, Boolean Modem, Boolean HotSpot)
    {
      vm.ConnectionTypeDSL.Value = DSL;
      vm.ConnectionTypeModem.Value = Modem;
      vm.ConnectionTypeHotSpot.Value = HotSpot;
      vm.ConnectionTypeWLAN.Value = WLAN;
    }

    /// <summary>
    /// The callback sorts by start time and rereads the current session. It shows that session only
    /// if its type is checked, and shows the no-data hint exactly when it is not.
    /// </summary>
    private void DoUpdate()
    {
      __catcher.Invoke(
          () =>
          {
            manager.DoQuery(
                vm.ConnectionTypeDSL.Value,
                vm.ConnectionTypeWLAN.Value,
                vm.ConnectionTypeModem.Value,
                vm.ConnectionTypeHotSpot.Value,
                (rec) =>
                {
                  var records = rec.OrderBy(r => r.StartTime);
                  var dbCurrentRecord = manager.GetRecordForCurrentSession();
                  var hasOpenConnection = IsUIValidConnection(dbCurrentRecord);
                  SetEntriesForCurrentConnection(hasOpenConnection == true ? dbCurrentRecord : null);
                  SetNoDataAdvice(hasOpenConnection == false);
                  SetLastRecord(hasOpenConnection, records);
                  SetTimeFilteredRecords(records);
                });
          });
    }

    /// <summary>
    /// With a matching open connection the newest record is that session, so the last connection is
    /// the second newest. Five records give index 3 with an open connection and index 4 without.
    /// One record with an open connection leaves the fields empty.
    /// </summary>
    private void SetLastRecord(Boolean isUIValidConnection, IEnumerable<ConnectionRecord> records)
    {
      var timedRecCount = records.Count();

      if(timedRecCount > (isUIValidConnection == true ? 1 : 0))
      {
        var record = records.ElementAt(timedRecCount - (isUIValidConnection == true ? 2 : 1));
        SetEntriesForLastConnection(IsUIValidConnection(record) == true ? record : null);
        return;
      }

      SetEntriesForLastConnection(null);
    }

    /// <summary>
    /// Only records wholly inside the period count: started at or after the From bound and ended at
    /// or before the To bound.
    /// </summary>
    private void SetTimeFilteredRecords(IEnumerable<ConnectionRecord> records)
    {
      var from = GetFromTicks();
      var to = GetToTicks();

      var timedFiltered = records.Where(r => r.StartTime >= from && r.EndTime <= to);

      this.vm.DownloadTimeSpan.Value = ToMegaByte(timedFiltered.Sum(r => r.DownloadVolumeInBytes));
      this.vm.UploadTimeSpan.Value = ToMegaByte(timedFiltered.Sum(r => r.UploadedVolumeInBytes));
      this.vm.OnlineDurationTimeSpan.Value = ToSpecifiedTimeFormat(timedFiltered.Sum(r => r.Duration));
    }

    public void UpdateValues()
    {
      _guiDispatcher.BeginInvoke(new Action(() => { DoUpdate(); }));
    }

    /// <summary>
    /// Counts the checked types: exactly one selects the singular message, and zero or several
    /// select the plural one.
    /// </summary>
    private void SetNoDataAdvice(Boolean showAdvice)
    {
      vm.NoDataShownAdviseVisibility.Value = showAdvice == true ? Visibility.Visible : Visibility.Hidden;


      var selectedConnections =
        (vm.ConnectionTypeWLAN.Value == true ? 1 : 0) +
        (vm.ConnectionTypeModem.Value == true ? 1 : 0) +
        (vm.ConnectionTypeHotSpot.Value == true ? 1 : 0) +
        (vm.ConnectionTypeDSL.Value == true ? 1 : 0);

      if(selectedConnections == 1)
      {
        vm.NoDataShownAdviseText.Value = "Es besteht aktuell keine Verbindung über die gewählte Verbindungsart.";
        return;
      }

      vm.NoDataShownAdviseText.Value = "Es besteht aktuell keine Verbindung über eine der gewählten Verbindungsarten.";
    }

    private void SetEntriesForCurrentConnection(ConnectionRecord record)
    {
      vm.DownloadCurrent.Value = record != null ? ToMegaByte(record.DownloadVolumeInBytes) : string.Empty;
      vm.UploadCurrent.Value = record != null ? ToMegaByte(record.UploadedVolumeInBytes) : string.Empty;
      vm.OnlineDurationCurrent.Value = record != null ? ToSpecifiedTimeFormat(record.Duration) : string.Empty;
    }

    private void SetEntriesForLastConnection(ConnectionRecord record)
    {
      vm.DownloadLast.Value = record != null ? ToMegaByte(record.DownloadVolumeInBytes) : string.Empty;
      vm.UploadLast.Value = record != null ? ToMegaByte(record.UploadedVolumeInBytes) : string.Empty;
      vm.OnlineDurationLast.Value = record != null ? ToSpecifiedTimeFormat(record.Duration) : string.Empty;
    }

    /// <summary>
    /// A record matches only when a checked box covers its wide-area type; WLAN means a LAN wide
    /// type with a WLAN local type.
    /// </summary>
    private Boolean IsUIValidConnection(ConnectionRecord record)
    {
      if(record == null)
        return false;

      if(record.WideConnectionType == WideAreaNetworkType.WideDSL && vm.ConnectionTypeDSL.Value == true)
        return true;

      if(record.WideConnectionType == WideAreaNetworkType.WideGSM && vm.ConnectionTypeModem.Value == true)
        return true;

      if(record.WideConnectionType == WideAreaNetworkType.WideHotSpot && vm.ConnectionTypeHotSpot.Value == true)
        return true;

      if(record.WideConnectionType == WideAreaNetworkType.LAN && record.LocalConnectionType == LocalAreaNetworkType.WLAN && vm.ConnectionTypeWLAN.Value == true)
        return true;

      return false;
    }

    /// <summary>
    /// With the month option on, the lower bound is the start of the previous month; otherwise it
    /// is the From picker, or DateTime.MinValue when empty.
    /// </summary>
    private long GetFromTicks()
    {
      var lastDateMonth = GetMonthDateIntervalForLastMonth();
      return vm.TimeSpanMonth.Value == true
          ? lastDateMonth.From.Ticks
          : (vm.DateTimeFrom.Value == null ? DateTime.MinValue.Ticks : vm.DateTimeFrom.Value.Value.Ticks);
    }

    /// <summary>
    /// Adding one day lets connections ending anytime on the last day pass; an empty To picker
    /// gives DateTime.MaxValue without the addition.
    /// </summary>
    private long GetToTicks()
    {
      var lastDateMonth = GetMonthDateIntervalForLastMonth();
      return vm.TimeSpanMonth.Value == true
          ? lastDateMonth.To.Ticks + TimeSpan.FromDays(1).Ticks
          : (vm.DateTimeTo.Value == null ? DateTime.MaxValue.Ticks : vm.DateTimeTo.Value.Value.Ticks + TimeSpan.FromDays(1).Ticks);
    }

    /// <summary>
    /// Floored TotalHours keeps counting past a day: 90,000 seconds gives 25:00:00. Zero gives an
    /// empty string.
    /// </summary>
    private String ToSpecifiedTimeFormat(long ticks)
    {
      if(ticks == 0)
        return string.Empty;

      var timeSpan = TimeSpan.FromTicks(ticks);
      return String.Format("{0:D2}:{1:d2}:{2:d2}", (Int32)Math.Floor(timeSpan.TotalHours), timeSpan.Minutes, timeSpan.Seconds);
    }

    /// <summary>
    /// Divides by 2^20 and formats with F, so 3,145,728 bytes gives 3.00 under a culture using two
    /// decimals; zero gives an empty string.
    /// </summary>
    private String ToMegaByte(long bytes)
    {
      if(bytes == 0)
        return string.Empty;

      var MegaByte = 1048576d;
      return (bytes / MegaByte).ToString("F");
    }

    /// <summary>
    /// The existence queries run on the thread raising the event; only the checkbox enabling goes
    /// through the GUI dispatcher.
    /// </summary>
    private void ConnectionChanged(object sender, ConnectionChangedEventArgs args)
    {
      var DSL = true;
      var WLAN = true;
      var Modem = true;
      var HotSpot = true;

      DoEntriesOfTypeExist(ref DSL, ref WLAN, ref Modem, ref HotSpot);

      _guiDispatcher.BeginInvoke(new Action(() =>
      {
        EnableCheckBoxes(DSL, WLAN, Modem, HotSpot);
      }));

    }

    /// <summary>
    /// Runs one query per type with only that flag set, reporting true where a query returned any
    /// record. The incoming ref values are overwritten, not combined.
    /// </summary>
    private void DoEntriesOfTypeExist(ref Boolean DSL, ref Boolean WLAN, ref Boolean Modem, ref Boolean HotSpot)
    {
      var _DSL = false;
      var _WLAN = false;
      var _Modem = false;
      var _HotSpot = false;

      __catcher.Invoke(
          () =>
          {
            manager.DoQuery(true, false, false, false, (result) =>
            {
              var DSLEntriesCount = result.Count();

              if(DSLEntriesCount > 0)
                _DSL = true;
            });
            manager.DoQuery(false, true, false, false, (result) =>
            {
              var WLANEntriesCount = result.Count();

              if(WLANEntriesCount > 0)
                _WLAN = true;
            });

            manager.DoQuery(false, false, true, false, (result) =>
            {
              var redModemEntriesCount = result.Count();

              if(redModemEntriesCount > 0)
                _Modem = true;
            });

            manager.DoQuery(false, false, false, true, (result) =>
            {
              var redHotSpotCount = result.Count();

              if(redHotSpotCount > 0)
                _HotSpot = true;
            });
          }
          );
      DSL = _DSL;
      WLAN = _WLAN;
      Modem = _Modem;
      HotSpot = _HotSpot;
    }

    private void EnableCheckBoxes(Boolean DSL, Boolean WLAN, Boolean Modem, Boolean HotSpot)
    {
      vm.ConnectionTypeDSLEnabled.Value = DSL;
      vm.ConnectionTypeHotSpotEnabled.Value = HotSpot;
      vm.ConnectionTypeModemEnabled.Value = Modem;
      vm.ConnectionTypeWLANEnabled.Value = WLAN;
    }

    private class LastMonthInterval
    {
      public LastMonthInterval(DateTime from, DateTime to)
      {
        From = from;
        To = to;
      }

      public DateTime From { get; private set; }
      public DateTime To { get; private set; }
    }


  }
}
