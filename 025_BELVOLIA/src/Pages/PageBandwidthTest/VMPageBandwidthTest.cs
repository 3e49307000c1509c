/*
 * View model for the bandwidth test page. It holds one MViewType Visibility per panel and
 * MViewType strings for the line and router values. DisplayInformation is the entry point for
 * results: it copies the values, switches the bandwidth panels through SetBandwidthState, then
 * updates the router panels, and CalculateInterDependencies decides whether the
 * booked-versus-router difference panel shows. The last router state is kept in
 * _currentRouterState, so a call that carries no router information can still be evaluated. User
 * actions, meaning the login command and clicks on either BandwidthControlManager, are forwarded
 * to the VMLPageBandwidthTest returned by vml.
 */
using System;
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using Welvetro.CommonUtils;
using Welvetro.BookedBandwidth;
using BELVOLIA.Shared;
using WizConnectionNS.Shared.MView;
using A;

namespace BELVOLIA.Pages.PageBandwidthTest {
	internal class VMPageBandwidthTest : VMPageBase {
		/// <summary>
		/// Holds the last router state seen by DisplayInformation. It starts as
		/// RouterProbablyNotDetected, which never enables the difference panel, until a call brings
		/// router information.
		/// </summary>
		BandwidthAnalysisRouterState _currentRouterState = BandwidthAnalysisRouterState.RouterProbablyNotDetected;
		/// <summary>
		/// Created in CreateDatabindingProperties; both bandwidth managers take their debug tracer
		/// from it.
		/// </summary>
		ITraceFactory _tFactory;


		public VMPageBandwidthTest () {
			// Must run first. The design-time block below assigns .Value on these properties,
			// which are null until this call creates them.
			CreateDatabindingProperties ();

			// Execution of this command is routed to CCTNewBandbreitenAnalyseLogin_Executed.
			this.CCTNewBandbreitenAnalyseLogin = new CustomCommandTarget();
			this.CCTNewBandbreitenAnalyseLogin.Executed += new CustomMenuItemEventHandler(CCTNewBandbreitenAnalyseLogin_Executed);

			// In a designer preview, the listed panels are made visible and filled with sample
			// text, so the layout can be inspected at once.
			if (HelperDesignTime.IsInDesignTime) {
				this.VisiPrerequisiteDetection.Value = Visibility.Visible;
				this.VisiBandwidthInfo.Value = Visibility.Visible;
				VisiBandwidthInfoNoLoginData.Value = Visibility.Visible;
				VisiBandwidthInfoPartIncorrectLoginData.Value = Visibility.Visible;
				VisiBandwidthInfoBackendNotAvailable.Value = Visibility.Visible;
				VisiRouterInfo.Value = Visibility.Visible;
				VisiRouterNotDetectedInfo.Value = Visibility.Visible;
				VisiInetNotAvailable.Value = Visibility.Visible;
				VisiInetNotAvailableNoOldData.Value = Visibility.Visible;
				VisiBandwidthControl.Value = Visibility.Visible;

				this.BandwidthInfoAccTec.Value = Q.B(86368);
				this.BandwidthInfoFastPath.Value = Q.B(86381);
				this.BandwidthInfoDownStream.Value = Q.B(86398);
				this.BandwidthInfoUpStream.Value = Q.B(86419);
				this.RouterInfoDownStream.Value = Q.B(86436);
				this.RouterInfoUpStream.Value = Q.B(86469);
				this.CurrentDownRate.Value = Q.B(86498);
				this.CurrentUpRate.Value = Q.B(86515);
				BandwidthInformation dbgBandwidthInformation = new BandwidthInformation (BandwidthAnalysisResult.TongueTagsLoginDataIncorrect, Q.B(86528),  Q.B(86557),  Q.B(86594),  Q.B(86611));
				BandwidthAnalysisRouterInformation dbgRouterInformation = new BandwidthAnalysisRouterInformation(BandwidthAnalysisRouterState.RouterNotDetected, Q.B(86628), Q.B(86641));
			}
		}


