/*
 * Drives a wizard page that gets a WLAN profile from a router through WPS push-button
 * configuration. On activation it checks the page parameters and starts a push-button watch on the
 * adapter. Either that watch's ButtonActivated event or ActivateByUIButton leads to OnNext and
 * StartConfig. StartConfig runs WPSConfigWorker on its own thread, which waits for the button,
 * discovers the access point by SSID, runs the WPS exchange and converts the returned XML into a
 * WLanProfile. Meanwhile a progress dialog's background work waits for the worker, a cancel click
 * or the overall timeout. Outcomes travel through param.VMDPageCnfWLANWPS.Result and
 * wpsResultProfile and are turned into error text and button visibility on the view model.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;
using Welvetro.CommonUtils;

using WizConnectionNS.Shared.MView;

using DlgMisc;

namespace WizConnectionNS.Pages.PageCnfWLANWPS
{

    /// <summary>
    /// The page logic is generic over its view model and WizConnectionParameter; param, vm, _PM,
    /// _guiDispatcher and SafeOwner are not declared here and are used from the base class.
    /// </summary>
    public class VMLPageCnfWLANWPS : MVShared.MView.BaseClasses.VMLPageBaseEx<VMPageCnfWLANWPS, WizConnectionParameter>
    {
        /// <summary>
        /// Created in OnSetActive. Its ButtonActivated event is subscribed to PBEventHandler and
        /// unsubscribed before a run starts, so one press cannot start a second run.
        /// </summary>
        private PushButtonWait _pbWait;
        /// <summary>
        /// Set only after a DeviceRemoved result. DeviceFoundHandler disposes it and clears it once
        /// the same adapter reports back.
        /// </summary>
        private WaitOnWLANDevice _deviceWait;
        /// <summary>
        /// Comes from StartWaitingForButton. WaitOnPushButton blocks on it only on the UI-button
        /// path.
        /// </summary>
        private EventWaitHandle _pushButtonWaitHandle;
        /// <summary>
        /// Set on the UI thread by ActivateByUIButton and read and reset on the worker thread by
        /// WaitOnPushButton.
        /// </summary>
        private bool _activatedByUserPressingUIButton;
        private WPSDeviceParameter _wpsDeviceParams;
        private Thread _workerThread;
        /// <summary>
        /// Both handles are replaced by PrepareHandles on every run and placed in _waitHandles at
        /// their Handles index.
        /// </summary>
        private EventWaitHandle _workHandle;
        private EventWaitHandle _cancelHandle;
        private DlgTProgress _progressDialog;
        /// <summary>
        /// Captured when the instance is constructed, so it is the dispatcher of the constructing
        /// thread; PBEventHandler marshals through it.
        /// </summary>
        private Dispatcher _currentDispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Limits in milliseconds: 15000 for one discovery, 20000 for the WPS sync and 120000 for
        /// the push button.
        /// </summary>
        private int _time_to_wait_on_single_discovery_in_ms = 15000;
        private int _time_to_wait_for_wps_sync_in_ms        = 20000;
        //2 Minutes to push button
        private int _wait_for_push_button_time_out          = 120000;
        /// <summary>
        /// Starts as NumberHandles, which is neither Worker nor Cancel. Every run overwrites it in
        /// SpinWaitOnHandles before StartConfig reads it.
        /// </summary>
        private Handles _handleNo                           = Handles.NumberHandles;
        /// <summary>
        /// WaitAny returns the array index of the signalled handle. The slots must therefore match
        /// the Handles values for the cast back in SpinWaitOnHandles to name the right handle.
        /// </summary>
        private EventWaitHandle[] _waitHandles = new EventWaitHandle[(int)Handles.NumberHandles];
        /// <summary>
        /// 140000 equals the 120000 push-button limit plus the 20000 sync limit.
        /// </summary>
        private int _overall_dialog_timeout = 140000;

        /// <summary>
        /// configLock and _configRunning together keep StartConfig to one run at a time.
        /// </summary>
        private object configLock = new System.Object();
        private bool _configRunning;

        /// <summary>
        /// The numeric values serve as indices into _waitHandles; NumberHandles is the array
        /// length.
        /// </summary>
        private enum Handles : uint
        {
            Worker = 0,
            Cancel = 1,

            NumberHandles = 2
        }

        private static MVShared.Model.ITAHMAppModelMain _lorravexAppModelMain = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;

        /// <summary>
        /// This nested delegate hides System.Action inside the class, so the (Action) casts in this
        /// file refer to it.
        /// </summary>
        private delegate void Action();

        /// <summary>
        /// Carries a WPSResult so each catch site can pass it to setResult and to
        /// GetMatchingErrorDescription without parsing the message.
        /// </summary>
        class WPSConfigException : ApplicationException
        {
            public WPSConfigException(VMDPageCnfWLANWPS.WPSResult result)
                : base()
            {
                Result = result;
            }

            /// <summary>
            /// Message is a String.Format pattern filled with args.
            /// </summary>
            public WPSConfigException(VMDPageCnfWLANWPS.WPSResult result, string Message, params object[] args)
                : base(String.Format(Message, args))
            {
                Result = result;
            }

            public VMDPageCnfWLANWPS.WPSResult Result { get; private set; }
        }

        public override void OnInitPage()
        {
            base.OnInitPage();

            base.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Resets Result to Error_Undef and clears the profile, so a Success from an earlier visit
        /// is not carried into this one.
        /// </summary>
        private void PrepareParams()
        {
            WizConnectionParameter param = GetParam<WizConnectionParameter>();
            // Checks the parameter object and each nested value the page uses. An exception here
            // is caught in OnSetActive, which then cleans up and returns false.
            ParameterTester.TestObjectArgumentsOnNull(param, param.VMDPageCnfWLANWPS, param.VMDPageCnfWLANWPS.DeviceParameter, param.VMDPageCnfWLANWPS.DeviceParameter.AdapterGuid, param.VMDPageCnfWLANWPS.DeviceParameter.DeviceID, param.VMDPageCnfWLANWPS.DeviceParameter.SSID);

            param.VMDPageCnfWLANWPS.Result = VMDPageCnfWLANWPS.WPSResult.Error_Undef;
            param.VMDPageCnfWLANWPS.wpsResultProfile = null;

            _wpsDeviceParams = param.VMDPageCnfWLANWPS.DeviceParameter;
        }

        private void SetupUI()
        {
            // In the CnfWlanWPS start mode the bottom button 1 labelled "WPS aktivieren" is
            // realized collapsed. Other start modes get the Cancel and OK wizard buttons instead.
            if (param._startMode == WizConnectionStartMode.CnfWlanWPS)
                _PM.OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.Button_1, new MVShared.MView.Helper.NavigBottomParameter("WPS aktivieren", Visibility.Collapsed, true, false, false));
            else
                _PM.SetWizardButtons(MVShared.MView.BaseClasses.VMLPageManagBase.PageManagWizButtonsFlags.CancelOK);

            // The resource entry "TitleWSSID" is used as a format pattern with the SSID as {0}.
            vm.TitleWSSID.Value = String.Format((string)VMPageCnfWLANWPS.WPSDialogueNotifications.GetRDEntry("TitleWSSID"), _wpsDeviceParams.SSID);
            vm.Error.Value = VMPageCnfWLANWPS.WPSDialogueNotifications.NoError;
        }

        public override bool OnSetActive()
        {
            try
            {
                // Must run first, because the push-button watch needs the AdapterGuid and SSID it
                // stores in _wpsDeviceParams.
                PrepareParams();

                _pbWait = PushButtonWait.CreatePushButtonWait(_wpsDeviceParams.AdapterGuid, _wpsDeviceParams.SSID, OutputHelper.WriteLine);
                HookWaitingForPushButton();

                SetupUI();
            }
            catch (Exception exc)
            {
                CleanUp();

                OutputHelper.AssertAndWriteLine("Catched exception in OnSetActive of VMLPageCnfWLANWPS: {0}", exc.Message);
                // Returns false without calling the base activation.
                return false;
            }

            return base.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Called by WaitOnWLANDevice with the GUID of an adapter that appeared. The work is
        /// marshalled to the GUI dispatcher. Other adapters are ignored; for the configured one the
        /// device watch ends, the push-button watch is re-armed and the WPS button is shown again.
        /// </summary>
        private void DeviceFoundHandler(Guid deviceGuid)
        {
            _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)delegate
            {
                if (deviceGuid != param.VMDPageCnfWLANWPS.DeviceParameter.AdapterGuid)
                    return;

                vm.Error.Value = VMPageCnfWLANWPS.WPSDialogueNotifications.NoError;

                _deviceWait.Dispose();
                _deviceWait = null;

                HookWaitingForPushButton();

                vm.WPSButtonVisibility.Value = Visibility.Visible;
            });
        }

        private void HookWaitForDevice()
        {
            _deviceWait = WaitOnWLANDevice.StartWaitingOnDevice(DeviceFoundHandler, _wpsDeviceParams.AdapterGuid);
        }

        /// <summary>
        /// Adds one subscription per call, so each call has to be balanced by an unsubscribe.
        /// PBEventHandler, ActivateByUIButton and CleanUp each remove it.
        /// </summary>
        private void HookWaitingForPushButton()
        {
            _pbWait.ButtonActivated += PBEventHandler;
            // Starts a new button wait only when the current one is not alive; otherwise the
            // handle from the running wait is kept.
            if (!_pbWait.Alive())
                _pushButtonWaitHandle = _pbWait.StartWaitingForButton();
        }

        /// <summary>
        /// Raised by the push-button watch and marshalled to _currentDispatcher. A non-Success
        /// LastResult throws through WaitOnPushButtonErrorHandler before OnNext. When OnNext runs,
        /// WaitOnPushButton sees the flag unset and only rechecks LastResult, because the button
        /// was already pressed.
        /// </summary>
        private void PBEventHandler()
        {
            _currentDispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate
            {
                // Unsubscribes before anything else, so a further press during the run is not
                // handled.
                _pbWait.ButtonActivated -= PBEventHandler;
                
                try
                {
                    if (_pbWait.LastResult != PushButtonWait.Result.Success)
                        WaitOnPushButtonErrorHandler(_pbWait.LastResult);

                    OnNext();
                }
                catch (WPSConfigException exc)
                {
                    OutputHelper.WriteLine("Catched WPSConfigException with Message: {0}", string.IsNullOrEmpty(exc.Message) ? "<none>" : exc.Message);
                    setResult(exc.Result, null);

                    vm.Error.Value = GetMatchingErrorDescription(exc.Result);

                    AdaptUIToWPSResult(exc.Result);

                    // A removed adapter gets a device watch, so DeviceFoundHandler can re-arm the
                    // button when the adapter returns.
                    if (exc.Result == VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved)
                        HookWaitForDevice();
                }
                catch (Exception exc)
                {
                    OutputHelper.AssertAndWriteLine("Catched unexpected error: {0}", exc.Message);
                    setResult(VMDPageCnfWLANWPS.WPSResult.Error_Undef, null);

                    vm.Error.Value = GetMatchingErrorDescription(VMDPageCnfWLANWPS.WPSResult.Error_Undef);
                }
                // DispatcherOperationCallback must return an object; nothing is needed, so null.
                return null;
            }, null);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            CleanUp();

            return base.PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Called when the page loses activation and when activation fails. It shows the cleanup
        /// notification and unsubscribes and disposes whichever watches exist.
        /// </summary>
        public void CleanUp()
        {
            vm.Error.Value = VMPageCnfWLANWPS.WPSDialogueNotifications.CleanupNotification;

            if (_pbWait != null)
            {
                _pbWait.ButtonActivated -= PBEventHandler;
                _pbWait.Dispose();
            }

            if (_deviceWait != null)
                _deviceWait.Dispose();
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

        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            // The && short-circuits, so base navigation runs only when StartConfig returns true.
            return StartConfig() && base.PageCalledOnNext(this, false, true);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }

        /// <summary>
        /// Unsubscribes the hardware handler so a later press does not start another run, then sets
        /// the flag. WPSConfigWorker then waits up to 120000 ms for the router button.
        /// </summary>
        public void ActivateByUIButton()
        {
            _pbWait.ButtonActivated -= PBEventHandler;

            _activatedByUserPressingUIButton = true;

            OnNext();
        }

        /// <summary>
        /// Called from both the worker thread and the UI thread; it is the only writer of the page
        /// result in this class.
        /// </summary>
        private void setResult(VMDPageCnfWLANWPS.WPSResult result, WLanProfile profile)
        {
            param.VMDPageCnfWLANWPS.Result = result;
            param.VMDPageCnfWLANWPS.wpsResultProfile = profile;
        }

        /// <summary>
        /// Error_Canceled maps to NoError, so a user cancel shows no error text. Results not
        /// listed, such as Error_ProfileError and Error_Undef, fall to ErrorUndef.
        /// </summary>
        private MVShared.View.Helper.NewErrorDescription GetMatchingErrorDescription(VMDPageCnfWLANWPS.WPSResult result)
        {
            switch (result)
            {
                case VMDPageCnfWLANWPS.WPSResult.Error_NotSupported:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_NotSupported;
                case VMDPageCnfWLANWPS.WPSResult.Error_DeviceNotFound:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_WPSAPNotDiscovered;
                case VMDPageCnfWLANWPS.WPSResult.Error_WPSAPNotDiscovered:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_DeviceNotDiscovered;
                case VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_DeviceRemoved;
                case VMDPageCnfWLANWPS.WPSResult.Error_WlanApi:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_WlanApi;
                case VMDPageCnfWLANWPS.WPSResult.Error_TimeOut:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_TimeOut;
                case VMDPageCnfWLANWPS.WPSResult.Error_PushButtonNotPressed:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_PushButtonNotPressed;
                case VMDPageCnfWLANWPS.WPSResult.Error_Canceled:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.NoError;
                case VMDPageCnfWLANWPS.WPSResult.Error_ConfigFail:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.Error_ConfigFail;
                default:
                    return VMPageCnfWLANWPS.WPSDialogueNotifications.ErrorUndef; 
            }
        }

        private void AdaptUIToWPSResult(VMDPageCnfWLANWPS.WPSResult result)
        {
            SetMatchingWPSButtonVisibility(result);
        }

        /// <summary>
        /// Only Error_DeviceRemoved hides the WPS button; every other result, Success included,
        /// shows it.
        /// </summary>
        private void SetMatchingWPSButtonVisibility(VMDPageCnfWLANWPS.WPSResult result)
        {
            switch (result)
            {
                case VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved:
                    vm.WPSButtonVisibility.Value = Visibility.Hidden;
                    break;
                default:
                    vm.WPSButtonVisibility.Value = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It looks for an access point advertising the SSID and waits
        /// at most 15000 ms. The return value of WaitOnAny is not used; the outcome is judged only
        /// by HasQueryBeenSuccessful. A failed query and a TimeoutException both end as
        /// Error_WPSAPNotDiscovered.
        /// </summary>
        private WPSDiscovery SearchDevice(WPSDeviceParameter dev_param)
        {
            WPSDiscovery disco = null;
            try
            {
                disco = WPSDiscovery.CreateWPSDiscoveryMatchingSSID(dev_param.SSID, OutputHelper.WriteLine);

                FunctionDiscoveryHelper.DiscoveryNotificationEvents disco_events = disco.ExecuteDiscovery();
                disco_events.WaitOnAny(_time_to_wait_on_single_discovery_in_ms);

                if (!disco.HasQueryBeenSuccessful())
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_WPSAPNotDiscovered, "Discovery has been unsuccessful for {0}", dev_param);
            }
            catch (TimeoutException)
            {
                throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_WPSAPNotDiscovered, "Discovery for {0}, timed out after: {1}ms", dev_param, _time_to_wait_on_single_discovery_in_ms);
            }

            return disco;
        }
        
        /// <summary>
        /// Starts the push-button exchange on the discovered device and waits up to 20000 ms for
        /// its event. No signal gives Error_TimeOut, and a failed HRESULT goes through
        /// EstablishWPSLinkErrorHandler. On success the profile string is read. The using block
        /// disposes the device object on every path, including the throws.
        /// </summary>
        private string EstablishWPSLink(WPSDiscovery wps)
        {
            string profile;
            using (WPSCapableDevice wps_dev = WPSCapableDevice.CreateWPSConnectionObject(OutputHelper.WriteLine, wps))
            {
                EventWaitHandle sync_event = null;
                sync_event = wps_dev.ConnectPushButton((uint)0);

                bool synced = sync_event.WaitOne(_time_to_wait_for_wps_sync_in_ms);

                if (!synced)
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_TimeOut, "WPS link timed out after: {0}ms", _time_to_wait_for_wps_sync_in_ms);

                HRESULT hResult;
                if (!wps_dev.wasConnectionSuccessful(out hResult))
                    EstablishWPSLinkErrorHandler(hResult);

                OutputHelper.WriteLine("Successfully established WPS sync!");

                profile = wps_dev.GetWlanProfile();
            }
            return profile;
        }

        /// <summary>
        /// Always throws: E_FAIL becomes Error_ConfigFail, and any other code is asserted and
        /// becomes Error_Undef.
        /// </summary>
        private void EstablishWPSLinkErrorHandler(HRESULT hResult)
        {
            switch (hResult.Value)
            {
                case HRESULT.of_enum.E_FAIL:
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_ConfigFail);
                default:
                    OutputHelper.AssertAndWriteLine("Got error: {0}", hResult);
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_Undef);
            }
        }

        private WLanProfile ConvertWlanProfile(string profile)
        {
            WLanProfile wprofile = new WLanProfile();
            // The XML is passed as a format argument, not as the pattern, so braces inside it do
            // not disturb String.Format.
            if (!WlanProfileXMLConverter.XMLToProfile(profile, out wprofile))
                throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_ProfileError, "Could not convert XML-Profile: \n{0}", profile);

            return wprofile;
        }

        /// <summary>
        /// Runs the three steps in order: discover, exchange, convert. Only if all succeed is
        /// Success stored together with the profile.
        /// </summary>
        private void WPSSyncWithDevice()
        {
            try
            {
                WPSDiscovery disco = SearchDevice(_wpsDeviceParams);

                string profile = EstablishWPSLink(disco);

                WLanProfile wprofile = ConvertWlanProfile(profile);

                setResult(VMDPageCnfWLANWPS.WPSResult.Success, wprofile);
            }
            catch (VMLPageCnfWLANWPS.WPSConfigException)
            {
                throw;
            }
            catch (ApplicationException)
            {
                throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_ConfigFail);
            }
        }

        /// <summary>
        /// Has two paths. After the UI button the flag is cleared, the button wait is started if
        /// needed and up to 120000 ms are waited. After a hardware press no wait happens. Both
        /// paths then require LastResult to be Success.
        /// </summary>
        private void WaitOnPushButton()
        {
            if (_activatedByUserPressingUIButton)
            {
                _activatedByUserPressingUIButton = false;

                if (!_pbWait.Alive())
                    _pushButtonWaitHandle = _pbWait.StartWaitingForButton();

                if (!_pushButtonWaitHandle.WaitOne(_wait_for_push_button_time_out))
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_PushButtonNotPressed, "Waited push button timed out after: {0}ms", _wait_for_push_button_time_out);
            }

            if (_pbWait.LastResult != PushButtonWait.Result.Success)
                WaitOnPushButtonErrorHandler(_pbWait.LastResult);
        }

        /// <summary>
        /// Always throws: DeviceRemoved and WlanApiError get their own results, and anything else
        /// becomes Error_Undef.
        /// </summary>
        private void WaitOnPushButtonErrorHandler(PushButtonWait.Result res)
        {
            switch (res)
            {
                case PushButtonWait.Result.DeviceRemoved:
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved, "The WLAN adapter was removed while in use.");
                case PushButtonWait.Result.WlanApiError:
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_WlanApi, "Error using the windows WLAN Api");
                default:
                    throw new VMLPageCnfWLANWPS.WPSConfigException(VMDPageCnfWLANWPS.WPSResult.Error_Undef, "Undefined(unexpected) error: {0}", res);
            }
        }

        /// <summary>
        /// Every outcome, including an abort from CancelOperation, which ends as Error_Canceled, is
        /// written through setResult before the finally signals completion.
        /// </summary>
        private void WPSConfigWorker()
        {
            try
            {
                SetDialogueText("Bitte Drücken Sie den WLAN-Taster auf Ihrem Router (SSID: {0})", _wpsDeviceParams.SSID);
                WaitOnPushButton();

                SetDialogueText("Die WLAN Einstellungen des Routers werden abgerufen ...");
                WPSSyncWithDevice();
            }
            catch (VMLPageCnfWLANWPS.WPSConfigException exc)
            {
                OutputHelper.WriteLine("Catched WPSConfigException with Message: {0}", string.IsNullOrEmpty(exc.Message) ? "<none>" : exc.Message);
                setResult(exc.Result, null);
            }
            catch (ThreadAbortException)
            {
                OutputHelper.WriteLine("Catched thread abort exception.");
                setResult(VMDPageCnfWLANWPS.WPSResult.Error_Canceled, null);
            }
            catch (ApplicationException exc)
            {
                OutputHelper.WriteLine("Catched applicatgion exception: {0}", exc.Message);
                setResult(VMDPageCnfWLANWPS.WPSResult.Error_Undef, null);
            }
            catch (Exception exc)
            {
                OutputHelper.AssertAndWriteLine("Catched unexpected error: {0}", exc.Message);
                setResult(VMDPageCnfWLANWPS.WPSResult.Error_Undef, null);
            }
            finally
            {
                // The handle is AutoReset, so this one signal releases exactly one waiter.
                // Normally that is WaitAny in SpinWaitOnHandles; after a cancel or a timeout it is
                // the WaitOne in CancelOperation.
                _workHandle.Set();
            }
        }

        private void StartWorkerThread()
        {
            _workerThread = new Thread(WPSConfigWorker);
            _workerThread.Start();
        }

        private void PrepareHandles()
        {
            _workHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
            _cancelHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

            _waitHandles[(uint)Handles.Worker] = _workHandle;
            _waitHandles[(uint)Handles.Cancel] = _cancelHandle;
        }

        /// <summary>
        /// Only signals. The worker is stopped later in StartConfig, after WaitAny has returned
        /// Cancel.
        /// </summary>
        private void UserCancelHandler(EventArgs a)
        {
            _cancelHandle.Set();
        }

        /// <summary>
        /// Runs inside the progress dialog's worker. StartConfig recreates the handles before each
        /// run so a signal left from a previous run cannot end this wait early.
        /// </summary>
        private void SpinWaitOnHandles(object o, System.ComponentModel.DoWorkEventArgs e)
        {

            int indx = WaitHandle.WaitAny(_waitHandles, _overall_dialog_timeout);

            // On timeout _pbWait is closed before the index is stored.
            if (indx == WaitHandle.WaitTimeout)
                _pbWait.Close();

            // On timeout the index is WaitTimeout, which is neither Worker nor Cancel, so
            // StartConfig stops the worker and takes the result path.
            _handleNo = (Handles)indx;
        }

        /// <summary>
        /// Called from the worker thread. The text is formatted and assigned on the dialog's
        /// dispatcher through BeginInvoke.
        /// </summary>
        private void SetDialogueText(string text, params object[] args)
        {
            _progressDialog.BeginInvoke((Action)delegate
            {
                _progressDialog.DialogText = String.Format(text, args);
            }, DispatcherPriority.Normal);
        }

        private void SetupProgressDialog()
        {
            _progressDialog = new DlgTProgress("Starte WPS Konfiguration ... ");
            // The owner comes from SafeOwner. The cancel click is routed to UserCancelHandler
            // until CleanupProgressDialog removes it.
            _progressDialog.Owner = SafeOwner();

            _progressDialog.CancelClickedEvent.GenericEvent += UserCancelHandler;
        }

        private void StartProgressDialogAndWait()
        {
            _progressDialog.RunWorkerThread(SpinWaitOnHandles);
        }

        private void CleanupProgressDialog()
        {
            if(_progressDialog != null)
                _progressDialog.CancelClickedEvent.GenericEvent -= UserCancelHandler;
        }

        /// <summary>
        /// Returns true only for Success. Any other result also puts its matching error text on the
        /// view model.
        /// </summary>
        private bool GetConfigResult()
        {
            if (param.VMDPageCnfWLANWPS.Result == VMDPageCnfWLANWPS.WPSResult.Success)
                return true;

            vm.Error.Value = GetMatchingErrorDescription(param.VMDPageCnfWLANWPS.Result);

            return false;
        }

        /// <summary>
        /// Abort raises ThreadAbortException in the worker, whose catch writes Error_Canceled and
        /// whose finally sets _workHandle. Waiting here, with no timeout, keeps StartConfig from
        /// reading Result before the worker has written it.
        /// </summary>
        private void CancelOperation()
        {
            _workerThread.Abort();
            _waitHandles[(uint)Handles.Worker].WaitOne();
        }

        /// <summary>
        /// Called from OnNext, on either the UI thread or the dispatcher callback of the
        /// push-button event; TryEnter and the running flag make a second call return false instead of
        /// starting a second worker and dialog.
        /// </summary>
        private bool StartConfig()
        {
            if (!Monitor.TryEnter(configLock))
                return false;

            if (_configRunning)
            {
                Monitor.Exit(configLock);
                return false;
            }
            _configRunning = true;

            bool success = false;

            SetupProgressDialog();

            PrepareHandles();

            StartWorkerThread();

            // Blocks until the dialog's background wait in SpinWaitOnHandles has set _handleNo
            // from WaitAny.
            StartProgressDialogAndWait();
            
            // On a cancel, the worker has written Error_Canceled, and no error text or button
            // change is applied in this branch.
            if (Handles.Cancel == _handleNo)
            {
                success = false;
                CancelOperation();
            }
            else
            {
                // Trace of a timeout: WaitAny returns WaitTimeout, which matches neither value.
                // The worker is aborted, and Error_TimeOut then replaces the Error_Canceled it
                // wrote, so the timeout text is shown.
                if (Handles.Worker != _handleNo)
                {
                    CancelOperation();
                    setResult(VMDPageCnfWLANWPS.WPSResult.Error_TimeOut, null);
                }
                success = GetConfigResult();
                AdaptUIToWPSResult(param.VMDPageCnfWLANWPS.Result);
            }

            // A removed adapter hides the WPS button and starts a device watch, so the page can
            // recover when the adapter returns.
            if (!success && param.VMDPageCnfWLANWPS.Result == VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved)
            {
                AdaptUIToWPSResult(VMDPageCnfWLANWPS.WPSResult.Error_DeviceRemoved);
                HookWaitForDevice();
            }

            // Released before dialog cleanup; the only early return after TryEnter exits the lock
            // itself, so the lock is always exited unless an exception escapes.
            _configRunning = false;
            Monitor.Exit(configLock);

            // Runs after the lock has been released and only removes the cancel subscription.
            CleanupProgressDialog();

            return success;
        }
    }
}
