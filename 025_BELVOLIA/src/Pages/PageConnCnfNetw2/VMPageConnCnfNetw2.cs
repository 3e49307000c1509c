/*
 * Backs a page with two connection lists, saved connections and WLAN networks, and a command
 * toolbar for each. Toolbar clicks, routed commands and double-clicks check the current selection,
 * then pass the selected VMDConnection to vml. Whenever a selection wrapper raises
 * PropertyChanged, the matching update method recomputes which toolbar buttons are visible from
 * CanDial, ConnState and the connection's capability flags. Both refresh commands set an animation
 * flag, and a one-shot timer clears it later; StopAnimations disposes those timers and clears both
 * flags at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;

#region VMPageConnCnfNetw2

namespace BELVOLIA.Pages.PageConnCnfNetw2
{
  /// <summary>
  /// The command handlers send their work through vml, and the update methods ask vml.CanDial
  /// before deciding button visibility.
  /// </summary>
  public class VMPageConnCnfNetw2 : VMPageBaseEx<VMLPageConnCnfNetw2>
  {
    #region Construction

    /// <summary>
    /// Every MViewType wrapper is created here before any handler can read it, so the handlers and
    /// update methods never meet a null wrapper, though the wrapped value may be null.
    /// </summary>
    public VMPageConnCnfNetw2()
    {
      this.IsExpandedExp1 = new MViewType<bool>(true);
      this.IsExpandedExp2 = new MViewType<bool>(true);
      this.CMDSolveWlanProblemVisibility = new MViewType<Visibility>(Visibility.Collapsed);

      this.Connections = new CustomObservableCollection<MViewType<VMDConnection>>();
      this.ConnectionsWLAN = new CustomObservableCollection<MViewType<VMDConnection>>();

      this.BtnRefreshIsAnimatedMyConnections = new MViewType<bool>(false);
      this.BtnRefreshIsAnimatedWLANConnections = new MViewType<bool>(false);


      // The selection is a wrapper around a list item, which is itself a wrapper, so handlers test
      // both Value levels; a null value means nothing is selected and the update methods collapse
      // the selection buttons.
      this.SelectedConnectionMyConnections = new MViewType<MViewType<VMDConnection>>(value: null);
      this.SelectedConnectionMyConnections.PropertyChanged +=
        new PropertyChangedEventHandler(
          this.SelectedConnection_PropertyChanged);

      this.SelectedConnectionWLAN = new MViewType<MViewType<VMDConnection>>(value: null);
      this.SelectedConnectionWLAN.PropertyChanged +=
        new PropertyChangedEventHandler(
          this.SelectedConnectionWLAN_PropertyChanged);

      this.IsScrollIntoViewOnSelectionChangedEnabled = new MViewType<bool>(true);

      #region CommandBindings

      // These bindings only connect each static RoutedCommand to its handler; the view reaches
      // them through the Binding properties.
      this.BindingCMDSolveWlanProblem = new CommandBinding(VMPageConnCnfNetw2.CMDSolveWlanProblem);
      this.BindingCMDSolveWlanProblem.Executed += this.BindingCMDSolveWlanProblem_Executed;

      this.BindingCMDConnectionCategory = new CommandBinding(VMPageConnCnfNetw2.CMDConnectionCategory);
      this.BindingCMDConnectionCategory.Executed += this.BindingCMDConnectionCategory_Executed;

      this.BindingCMDRefreshWLANList = new CommandBinding(VMPageConnCnfNetw2.CMDRefreshWLANList);
      this.BindingCMDRefreshWLANList.Executed += this.BindingCMDRefreshWLANList_Executed;

      // This uses the constructor overload that takes the Executed handler directly, which has the
      // same effect as the += used for the other three bindings.
      this.BindingCMDRefreshMyConnections = new CommandBinding(VMPageConnCnfNetw2.CMDRefreshMyConnections,
                                                               this.BindingCMDRefreshMyConnections_Executed);

      #endregion CommandBindings

      #region CustomCommandTargets

      // ----------- MyConnections
      _customCommandTargetsMyConnections = new ObservableCollection<CustomCommandTarget>();

      // Marked visible and static here; neither update method touches this target, so it stays
      // visible whatever is selected.
      _cctMyConnectionsNewConnection =
        new CustomCommandTarget("StrNewConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Connection_New_48x48),
                                toolTip: "StrCreateNewConnection");
      _cctMyConnectionsNewConnection.Visibility.Value = Visibility.Visible;
      _cctMyConnectionsNewConnection.IsStaticElement.Value = true;
      _cctMyConnectionsNewConnection.Executed += this.cmiMyConnectionsNewConnection_Executed;

      // The other targets get no visibility here; UpdateMyConnectionsButtonVisibilityStates and
      // UpdateButtonWLANEnableStates set it from the selection.
      _cctMyConnectionsConnectSelectedConn =
        new CustomCommandTarget("StrConnectConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Connection_48x48),
                                toolTip: "StrConnectTheSelectedConnection");
      _cctMyConnectionsConnectSelectedConn.Executed += this.cmiMyConnectionsConnectSelectedConn_Executed;

      _cctMyConnectionsDisconnectSelectedconn =
        new CustomCommandTarget("StrDisconnectConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Disconnect_48x48),
                                toolTip: "StrDisconnectTheSelectedConnection");
      _cctMyConnectionsDisconnectSelectedconn.Executed += this.cmiMyConnectionsDisconnectSelectedconn_Executed;

      _cctMyConnectionsOpnSelectedConnCnf =
        new CustomCommandTarget("StrSettingsConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Connection_Setting_48x48),
                                toolTip: "StrConfigureTheSelectedConnection");
      _cctMyConnectionsOpnSelectedConnCnf.Executed += this.cmiMyConnectionsOpnSelectedConnCnf_Executed;

      _cctMyConnectionsDeleteSelectedConn =
        new CustomCommandTarget("StrDeleteConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Connection_Remove_48x48),
                                toolTip: "StrDeleteTheSelectedConnection");
      _cctMyConnectionsDeleteSelectedConn.Executed += this.cmiMyConnectionsDeleteSelectedConn_Executed;

      // The order of these Add calls is the order of the targets in the exposed collection.
      _customCommandTargetsMyConnections.Add(_cctMyConnectionsNewConnection);
      _customCommandTargetsMyConnections.Add(_cctMyConnectionsConnectSelectedConn);
      _customCommandTargetsMyConnections.Add(_cctMyConnectionsDisconnectSelectedconn);
      _customCommandTargetsMyConnections.Add(_cctMyConnectionsOpnSelectedConnCnf);
      _customCommandTargetsMyConnections.Add(_cctMyConnectionsDeleteSelectedConn);

      // ----------- WLAN
      _customCommandTargetsWLAN = new ObservableCollection<CustomCommandTarget>();

      _cctWLANConnectSelectedWLAN =
        new CustomCommandTarget("StrConnectConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Connection_48x48),
                                toolTip: "StrConnectTheSelectedWlan");
      _cctWLANConnectSelectedWLAN.Executed += this.cmiWLANConnectSelectedWLAN_Executed;

      _cctWLANDisconnectSelectedWLAN =
        new CustomCommandTarget("StrDisconnectConnection",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.Disconnect_48x48),
                                toolTip: "StrDisconnectTheSelectedWlan");
      _cctWLANDisconnectSelectedWLAN.Executed += this.cmiWLANDisconnectSelectedWLAN_Executed;

      _cctWLANStartWPSConfig4SelectedWLAN =
        new CustomCommandTarget("StrWpsConnectionCreate",
                                ImageLoaderExt.GetImageFromEnum(ImagesEnum.WPS_48x48),
                                toolTip: "StrWpsConnectionCreate");
      _cctWLANStartWPSConfig4SelectedWLAN.Executed += this._cctWLANStartWPSConfig4SelectedWLAN_Executed;

      _customCommandTargetsWLAN.Add(_cctWLANConnectSelectedWLAN);
      _customCommandTargetsWLAN.Add(_cctWLANDisconnectSelectedWLAN);
      _customCommandTargetsWLAN.Add(_cctWLANStartWPSConfig4SelectedWLAN);

      #endregion CustomCommandTargets

      // At run time the constructor ends here, so the sample connections below are only created
      // when the designer instantiates the view model.
      if (!HelperDesignTime.IsInDesignTime)
      {
        return;
      }

      var connection =
        new MViewType<VMDConnection>(
          new VMDConnection
          {
            Type = VMConnectionType.Connection_Ethernet
          });
      connection.Value.Name = "MyTestConnection";

      this.Connections.Add(connection);

      connection =
          new MViewType<VMDConnection>(
            new VMDConnection
            {
              Type = VMConnectionType.Connection_IOS
            });
      connection.Value.Name = "MyTestConnection2";
      connection.Value.ConnState = VMConnectionState.Connected;

      this.Connections.Add(connection);

      connection =
        new MViewType<VMDConnection>(
          new VMDConnection
          {
            Type = VMConnectionType.Connection_WLAN
          });
      connection.Value.Name = "MyTestConnectionWLAN";
      this.Connections.Add(connection);
    }

    #endregion construction

    #region Functions

    #region BtnRefreshMyConnection

    /// <summary>
    /// Each field holds the most recent one-shot refresh timer so that StopAnimations can dispose
    /// it.
    /// </summary>
    private Timer _timerRefreshMyConnections;

    private Timer _timerRefreshWLANConnections;

    /// <summary>
    /// Delay before a refresh animation flag is cleared: 10000 ms, that is 10 seconds.
    /// </summary>
    private int _refreshTimeMs = 10000;

    #endregion

    #region SolveWlanProblem

    public static readonly RoutedCommand CMDSolveWlanProblem
      = new RoutedCommand("CMDSolveWlanProblem", typeof(VMPageConnCnfNetw2));

    public CommandBinding BindingCMDSolveWlanProblem { get; private set; }

    private void BindingCMDSolveWlanProblem_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      this.vml.CMDSolveWlanProblem();
    }

    #endregion solveWlanProblem

    #region CustomCommandTargets

    #region MyConnections

    private readonly ObservableCollection<CustomCommandTarget> _customCommandTargetsMyConnections;

    private readonly CustomCommandTarget _cctMyConnectionsNewConnection;

    private readonly CustomCommandTarget _cctMyConnectionsConnectSelectedConn;

    private readonly CustomCommandTarget _cctMyConnectionsDisconnectSelectedconn;

    private readonly CustomCommandTarget _cctMyConnectionsOpnSelectedConnCnf;

    private readonly CustomCommandTarget _cctMyConnectionsDeleteSelectedConn;

    /// MyConnections - Create a new connection execute
    private void cmiMyConnectionsNewConnection_Executed(object sender, object parameter)
    {
      // Open the CreateConnection Page
      var todo = new VMLPageMngCMDParameter();
      // The page numbers are passed through as they stand; KillStack false asks the navigation
      // command not to clear its page stack.
      todo.TargetPage = 102;
      todo.SourcePage = 17;
      todo.KillStack = false;
      NavigationCMDs.VMLPageMngCMD.Execute(todo, null);
    }

    /// MyConnections - Connect a connection execute
    private void cmiMyConnectionsConnectSelectedConn_Executed(object sender, object parameter)
    {
      // The guard only checks the outer wrapper; a wrapper whose inner connection is null still
      // goes to vml.
      if (this.SelectedConnectionMyConnections.Value == null)
        return;
      this.vml.CMDConnectSelectedConn(this.SelectedConnectionMyConnections.Value.Value);
    }

    /// MyConnections - Disonnect a connection execute
    private void cmiMyConnectionsDisconnectSelectedconn_Executed(object sender, object parameter)
    {
      if (this.SelectedConnectionMyConnections.Value == null)
        return;
      this.vml.CMDDisconnectSelectedConn(this.SelectedConnectionMyConnections.Value.Value);
      // After the disconnect this refreshes the WLAN button states, not the MyConnections ones.
      UpdateButtonWLANEnableStates();
    }

    /// MyConnections - Configure a connection Execute
    private void cmiMyConnectionsOpnSelectedConnCnf_Executed(object sender, object parameter)
    {
      if (SelectedConnectionMyConnections.Value != null)
        vml.CMDOpenSelectedConnCnfExc(this.SelectedConnectionMyConnections.Value.Value);
    }

    /// MyConnections - Delete a connection Execute
    private void cmiMyConnectionsDeleteSelectedConn_Executed(object sender, object parameter)
    {
      if (this.SelectedConnectionMyConnections.Value == null)
        return;
      this.vml.CMDDeleteSelectedConn(this.SelectedConnectionMyConnections.Value.Value);
    }

    #endregion MyConnections

    #endregion Custom Command Targets

    #region MyConnections

    public static readonly RoutedCommand CMDRefreshMyConnections
      = new RoutedCommand("CMDRefreshMyConnectionsInPageConnCnfNetw2", typeof(VMPageConnCnfNetw2));

    public CommandBinding BindingCMDRefreshMyConnections { get; private set; }

    private void BindingCMDRefreshMyConnections_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // This refresh only runs the animation; unlike the WLAN refresh, it makes no vml call.
      this.BtnRefreshIsAnimatedMyConnections.Value = true;

      // The timer fires once, after _refreshTimeMs, because the period is Timeout.Infinite; the
      // callback runs on a thread-pool thread and clears the flag.
      this._timerRefreshMyConnections = new Timer(o =>
      {
        this.BtnRefreshIsAnimatedMyConnections.Value = false;
      }, null, this._refreshTimeMs, Timeout.Infinite);
    }

    /// <summary>
    ///   Selected entry of the list of connections
    /// </summary>
    public MViewType<MViewType<VMDConnection>> SelectedConnectionMyConnections { get;
                                                                                 set;
    }

    #endregion

    #region ConnectionCategory

    public static readonly RoutedCommand CMDConnectionCategory
      = new RoutedCommand("CMDConnectionCategoryInPageConnCnfNetw2", typeof(VMPageConnCnfNetw2));

    public CommandBinding BindingCMDConnectionCategory { get; private set; }

    private void BindingCMDConnectionCategory_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The parameter must be a VMDConnection; a null event, a null parameter or a parameter of
      // any other type is ignored silently.
      if (e == null || e.Parameter == null)
        return;

      var con = e.Parameter as VMDConnection;

      if (con == null)
        return;

      this.vml.CMDConnectionCategory(con);
    }

    #endregion ConnectionCategory

    #region WLAN

    public static readonly RoutedCommand CMDRefreshWLANList
      = new RoutedCommand("CMDRefreshWLANList", typeof(VMPageConnCnfNetw2));

    public CommandBinding BindingCMDRefreshWLANList { get; private set; }

    private void BindingCMDRefreshWLANList_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      this.BtnRefreshIsAnimatedWLANConnections.Value = true;
      // The animation flag is set before the vml call, and the timer is created after it, so the
      // 10 second countdown starts only once CMDRefreshWLANList returns.
      this.vml.CMDRefreshWLANList();

      this._timerRefreshWLANConnections = new Timer(o =>
      {
        this.BtnRefreshIsAnimatedWLANConnections.Value = false;
      }, null, this._refreshTimeMs, Timeout.Infinite);
    }

    private readonly CustomCommandTarget _cctWLANConnectSelectedWLAN;

    private readonly CustomCommandTarget _cctWLANDisconnectSelectedWLAN;

    private readonly CustomCommandTarget _cctWLANStartWPSConfig4SelectedWLAN;

    private readonly ObservableCollection<CustomCommandTarget> _customCommandTargetsWLAN;

    /// WLAN - Connect a connection execute
    private void cmiWLANConnectSelectedWLAN_Executed(object sender, object parameter)
    {
      if (this.SelectedConnectionWLAN.Value == null)
        return;

      this.vml.CMDConnectSelectedConn(this.SelectedConnectionWLAN.Value.Value);
    }

    /// WLAN - Disonnect a connection execute
    private void cmiWLANDisconnectSelectedWLAN_Executed(object sender, object parameter)
    {
      if (this.SelectedConnectionWLAN.Value == null)
        return;
      this.vml.CMDDisconnectSelectedConn(this.SelectedConnectionWLAN.Value.Value);
    }

    private void _cctWLANStartWPSConfig4SelectedWLAN_Executed(object sender, object parameter)
    {
      if (this.SelectedConnectionWLAN.Value == null)
        return;
      // The selected network goes to vml.CMDStartWPSConfig4SelectedWLAN; whether WPS is possible
      // is not checked here, since the button is only shown when IsWPSAvailable is true.
      VMDConnection conn = this.SelectedConnectionWLAN.Value.Value;
      this.vml.CMDStartWPSConfig4SelectedWLAN(conn);
    }

    /// <summary>
    ///   List of connections
    /// </summary>
    public CustomObservableCollection<MViewType<VMDConnection>> Connections { get; set; }

    /// <summary>
    ///   List of all WLAN network connections
    /// </summary>
    public CustomObservableCollection<MViewType<VMDConnection>> ConnectionsWLAN { get; set; }

    /// <summary>
    ///   Selected entry of the list of WLAN network connections
    /// </summary>
    public MViewType<MViewType<VMDConnection>> SelectedConnectionWLAN { get; set; }

    /// <summary>
    ///   List of all filter options
    /// </summary>
    public MViewType<List<string>> FilterOptions { get; set; }

    /// <summary>
    ///   Selected filter option
    /// </summary>
    public MViewType<string> SelectedFilter { get; set; }


    public MViewType<Visibility> CMDSolveWlanProblemVisibility { get; set; }

    public MViewType<double> MaxHeightExp1 { get; set; }
    public MViewType<double> MaxHeightExp2 { get; set; }

    public MViewType<double> HeightStackPanelExp { get; set; }

    public MViewType<bool> IsExpandedExp1 { get; set; }
    public MViewType<bool> IsExpandedExp2 { get; set; }

    public MViewType<bool> BtnRefreshIsAnimatedMyConnections { get; set; }
    public MViewType<bool> BtnRefreshIsAnimatedWLANConnections { get; set; }

    public MViewType<bool> IsScrollIntoViewOnSelectionChangedEnabled { get; set; }

    /// <summary>
    ///   Gets the custom command targets for MyConnection related functions.
    /// </summary>
    public ObservableCollection<CustomCommandTarget> CustomCommandTargetsMyConnections
    {
      get
      {
        return this._customCommandTargetsMyConnections;
      }
    }

    /// <summary>
    ///   Gets the custom command targets for WLAN related functions.
    /// </summary>
    public ObservableCollection<CustomCommandTarget> CustomCommandTargetsWLAN
    {
      get
      {
        return this._customCommandTargetsWLAN;
      }
    }

    /// <summary>
    /// Any PropertyChanged raised by the selection wrapper, not only a change of the selected item,
    /// recomputes the MyConnections button visibility.
    /// </summary>
    private void SelectedConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.UpdateMyConnectionsButtonVisibilityStates();
    }

    private void SelectedConnectionWLAN_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.UpdateButtonWLANEnableStates();
    }

    #region UpdateStates

    /// <summary>
    /// Connect and disconnect visibility comes from CanDial and ConnState, and WPS visibility comes
    /// from IsWPSAvailable. For example, a dialable Connected network shows Disconnect, and a
    /// dialable Disconnected one shows Connect. A non-dialable one shows neither, and any ConnState
    /// other than the three checked leaves both as they were.
    /// </summary>
    public void UpdateButtonWLANEnableStates()
    {
      if (this.SelectedConnectionWLAN.Value != null && this.SelectedConnectionWLAN.Value.Value != null)
      {
        if (this.vml.CanDial(this.SelectedConnectionWLAN.Value.Value))
        {
          if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.Connected)
          {
            this._cctWLANConnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
            this._cctWLANDisconnectSelectedWLAN.Visibility.Value = Visibility.Visible;
          }
          else if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.Disconnected)
          {
            this._cctWLANConnectSelectedWLAN.Visibility.Value = Visibility.Visible;
            this._cctWLANDisconnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
          }
          else if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.SwitchingState)
          {
            this._cctWLANConnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
            this._cctWLANDisconnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
          }
        }
        else
        {
          this._cctWLANConnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
          this._cctWLANDisconnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
        }


        // WPS visibility is decided apart from CanDial, so a network that cannot be dialed can
        // still offer WPS.
        if (this.SelectedConnectionWLAN.Value.Value.IsWPSAvailable)
        {
          this._cctWLANStartWPSConfig4SelectedWLAN.Visibility.Value = Visibility.Visible;
        }
        else
        {
          this._cctWLANStartWPSConfig4SelectedWLAN.Visibility.Value = Visibility.Collapsed;
        }
      }
      else
      {
        #region All values are collapsed

        this._cctWLANConnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
        this._cctWLANDisconnectSelectedWLAN.Visibility.Value = Visibility.Collapsed;
        
        this._cctWLANStartWPSConfig4SelectedWLAN.Visibility.Value = Visibility.Collapsed;

        #endregion
      }
    }

    /// <summary>
    /// Same scheme as the WLAN update, with Delete driven by CanDelete and Settings by
    /// CanEditEntry; the static New target is never changed here.
    /// </summary>
    public void UpdateMyConnectionsButtonVisibilityStates()
    {
      if (this.SelectedConnectionMyConnections.Value != null && this.SelectedConnectionMyConnections.Value.Value != null)
      {
        if (this.vml.CanDial(this.SelectedConnectionMyConnections.Value.Value))
        {
          // Disconnecting counts as connected here, so Disconnect stays visible while a disconnect
          // is underway; the WLAN update has no such case.
          if (this.SelectedConnectionMyConnections.Value.Value.ConnState == VMConnectionState.Connected ||
              this.SelectedConnectionMyConnections.Value.Value.ConnState == VMConnectionState.Disconnecting)
          {
            this._cctMyConnectionsDisconnectSelectedconn.Visibility.Value = Visibility.Visible;
            this._cctMyConnectionsConnectSelectedConn.Visibility.Value = Visibility.Collapsed;
          }
          else if (this.SelectedConnectionMyConnections.Value.Value.ConnState == VMConnectionState.Disconnected)
          {
            this._cctMyConnectionsDisconnectSelectedconn.Visibility.Value = Visibility.Collapsed;
            this._cctMyConnectionsConnectSelectedConn.Visibility.Value = Visibility.Visible;
          }
          else if (SelectedConnectionMyConnections.Value.Value.ConnState == VMConnectionState.SwitchingState)
          {
            this._cctMyConnectionsDisconnectSelectedconn.Visibility.Value = Visibility.Collapsed;
            this._cctMyConnectionsConnectSelectedConn.Visibility.Value = Visibility.Collapsed;
          }
        }
        else
        {
          this._cctMyConnectionsDisconnectSelectedconn.Visibility.Value = Visibility.Collapsed;
          this._cctMyConnectionsConnectSelectedConn.Visibility.Value = Visibility.Collapsed;
        }


        // Delete depends only on CanDelete, not on the connection state or on CanDial.
        if (this.SelectedConnectionMyConnections.Value.Value.CanDelete)
        {
          this._cctMyConnectionsDeleteSelectedConn.Visibility.Value = Visibility.Visible;
        }
        else
        {
          this._cctMyConnectionsDeleteSelectedConn.Visibility.Value = Visibility.Collapsed;
        }

        
        if (this.SelectedConnectionMyConnections.Value.Value.CanEditEntry)
        {
          // Settings are hidden while a connection is disconnecting, even if the entry is
          // editable.
          if (this.SelectedConnectionMyConnections.Value.Value.ConnState == VMConnectionState.Disconnecting)
          {
            this._cctMyConnectionsOpnSelectedConnCnf.Visibility.Value = Visibility.Collapsed;
          }
          else
          {
            this._cctMyConnectionsOpnSelectedConnCnf.Visibility.Value = Visibility.Visible;
          }
        }
        else
        {
          this._cctMyConnectionsOpnSelectedConnCnf.Visibility.Value = Visibility.Collapsed;
        }
      }
      else
      {
        #region All values are collapsed

        this._cctMyConnectionsDisconnectSelectedconn.Visibility.Value = Visibility.Collapsed;
        this._cctMyConnectionsConnectSelectedConn.Visibility.Value = Visibility.Collapsed;
        this._cctMyConnectionsOpnSelectedConnCnf.Visibility.Value = Visibility.Collapsed;
        this._cctMyConnectionsDeleteSelectedConn.Visibility.Value = Visibility.Collapsed;

        #endregion
      }
    }

    #endregion UpdateStates

    #region SelectedConnectionChanged

    /// <summary>
    /// A double-click in MyConnections always requests a connect, whatever ConnState or CanDial
    /// say.
    /// </summary>
    internal void SelectedElementDoubleClicked()
    {
      if (this.SelectedConnectionMyConnections.Value != null)
      {
        if (this.SelectedConnectionMyConnections.Value.Value == null)
          return;
        this.vml.CMDConnectSelectedConn(this.SelectedConnectionMyConnections.Value.Value);
      }
    }

    /// <summary>
    /// A double-click on a dialable network toggles it: Connected goes to disconnect, Disconnected
    /// goes to CMDConnectSelectedConnWLAN, and SwitchingState does nothing. A network that cannot
    /// be dialed gets a disconnect request.
    /// </summary>
    internal void SelectedWLANElementDoubleClicked()
    {
      if (this.SelectedConnectionWLAN.Value != null)
      {
        if (this.SelectedConnectionWLAN.Value.Value == null)
          return;

        if (this.vml.CanDial(this.SelectedConnectionWLAN.Value.Value))
        {
          if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.Connected)
          {
            this.vml.CMDDisconnectSelectedConn(this.SelectedConnectionWLAN.Value.Value);
          }
          else if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.Disconnected)
          {
            this.vml.CMDConnectSelectedConnWLAN(this.SelectedConnectionWLAN.Value.Value);
          }
          else if (this.SelectedConnectionWLAN.Value.Value.ConnState == VMConnectionState.SwitchingState)
          {
            return;
          }
        }
        else
          this.vml.CMDDisconnectSelectedConn(this.SelectedConnectionWLAN.Value.Value);
      }
    }

    #endregion SelectedConnectionChanged

    /// <summary>
    /// Disposes whichever timers exist, then clears both flags directly, so the buttons stop
    /// animating without waiting out the 10 seconds.
    /// </summary>
    public override void StopAnimations()
    {

      if(_timerRefreshMyConnections != null)
       _timerRefreshMyConnections.Dispose();

      if(_timerRefreshWLANConnections != null)
       _timerRefreshWLANConnections.Dispose();

      this.BtnRefreshIsAnimatedWLANConnections.Value = false;
      this.BtnRefreshIsAnimatedMyConnections.Value = false;
    }

    #endregion

    #endregion
  }

  #region Value Converter

  /// <summary>
  /// Turns the first of two bound booleans into a row height: true gives one star share of the
  /// remaining space, false gives Auto.
  /// </summary>
  class ConverterMultiGridHeight : System.Windows.Data.IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    { 
      // When there are not exactly two bool values, it returns the integer 0 rather than a
      // GridLength.
      if (values.Length != 2 || !(values[0] is bool) || !(values[1] is bool))
      {
        return 0;
      }
      
      bool bExp1 = (bool)values[0];

      // For example, values {true, false} give new GridLength(1, Star), and {false, true} give
      // GridLength.Auto; the second value is checked but never used.
      GridLength descriptionGridLength = (bExp1) ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
      return descriptionGridLength;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      // This converter only works one way; a two-way binding that writes back throws.
      throw new NotSupportedException();
    }
  }

  #endregion
}

#endregion
