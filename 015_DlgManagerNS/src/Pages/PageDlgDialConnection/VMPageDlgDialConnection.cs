/*
 * View model for a list of network connections, with a refresh command and a Dial button whose
 * enablement follows the selected entry. Changing the selection raises PropertyChanged on
 * SelectedConnection, which re-evaluates the button through the paired VMLPageDlgDialConnection.
 * Refreshing starts a ten-second button animation and asks that logic object to reload the list. A
 * double-click dials only under the same conditions that enable the button: CanDial is true and
 * the state is Disconnected.
 */
using System;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MVShared.MView.DatabindingHelper;
using System.Windows.Input;
using System.Windows;
using System.ComponentModel;
using MVShared.MView.Helper;
using System.Threading;
using MVShared.Model;

namespace DlgManagerNS.Pages.PageDlgDialConnection
{
	public class VMPageDlgDialConnection : VMPageBase
	{
		#region Properties
		/// <summary>
		/// Two wrapper levels: the outer one holds the selection and the inner one holds the
		/// connection. Either level may be null.
		/// </summary>
		public MViewType<MViewType<VMDConnection>> SelectedConnection { get; set; }
		public CustomObservableCollection<MViewType<VMDConnection>> Connections { get; set; }
		public static readonly RoutedCommand CMDRefreshConnections = new RoutedCommand("CMDRefreshConnections", typeof(VMPageDlgDialConnection));
		public CommandBinding BindingCMDRefreshConnections { get; private set; }
		public MViewType<bool> BtnRefreshIsAnimated { get; set; }
		/// <summary>
		/// Duration of the refresh button animation: 10000 ms, which is 10 s.
		/// </summary>
		private int _refreshTimeMs = 10000;
		#endregion

		#region Accessors
		public VMLPageDlgDialConnection vml { get { return base.GetVML<VMLPageDlgDialConnection>(); } }
		public DlgDialConnectionParameter param { get { return vml.GetParam<DlgDialConnectionParameter>(); } }
		#endregion

		#region Construction
		public VMPageDlgDialConnection()
			: base()
		{
			// Databinding
			Connections = new CustomObservableCollection<MViewType<VMDConnection>>();
			SelectedConnection = new MViewType<MViewType<VMDConnection>>(null);
			SelectedConnection.PropertyChanged += new PropertyChangedEventHandler(SelectedConnection_PropertyChanged);
			BtnRefreshIsAnimated = new MViewType<bool>(false);

			// Bindings
			BindingCMDRefreshConnections = new CommandBinding(CMDRefreshConnections);
			BindingCMDRefreshConnections.Executed += new ExecutedRoutedEventHandler(BindingCMDRefreshConnections_Executed);

			// Placeholder
			if (HelperDesignTime.IsInDesignTime)
			{
				// Design view only: one entry per connection type with long names, and the RAS
				// entry is shown as connected.
				MViewType<VMDConnection> mvttemp = new MViewType<VMDConnection>(new VMDConnection());
				mvttemp.Value.Type = VMConnectionType.Lan;
				mvttemp.Value.Name = "LAN45678901234567890123456789012";
				Connections.Add(mvttemp);

				mvttemp = new MViewType<VMDConnection>(new VMDConnection());
				mvttemp.Value.Type = VMConnectionType.Ras;
				mvttemp.Value.Name = "RAS45678901234567890123456789012";
				mvttemp.Value.ConnState = VMConnectionState.Connected;
				Connections.Add(mvttemp);

				mvttemp = new MViewType<VMDConnection>(new VMDConnection());
				mvttemp.Value.Type = VMConnectionType.Wlan;
				mvttemp.Value.Name = "WLAN5678901234567890123456789012";
				Connections.Add(mvttemp);
			}
		}
		#endregion

		#region Events
		private void SelectedConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateButtonEnableStates();
		}
		#endregion

		#region RoutedCommand Implementation
		private System.Threading.Timer _timerRefreshConnections;
		/// <summary>
		/// Each run replaces _timerRefreshConnections with a new timer.
		/// </summary>
		private void BindingCMDRefreshConnections_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			BtnRefreshIsAnimated.Value = true;
			// One-shot timer: it is due after _refreshTimeMs and its period is Timeout.Infinite.
			// The callback therefore runs once on a thread-pool thread and clears the animation
			// flag.
			_timerRefreshConnections = new System.Threading.Timer(delegate(object o)
				{
					BtnRefreshIsAnimated.Value = false;
				},
				null,
				_refreshTimeMs,
				Timeout.Infinite);

			if (vml != null)
			{
				vml.UpdateConnections();
			}
		}
		#endregion

		#region Methods
		public void UpdateButtonEnableStates()
		{
			// With no selection, the button keeps its current state. Otherwise, CanDial false
			// disables it, Connected or Disconnecting disables it, Disconnected enables it, and
			// any other state leaves it unchanged.
			if (SelectedConnection.Value != null && SelectedConnection.Value.Value != null)
			{
				if (SelectedConnection.Value.Value.CanDial)
				{
					if (SelectedConnection.Value.Value.ConnState == VMConnectionState.Connected)
					{
						vml.DisableDialButton();
					}
					else if (SelectedConnection.Value.Value.ConnState == VMConnectionState.Disconnected)
					{
						vml.EnableDialButton();
					}
					else if (SelectedConnection.Value.Value.ConnState == VMConnectionState.Disconnecting)
					{
						vml.DisableDialButton();
					}
				}
				else
				{
					vml.DisableDialButton();
				}
			}
		}

		internal void SelectedElementDoubleClicked()
		{
			if (SelectedConnection.Value != null && SelectedConnection.Value.Value != null &&
				SelectedConnection.Value.Value.CanDial &&
				SelectedConnection.Value.Value.ConnState == VMConnectionState.Disconnected)
			{
				vml.CMDConnectSelectedConn(SelectedConnection.Value.Value);
			}
		}

		public override void StopAnimations()
		{
			// Disposing cancels the pending callback of the latest timer, and the flag is cleared
			// right away.
			if (_timerRefreshConnections != null) { _timerRefreshConnections.Dispose(); }
			BtnRefreshIsAnimated.Value = false;
		}
		#endregion
	}
}