		/// <summary>
		/// Page logic object obtained through GetVML; the command handler and the click handlers
		/// forward their work to it.
		/// </summary>
		public VMLPageBandwidthTest vml { get { return GetVML<VMLPageBandwidthTest> (); } }


		public MViewType<Visibility> VisiPrerequisiteDetection { get; set; }
		public MViewType<Visibility> VisiBandwidthInfo { get; set; }
		public MViewType<Visibility> VisiBandwidthInfoNoLoginData { get; set; }
		public MViewType<Visibility> VisiBandwidthInfoPartIncorrectLoginData { get; set; }
		public MViewType<Visibility> VisiBandwidthInfoBackendNotAvailable { get; set; }
		public MViewType<Visibility> VisiRouterInfo { get; set; }
		public MViewType<Visibility> VisiRouterNotDetectedInfo { get; set; }
		public MViewType<Visibility> VisiInetNotAvailable { get; set; }
		public MViewType<Visibility> VisiInetNotAvailableNoOldData { get; set; }
		public MViewType<Visibility> VisiBandwidthControl { get; set; }
		public MViewType<Visibility> VisiDifferenceBetweenBookedAndRouterBandwidth { get; set; }
		public MViewType<Visibility> VisiBandwidthInAnalysis { get; set; }

		public MViewType<String> BandwidthInfoAccTec { get; set; }
		public MViewType<String> BandwidthInfoFastPath { get; set; }
		public MViewType<String> BandwidthInfoDownStream { get; set; }
		public MViewType<String> BandwidthInfoUpStream { get; set; }
		public MViewType<String> RouterInfoDownStream { get; set; }
		public MViewType<String> RouterInfoUpStream { get; set; }
		public MViewType<String> CurrentUpRate { get; set; }
		public MViewType<String> CurrentDownRate { get; set; }

		public BandwidthControlManager BwCtrlManagerDownload { get; set; }
		public BandwidthControlManager BwCtrlManagerUpload { get; set; }

		public CustomCommandTarget CCTNewBandbreitenAnalyseLogin { get; set; }


		/// <summary>
		/// Calls CallWizConn.CallCnfSELROLIAServices in BandwidthAnalyser mode first. Only after
		/// that call returns does it ask the page logic to start a new analysis.
		/// </summary>
		void CCTNewBandbreitenAnalyseLogin_Executed (object sender, object parameter) {
			CallWizConn.CallCnfSELROLIAServices (WizConnectionStartMode.BandwidthAnalyser);
			vml.StartAnalysis ();
		}


