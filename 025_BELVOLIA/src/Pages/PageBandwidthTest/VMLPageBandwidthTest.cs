/*
 * Page logic for the bandwidth test. Each time the page becomes active it reports the call, sets
 * up configuration and tracing, registers for live transfer-rate updates, and starts a
 * booked-bandwidth analysis. An undetermined result schedules a retry after one second.
 * Intermediate, final and error results all go to the view model through DisplayInformation.
 * Leaving the page stops the retry timer, unregisters the rate handler and resets both rate
 * charts. Every view-model update from a callback goes through the GUI dispatcher.
 */
using System;
using System.Threading;
using System.Windows.Threading;


using MVShared.MView.BaseClasses;
using MVShared.Model;

using Welvetro.CommonUtils;
using Welvetro.Transferrate;
using Welvetro.BookedBandwidth;

using Welvetro.LORRAVEX.BookedBandwidthAdaptor;

using static BELVOLIA.Shared.MView.TAHMVMStatic;
using BELVOLIA.Shared.MView;

using DlgManagerNS;

namespace BELVOLIA.Pages.PageBandwidthTest
{
	class VMLPageBandwidthTest : VMLPageBase
	{
		private ITraceFactory _tFactory;

		#region DO NTO USE DISPOSING FROM VIEW MODEL CLASS!!!! IT GETS NOT CALLED

		private ITAHMAppModelMain _lorravexAppModelMain;
		private IConfiguration _configuration;
		private IRegisterForTransferRate _transferRateSource;

		private IBookedBandwidthAnalysis _analysis;
		private System.Threading.Timer _undeterminedTimer;

		public VMLPageBandwidthTest()
		{ }

		private void DoInGuiThread(System.Action act)
		{
			// Queues the action asynchronously on the dispatcher kept by the base class, so
			// callers return before the action runs.
			this._guiDispatcher.BeginInvoke(DispatcherPriority.Normal, act);
		}


		public VMPageBandwidthTest vm
		{
			get
			{
				// Resolves the typed view model through the base class on every access; nothing is
				// cached here.
				return this.GetVM<VMPageBandwidthTest>();
			}
		}

		#region Page overloads (OnInitPage, OnCleanupPage, OnSetActive, OnKillActive)


		public override void OnInitPage()
		{
			base.OnInitPage();
			base.PageCalledOnInitPage(this);
		}

		public override void OnShowPage()
		{
			base.PageCalledOnShowPage(this);
		}

		public override void OnHidePage()
		{
			base.PageCalledOnHidePage(this);
		}

		public override void OnCleanupPage()
		{
			base.PageCalledOnCleanupPage(this);
		}



		public override bool OnQueryIsModified()
		{
			return base.PageCalledOnQueryIsModified(this);
		}

		public override bool OnQueryCancel()
		{
			return base.PageCalledOnQueryCancel(this);
		}

		public override void OnCancel()
		{
			base.PageCalledOnCancel(this);
		}

		#endregion

		private void InitFields()
		{
			this._lorravexAppModelMain		= (ITAHMAppModelMain)System.Windows.Application.Current;
			this._configuration		    = this._lorravexAppModelMain.GetIConfiguration();

			// DebugOut discards all trace output, so tracers from this factory produce nothing
			// visible.
			this._tFactory = TraceFactory.Create(DebugOut);
		}

		/// <summary>
		/// The order matters: InitFields must set _tFactory and _configuration before the
		/// transfer-rate registration and the analysis use them.
		/// </summary>
		public override bool OnSetActive()
		{
			SendInpixBandwidthTestCalled();

			this.InitFields();
			this.InitTransferRateInformationSource();

			this.StartAnalysis();

			return base.OnSetActive();
		}

		public override bool OnKillActive()
		{
			// Disposing and nulling the timer also stops a restart that is already queued, because
			// the timer callback checks the field for null before calling StartAnalysis again.
			if (this._undeterminedTimer != null)
			{
				this._undeterminedTimer.Dispose();
				this._undeterminedTimer = null;
			}

			this.UninitTransferRateInformationSource();

			// Clears the chart data collected by BwInfoHandler, so the next activation starts with
			// empty charts.
			this.vm.BwCtrlManagerDownload.Reset();
			this.vm.BwCtrlManagerUpload.Reset();

			return base.OnKillActive();
		}


		private void SendInpixBandwidthTestCalled()
		{
			ITAHMAppModelMain itahmAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
			// Reporting is skipped silently if the application does not provide the model
			// interface or has no reporting object.
			if (null == itahmAppModelMain)
			{
				return;
			}
			IInPixReporting inpixReporting = itahmAppModelMain.GetIInPixReporting();
			if (null == inpixReporting)
			{
				return;
			}
			inpixReporting.EnqueueInPixBandwidthTestCalled();
		}


