/*
 * Polls the MedienCenter status on a thread-pool timer and hands each result to caller-supplied
 * handlers on a chosen dispatcher. Start sets the started flag and creates the timer. Each tick
 * checks the stored login status and network availability, asks the services-access object for the
 * info, and blocks in a nested dispatcher frame until the result callback has run. A successful
 * result is stored under a static lock and passed to the success handler, and any other status
 * goes to the failure handler. Stop aborts the pending request, clears the started flag so late
 * results are dropped, and disposes the timer.
 */
#region using

using LORRAVEX.Model;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welvetro.MSystemHlp;
using MVShared.Model;

#endregion

namespace BELVOLIA.Shared.SELROLIA
{
    /// <summary>
    /// This class provides a real-time update on the media-center information. 
    /// For every start, a new timer is launched. The first new data is available
    /// as soon as possible, next will be in the given period - see constructor.
    /// The object of this class will connect to the media-center on the server
    /// and provide the results with an event. The type, a WebDAVDriveInfo can be furhter 
    /// investigated for the content.
    /// The Events are raised on the dispatcher-thread which instanciated the object.
    /// </summary>
    public class MedienCenterInformationProvider : IDisposable
    {
        /// <summary>
        /// Signature of the success handler, which receives the drive info after a result whose
        /// status maps to success.
        /// </summary>
        public delegate void NewWebDAVInformationHandler(WebDAVDriveInfo info);
        /// <summary>
        /// Signature of the failure handler, called with the non-OK status together with whatever
        /// info came back with it.
        /// </summary>
        public delegate void NewWebDAVInformationFailedHandler(SELROLIAServicesLoginVerificationStatus status,
                                                           WebDAVDriveInfo info);
        /// <summary>
        /// Exception type that carries the login status next to its message, readable through
        /// loginStatus.
        /// </summary>
        public class NoOrInvalidMedienCenterLoginDataException : Exception
        {
            public NoOrInvalidMedienCenterLoginDataException(SELROLIAServicesLoginVerificationStatus stat,
                                                    string msg) : base(msg)
            {
                loginStatus = stat;
            }

            public SELROLIAServicesLoginVerificationStatus loginStatus { get; private set; }
        }

        /// <summary>
        /// Both handlers are set by the constructor and are invoked only through
        /// _callbackDispatcher, never directly on the timer thread.
        /// </summary>
        private NewWebDAVInformationHandler _newWebDAVInformation;
        private NewWebDAVInformationFailedHandler _newWebDAVInformationFailed;

        /// <summary>
        /// Dispatcher on which both handlers run. The first two constructors take the creating
        /// thread's dispatcher, and the third takes the one passed in.
        /// </summary>
        private Dispatcher _callbackDispatcher;

        /// <summary>
        /// Created by setup_timer on Start and disposed by Stop or Dispose.
        /// </summary>
        private Timer _MCRefreshTimer = null;
        private int _periodicity;
        /// <summary>
        /// 60000 ms, so by default the first result is requested at once and then once a minute.
        /// </summary>
        private static int defaultPeriodicity = 60000;
        /// <summary>
        /// These static fields are set on first use of the class by casting Application.Current, so
        /// an application object that lacks these interfaces makes the type fail to initialize.
        /// </summary>
        private static ITAHMAppModelMain __lorravexModelMain = 
                                    (ITAHMAppModelMain)Application.Current;
        private static IConfiguration __iConfiguration = __lorravexModelMain.GetIConfiguration();
        /// <summary>
        /// Abort delegate of the latest request. It is written on the timer thread and read by
        /// Stop, hence volatile, and it is null until the first request has been started.
        /// </summary>
        private volatile GetMedienCenterInfoAbortCall _abortCall = null;
        /// <summary>
        /// Checked by the result callback so that results arriving after Stop reach no handler.
        /// </summary>
        private volatile bool _isStarted = false;