		/// <summary>
		/// Static, so all instances share one no-op trace handler. The ?? assignment in the
		/// TraceFactory call creates it on first use and reuses it afterwards.
		/// </summary>
		static DebugOutHandler _debugOutHandlerBandwidthTest;
		/// <summary>
		/// Every panel starts collapsed and every text starts empty, so nothing shows until the
		/// first SetBandwidthState or SetRouterState call.
		/// </summary>
		private void CreateDatabindingProperties() {
			this.VisiPrerequisiteDetection = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthInfo = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthInfoNoLoginData = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthInfoPartIncorrectLoginData = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthInfoBackendNotAvailable = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiRouterInfo = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiRouterNotDetectedInfo = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiInetNotAvailable = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiInetNotAvailableNoOldData = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthControl = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiDifferenceBetweenBookedAndRouterBandwidth = new MViewType<Visibility> (Visibility.Collapsed);
			this.VisiBandwidthInAnalysis = new MViewType<Visibility> (Visibility.Collapsed);

			this.BandwidthInfoAccTec = new MViewType<String> ("");
			this.BandwidthInfoFastPath = new MViewType<String> ("");
			this.BandwidthInfoDownStream = new MViewType<String> ("");
			this.BandwidthInfoUpStream = new MViewType<String> ("");
			this.RouterInfoDownStream = new MViewType<String> ("");
			this.RouterInfoUpStream = new MViewType<String> ("");
			this.CurrentDownRate = new MViewType<String> ("");
			this.CurrentUpRate = new MViewType<String> ("");

			_tFactory = TraceFactory.Create (_debugOutHandlerBandwidthTest ?? (_debugOutHandlerBandwidthTest = (str,args) => { } ));

			// Dispatcher.CurrentDispatcher returns the dispatcher of the constructing thread, so
			// both managers are bound to whichever thread creates this view model.
			BwCtrlManagerDownload = new BandwidthControlManager (System.Windows.Threading.Dispatcher.CurrentDispatcher, _tFactory.GetDebugTracer ());
			BwCtrlManagerUpload = new BandwidthControlManager (System.Windows.Threading.Dispatcher.CurrentDispatcher, _tFactory.GetDebugTracer ());

			// Clicks on either the download or the upload control lead to the same statistics
			// view.
			BwCtrlManagerDownload.ControlClicked += new EventHandler (BwCtrlManagerDownload_ControlClicked);
			BwCtrlManagerUpload.ControlClicked += new EventHandler (BwCtrlManagerUpload_ControlClicked); 
		}


		/// <summary>
		/// Collapses every bandwidth panel, including the difference panel, but leaves the two
		/// router panels alone. SetEverythingRouterToCollapsed handles those, so bandwidth and
		/// router states can change independently.
		/// </summary>
		void SetEverythingBandwidthToCollapsed () {
			this.VisiPrerequisiteDetection.Value = Visibility.Collapsed;
			this.VisiBandwidthInfo.Value = Visibility.Collapsed;
			this.VisiBandwidthInfoNoLoginData.Value = Visibility.Collapsed;
			this.VisiBandwidthInfoPartIncorrectLoginData.Value = Visibility.Collapsed;
			this.VisiBandwidthInfoBackendNotAvailable.Value = Visibility.Collapsed;
			this.VisiInetNotAvailable.Value = Visibility.Collapsed;
			this.VisiInetNotAvailableNoOldData.Value = Visibility.Collapsed;
			this.VisiBandwidthControl.Value = Visibility.Collapsed;
			this.VisiDifferenceBetweenBookedAndRouterBandwidth.Value = Visibility.Collapsed;
			this.VisiBandwidthInAnalysis.Value = Visibility.Collapsed;
		}


		void SetEverythingRouterToCollapsed () {
			VisiRouterInfo.Value = Visibility.Collapsed;
			VisiRouterNotDetectedInfo.Value = Visibility.Collapsed;
		}

		/// <summary>
		/// After collapsing all bandwidth panels, only the panels for the given state are shown. A
		/// state not listed in the switch leaves every bandwidth panel collapsed. TotNotAvailable
		/// and NewestLoginIsInvalid show the same panels. InternetProbablyNotAvailable keeps the
		/// info panel next to the no-internet hint but hides the bandwidth control.
		/// </summary>
		private void SetBandwidthState (BandwidthAnalysisResult state) {
			SetEverythingBandwidthToCollapsed ();

			switch (state) {
				case BandwidthAnalysisResult.PrerequisitesAreRunning:
					VisiPrerequisiteDetection.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.ValuesAvailable:
					VisiBandwidthInfo.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.AnalysisCurrentlyProgressing:
					VisiBandwidthInAnalysis.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.TongueTagsLoginDataMissing:
					VisiBandwidthInfoNoLoginData.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.TongueTagsLoginDataIncorrect:
					VisiBandwidthInfoPartIncorrectLoginData.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.TotNotAvailable:
					VisiBandwidthInfoBackendNotAvailable.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.NewestLoginIsInvalid:
					VisiBandwidthInfoBackendNotAvailable.Value = Visibility.Visible;
					VisiBandwidthControl.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.InternetProbablyNotAvailable:
					VisiBandwidthInfo.Value = Visibility.Visible;
					VisiInetNotAvailable.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisResult.NoForeignProviderLogin:
					VisiInetNotAvailableNoOldData.Value = Visibility.Visible;
					break;
			}
		}