		public void StartAnalysis()
		{
			ITrace tr = _tFactory.GetDebugTracer();
			
			// The last argument turns any exception caught by the analysis into a
			// BOOKEDBANDWIDTH_ERROR display with empty strings and no router information, shown on
			// the GUI thread.
			this._analysis = BookedBandwidthAnalysis.Create(
				Welvetro.LORRAVEX.BookedBandwidthAdaptor.Soap2AccessLoginManager.Create(this._tFactory),
				Welvetro.LORRAVEX.BookedBandwidthAdaptor.SystemInfo.Create(tr, _lorravexAppModelMain),
				Welvetro.LORRAVEX.BookedBandwidthAdaptor.TR64Info.Create(tr, _lorravexAppModelMain),
				Welvetro.LORRAVEX.BookedBandwidthAdaptor.BandwidthLoginData.Create(tr, _configuration),
				Welvetro.LORRAVEX.BookedBandwidthAdaptor.DataPersistence.Create(tr, this._configuration),
				this.PostResult,
				LambdaCatchCreator.Create(
					ExceptionInfo.Default((e) =>
						this.DoInGuiThread( () =>
							this.vm.DisplayInformation(new BandwidthInformation(BandwidthAnalysisResult.BOOKEDBANDWIDTH_ERROR, "", "", "", ""), null) ))));


			// The synchronous first pass returns an intermediate result, which is displayed at
			// once. The final result arrives later through PostResult.
			DoAnalysisIntermediateResult res = this._analysis.DoAnalysis();

			this.PostIntermediateResult(res);

			// Only a plain Undetermined result retries. It creates a one-shot timer that fires
			// after 1000 ms and does not repeat.
			if (res.IntermediateAnalysis == BandwidthAnalysisResult.Undetermined)
			{
				this._undeterminedTimer = new System.Threading.Timer((o) =>
					this.DoInGuiThread(() =>
					{
						if (this._undeterminedTimer != null)
						{
							this.StartAnalysis();
						}
					}), null, 1000, System.Threading.Timeout.Infinite);
			}
		}

		private void PostIntermediateResult(DoAnalysisIntermediateResult doAnalysisIntermediateResult)
		{
			BandwidthAnalysisResult res = doAnalysisIntermediateResult.IntermediateAnalysis;

			BandwidthInformation bwInfo;
			// Both undetermined states carry the previous result vector so the view can show older
			// data. Every other state is shown from the result value alone.
			if (res == BandwidthAnalysisResult.Undetermined || res == BandwidthAnalysisResult.Undetermined_OldResultAvailable)
			{
				bwInfo = new BandwidthInformation(res, doAnalysisIntermediateResult.OldResultVector);
			}
			else
			{
				bwInfo = new BandwidthInformation(doAnalysisIntermediateResult.IntermediateAnalysis);
			}


			//// Display information
			this.vm.DisplayInformation(bwInfo,
				new BandwidthAnalysisRouterInformation(
					doAnalysisIntermediateResult.RouterState,
					(doAnalysisIntermediateResult.RouterState == BandwidthAnalysisRouterState.Compatible) ?
						doAnalysisIntermediateResult.DetectedBandWidth.Downstream.ToString() : String.Empty,
					(doAnalysisIntermediateResult.RouterState == BandwidthAnalysisRouterState.Compatible) ?
						doAnalysisIntermediateResult.DetectedBandWidth.Upstream.ToString() : String.Empty));
		}

		private void PostResult(BandwidthAnalysisResult res, IAnalysisResultVector resVector)
		{
			// The analysis callback may arrive off the GUI thread, so the view-model update is
			// dispatched.
			this.DoInGuiThread(() =>
			{
				VMPageBandwidthTest vm = this.vm;

				BandwidthInformation bwInfo;
				// Only NoAnalysis carries the result vector. Every other result is shown from its
				// value alone.
				if (res != BandwidthAnalysisResult.NoAnalysis)
				{
					bwInfo = new BandwidthInformation(res);
				}
				else
				{
					bwInfo = new BandwidthInformation(res, resVector);
				}

				vm.DisplayInformation(bwInfo, null);
			});
		}


		#region Transfer Rate update

		private void InitTransferRateInformationSource()
		{
			ITAHMAppModelMain lorravexAppModelMain = (ITAHMAppModelMain)System.Windows.Application.Current;

			this._transferRateSource = lorravexAppModelMain.GetTransferRateInformationSource();
			// The same converter is passed for both rates, and the handler is registered under the
			// "gui" tag. Exceptions from the source go to ExceptionCaught, which ignores them.
			this._transferRateSource.RegisterWithSource(
				this.BwInfoHandler, this._tFactory.GetDebugTracer(),
				this.NormTokBitperSecond,
				this.NormTokBitperSecond,
				ExceptionCaught,
				"gui");
		}
		private double NormTokBitperSecond(double value)
		{
			// Multiplies by 8 and divides by 1024, so an input of 2048 becomes 16.0.
			return (value * 8.0 ) / 1024.0;
 		}

		private void BwInfoHandler(double upload, double download)
		{
			this.vm.BwCtrlManagerDownload.AddEntry(download);
			this.vm.BwCtrlManagerUpload.AddEntry(upload);

			// The format gives one or two decimals: 3 becomes "3.0 KB/s" and 1.256 becomes "1.26
			// KB/s".
			this.vm.CurrentUpRate.Value = String.Format(String.Intern("{0:0.0#} KB/s"), upload);
			this.vm.CurrentDownRate.Value = String.Format(String.Intern("{0:0.0#} KB/s"), download);
		}

		private void UninitTransferRateInformationSource()
		{
			// Unregisters with the same handler delegate that InitTransferRateInformationSource
			// registered.
			this._transferRateSource.UnregisterFromSource(this.BwInfoHandler);
		}

		#endregion

		#endregion



		internal void ShowStatistics()
		{
			DlgConnectionStatistics.Show(_PM.wndOwnable);
		}

		#region TraceFactory

		private static void DebugOut(string str, object[] args)
		{
		}

		private static void ExceptionCaught(Exception e)
		{
		}
		#endregion
  }
}