        private static IDTAGServicesAccess __iSELROLIAServiceAccess = (IDTAGServicesAccess)Application.Current;
        private static MCommon.MInfraISClientInfoMain __misMain =
                                 __lorravexModelMain.GetMInfraISClientInfoMain();
        /// <summary>
        /// Both locks are static and so shared by every provider instance. Only one tick across all
        /// instances runs at a time, and writes of the shared info are serialized.
        /// </summary>
        private static object _SetMedienCenterInfo_lock = new object();
        private static object _timer_lock = new object();

        #region IDispose

        private bool disposed = false;

        /// <summary>
        /// Disposes the timer once. It is called with true from Dispose and with false from the
        /// finalizer, and only the first call has an effect.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            //
            // Clean none-finalizable resources here
            //
            if (null != _MCRefreshTimer)
            {
                _MCRefreshTimer.Dispose();
            }

            disposed = true;

            //
            // only, if the user has primitively called Dispose()
            //
            if (disposing)
            {
                // After an explicit Dispose the finalizer has nothing left to do, so it is
                // suppressed.
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        //
        // finalizer
        //
        ~MedienCenterInformationProvider()
        {
            // disposing has set to false, because the GC calls always the finalizer!
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Uses the default period and the current thread's dispatcher, so the object must be
        /// created on the thread whose dispatcher should run the handlers.
        /// </summary>
        public MedienCenterInformationProvider(NewWebDAVInformationHandler handler,
                                                 NewWebDAVInformationFailedHandler fHandler)
        {
            // Both handlers are required. A null one throws here rather than failing later inside
            // a dispatcher callback.
            if (null == handler || null == fHandler)
            {
                throw new ArgumentException("At least one input parameter is null!");
            }

            _newWebDAVInformation += handler;
            _newWebDAVInformationFailed += fHandler;
            _periodicity = defaultPeriodicity;

            _callbackDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// The caller-chosen period in milliseconds is not checked here. Timer rejects negative
        /// values other than -1 when Start creates it, and Start swallows that error. With -1 only
        /// the first tick fires.
        /// </summary>
        public MedienCenterInformationProvider(NewWebDAVInformationHandler handler,
                                                 NewWebDAVInformationFailedHandler fHandler, 
                                                    int periodicity)
           
        {
            if (null == handler || null == fHandler)
            {
                throw new ArgumentException("At least one input parameter is null!");
            }

            _newWebDAVInformation += handler;
            _newWebDAVInformationFailed += fHandler;
            _periodicity = periodicity;

            _callbackDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Lets the caller pick the dispatcher, for example when the object is built on a worker
        /// thread but the handlers must run elsewhere.
        /// </summary>
        public MedienCenterInformationProvider(NewWebDAVInformationHandler handler, 
                                                NewWebDAVInformationFailedHandler fHandler,
                                                 int periodicity, Dispatcher dispatcherToUse)

        {
            if (null == handler || null == fHandler)
            {
                throw new ArgumentException("At least one input parameter is null!");
            }

            _newWebDAVInformation += handler;
            _newWebDAVInformationFailed += fHandler;
            _periodicity = periodicity;

            _callbackDispatcher = dispatcherToUse;
        }

        /// <summary>
        /// Returns true only when the stored MedienCenter login status is OK and the application
        /// reports the internet as available. A null availability answer counts as unavailable.
        /// </summary>
        private bool check_preconditions()
        {
            if (__iConfiguration.MedienCenterLoginStatus != 
                              SELROLIAServicesLoginVerificationStatus.OK)
            {
                handle_login_error(__iConfiguration.MeineDiensteLoginStatus);
                return false;
            }

            if (!(__lorravexModelMain.IsINetAvailable() ?? false))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only OK yields true. Every other listed or unknown status yields false.
        /// </summary>
        private bool handle_login_error(SELROLIAServicesLoginVerificationStatus err)
        {
            SELROLIAServicesLoginVerificationStatus status = err;

            switch (status)
            {
                case SELROLIAServicesLoginVerificationStatus.OK:
                    return true;
                case SELROLIAServicesLoginVerificationStatus.nw_error:
                case SELROLIAServicesLoginVerificationStatus.invalid_login:
                case SELROLIAServicesLoginVerificationStatus.none:
                case SELROLIAServicesLoginVerificationStatus.in_progress:
                case SELROLIAServicesLoginVerificationStatus.timeout:
                case SELROLIAServicesLoginVerificationStatus.general_error:
                default:
                    return false;
            }

        }

        /// <summary>
        /// The result of this check is not used here, because each tick checks again before any
        /// request is made.
        /// </summary>
        private void setup_timer()
        {
            check_preconditions();

            // A due time of 0 fires the first tick at once on a thread-pool thread, then every
            // _periodicity ms. With the default, ticks come at 0 s, 60 s, 120 s and so on.
            _MCRefreshTimer = new Timer(_OnTimer, null,  0, _periodicity);

        }

        private void _OnTimer(Object o)
        {
            bool lockTaken = false;
            try
            {
                // Non-blocking. If a previous tick of this or any other instance is still waiting
                // for its result, this tick is skipped rather than queued.
                if (!Monitor.TryEnter(_timer_lock)) return;
                // Set only after the lock was acquired, so the finally exits only a lock this call
                // holds.
                lockTaken = true;

                if (!check_preconditions()) return;

                // The frame lets this thread run a dispatcher loop until the callback clears
                // Continue. This keeps the tick, and with it the timer lock, alive until the
                // result has been handled.
                DispatcherFrame frame = new DispatcherFrame(true);

                _abortCall = __iSELROLIAServiceAccess.GetMedienCenterInfo(__iConfiguration.MedienCenterUser,
                            __iConfiguration.MedienCenterPassword,
                            (stat, info) =>
                            {
                                try
                                {
                                    // After Stop the result is dropped, but the finally below
                                    // still releases the waiting frame.
                                    if (!_isStarted) return;

                                    if (handle_login_error(stat))
                                    {
                                        lock (_SetMedienCenterInfo_lock)
                                        {
                                            __misMain.SetMedienCenterInfos(__iConfiguration.MedienCenterUser,
                                                    info);
                                        }
                                        // BeginInvoke only queues the handler, so a slow handler
                                        // cannot hold this thread or the timer lock.
                                        _callbackDispatcher.BeginInvoke(DispatcherPriority.Normal, _newWebDAVInformation, info);
                                        
                                    }
                                    else
                                    {
                                        // The status goes as the first argument and the info in
                                        // the extra array, matching the two-parameter failure
                                        // delegate.
                                        _callbackDispatcher.BeginInvoke(DispatcherPriority.Normal, _newWebDAVInformationFailed, stat, new object[] { info });
                                    }
                                }
                                catch (Exception)
                                { }
                                finally
                                {
                                    // Ends the nested loop even if dispatching threw. Otherwise
                                    // PushFrame would not return and the timer lock would stay
                                    // held.
                                    frame.Continue = false;
                                }
                            });

                // Blocks this thread-pool thread until the callback sets Continue to false.
                Dispatcher.PushFrame(frame);
            }
            catch (Exception)
            { }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_timer_lock);
                }
            }
        }

        public void  Start()
        {
            try
            {
                // The flag is set before the timer exists so that the result of the first,
                // immediate tick is not discarded.
                _isStarted = true;
                setup_timer();
            }
            catch (Exception )
            { }
        }

        public void Stop()
        {
            try
            {
                // The pending request is aborted first, and clearing the flag then makes any
                // result still arriving be ignored.
                if(null != _abortCall)
                    _abortCall();
                _isStarted = false;
                // If Start was never called the timer is null, and the resulting exception, like
                // any other here, is swallowed.
                _MCRefreshTimer.Dispose();
            }
            catch (Exception )
            {}
        }
    }
}