		/// <summary>
		/// Only OK and RouterNotDetected show a panel. Any other state, such as
		/// RouterProbablyNotDetected, leaves both router panels collapsed.
		/// </summary>
		void SetRouterState (BandwidthAnalysisRouterState state) {
			SetEverythingRouterToCollapsed ();

			switch (state) {
				case BandwidthAnalysisRouterState.OK:
					VisiRouterInfo.Value = Visibility.Visible;
					break;
				case BandwidthAnalysisRouterState.RouterNotDetected:
					VisiRouterNotDetectedInfo.Value = Visibility.Visible;
					break;
			}
		}


		private void BwCtrlManagerUpload_ControlClicked (object sender, EventArgs e) {
			ShowStatistics ();
		}


		private void BwCtrlManagerDownload_ControlClicked (object sender, EventArgs e) {
			ShowStatistics ();
		}


		/// <summary>
		/// Both control-click handlers end here, and it forwards straight to vml.
		/// </summary>
		private void ShowStatistics () {
			vml.ShowStatistics ();
		}


		/// <summary>
		/// Bandwidth texts and panels are updated on every call. Router texts and panels change
		/// only when routerInformation is not null; otherwise they keep their last values.
		/// </summary>
		public void DisplayInformation (BandwidthInformation bandWidthInformation, BandwidthAnalysisRouterInformation routerInformation) {
			ParameterTester.TestObjectArgumentsOnNull (bandWidthInformation);
			this.BandwidthInfoAccTec.Value = bandWidthInformation.AccTec;
			this.BandwidthInfoDownStream.Value = bandWidthInformation.DownStream;
			this.BandwidthInfoFastPath.Value = bandWidthInformation.FastPath;
			this.BandwidthInfoUpStream.Value = bandWidthInformation.UpStream;
			// This must run before CalculateInterDependencies. It collapses the difference panel,
			// which CalculateInterDependencies may then make visible again; the reverse order
			// would always leave it hidden.
			SetBandwidthState (bandWidthInformation.BandwidthState);

			// Without router information, the stored router state is used instead. For example, if
			// the last call reported OK and this call reports ValuesAvailable, the difference
			// panel still shows.
			if (routerInformation == null) {
				CalculateInterDependencies (_currentRouterState, bandWidthInformation.BandwidthState);
				return;
			}

			// Uses the incoming router state directly, before it is stored in _currentRouterState.
			CalculateInterDependencies (routerInformation.RouterState, bandWidthInformation.BandwidthState);
			_currentRouterState = routerInformation.RouterState;
			this.RouterInfoDownStream.Value = routerInformation.RouterInfoDownStream;
			this.RouterInfoUpStream.Value = routerInformation.RouterInfoUpStream;

			_currentRouterState = routerInformation.RouterState;
			SetRouterState (routerInformation.RouterState);

		}


		/// <summary>
		/// Only ever sets the difference panel to visible; hiding it relies on SetBandwidthState
		/// having collapsed it first. It shows only when the router state is OK and the bandwidth
		/// state is NewestLoginIsInvalid or ValuesAvailable.
		/// </summary>
		private void CalculateInterDependencies (BandwidthAnalysisRouterState routerState, BandwidthAnalysisResult bandwidthState) {
			if (routerState ==BandwidthAnalysisRouterState.OK) {
				if ( bandwidthState == BandwidthAnalysisResult.NewestLoginIsInvalid  || bandwidthState == BandwidthAnalysisResult.ValuesAvailable) {
					VisiDifferenceBetweenBookedAndRouterBandwidth.Value = Visibility.Visible;
				}
			}
		}

	}
}
