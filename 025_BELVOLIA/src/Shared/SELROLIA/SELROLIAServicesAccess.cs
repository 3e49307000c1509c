/*
 * Wraps the remote account services behind static methods. These cover credential checks against a
 * security token service, a bandwidth-data check built on that, an asynchronous MedienCenter
 * drive-info request, and creation of a single-sign-on URL. The first three report
 * SELROLIAServicesLoginVerificationStatus values and map failures to nw_error, invalid_login or
 * general_error instead of throwing, while the SSO method lets errors propagate. A static lock
 * makes a caller that arrives while another thread is starting a drive-info request get
 * in_progress instead of a second request. The application model and configuration are read once
 * from Application.Current when the class is first used.
 */
#region using

using System;
using System.Windows;
using Welvetro.MSystemHlp;
using com.telekom.idm.sts.library;
using com.telekom.idm.sts.library.impl;
using com.telekom.idm.sts.library.systemConnection;
using LORRAVEX.Model;
using MVShared.Model;
using System.Threading;
using com.telekom.idm.sts.library.util;
using Welvetro.LORRAVEX.BookedBandwidthAdaptor;
using Welvetro.BookedBandwidth;
using Welvetro.CommonUtils;

#endregion

namespace BELVOLIA.Shared.SELROLIA
{
    /// <summary>
    /// This class provides access to SELROLIA services.
    /// The access to the services needs some protected source code (web service proxies etc.).
    /// This class is meant to be the lorravex-application's only interface to these services.
    /// WebService-interface-definitions etc. should be encapsulated in this class.
    /// </summary>
    public static class SELROLIAServicesAccess
    {
        /// <summary>
        /// Uses as, so a non-matching application object gives null. The next initializer then
        /// throws, which makes the whole class unusable.
        /// </summary>
        private static ITAHMAppModelMain _lorravexAppModel = Application.Current as ITAHMAppModelMain;
        private static IConfiguration _lorravexConfig = _lorravexAppModel.GetIConfiguration();
        /// <summary>
        /// Held only while a drive-info request is being started, in the credentials overload of
        /// GetMedienCenterInfo.
        /// </summary>
        private static Object _MedienCenterLock = new Object();

        #region SELROLIAServicesAccess Interface Methods

        /// <summary>
        /// Checks credentials by requesting a token, using the part of the login before '@' and the
        /// part after it. Every failure is returned as a status and never thrown, and a null login
        /// also ends as general_error through the catch-all.
        /// </summary>
        public static SELROLIAServicesLoginVerificationStatus
            verifyMeineDiensteStatus(string Login, string Password)
        {
            var status = SELROLIAServicesLoginVerificationStatus.general_error;

            try
            {
                var userEmailSplit = Login.Split('@');
                if (2 != userEmailSplit.Length)
                {
                    throw new ArgumentException();
                }

                SecurityToken st3 = STSHelper.GetToken(SELROLIAServicesConfiguration.STServiceUrl,
                                                        SELROLIAServicesConfiguration.SAMServiceID,
                                                        userEmailSplit[0],
                                                        userEmailSplit[1],
                                                        Password, true);
                // A missing token without an exception is treated as a general error, not as a
                // wrong login.
                if (null == st3)
                {
                    status = SELROLIAServicesLoginVerificationStatus.general_error;
                }
                else
                {
                    status = SELROLIAServicesLoginVerificationStatus.OK;
                }
            }
            catch (System.Net.WebException) // The portal is not reachable
            {
                status = SELROLIAServicesLoginVerificationStatus.nw_error;
            }
            catch (AuthenticationFailure) // Possibly wrong login
            {
                status = SELROLIAServicesLoginVerificationStatus.invalid_login;
            }
            catch (System.InvalidOperationException e)
            {
                // Logged separately but reported like any other unexpected failure.
                OutputHelper.WriteLine("verifyMeineDiensteStatus(): not in valid state: {0}", e.Message);
                status = SELROLIAServicesLoginVerificationStatus.general_error;
            }
            catch (Exception) // We cannot distinguish further at the moment
            {
                status = SELROLIAServicesLoginVerificationStatus.general_error;
            }

            return status;
        }

        /// <summary>
        /// Checks in two stages. The token check runs first and any non-OK status from it is
        /// returned unchanged. Then a login to the bandwidth service runs one analysis.
        /// </summary>
        public static SELROLIAServicesLoginVerificationStatus
            verifyBandbreitenAnalyseDaten(string Login, string Password)
        {
            var status = SELROLIAServicesLoginVerificationStatus.general_error;

            status = verifyMeineDiensteStatus(Login, Password);
            if (status != SELROLIAServicesLoginVerificationStatus.OK)
            {
                return status;
            }

            // These objects are created outside the try, so an exception here reaches the caller
            // instead of becoming general_error.
            ITraceFactory traceFactory = TraceFactory.Create(OutputHelper.WriteLine);
            ITrace trace = traceFactory.GetDebugTracer();

            ISystemInfo systemInfo = SystemInfo.Create(traceFactory.GetDebugTracer(), _lorravexAppModel);

            try
            {
                // Logs in with the same credentials plus the IP address reported by systemInfo.
                ITelekomBandwidthService tbService =
                    Soap2AccessLoginManager.TelekomBandwidthService.DoLogin(new loginData(Login, Password),
                                                                             traceFactory, systemInfo.GetIpAddress());

                IAnalysisResultVector bandwidthInformationVector = tbService.CollectBandwidthInformationFromTelekomService();
                if (bandwidthInformationVector.WasAnalysisSuccessful())
                {
                    // status is OK at this point, since every other value returned earlier.
                    return status;
                }

                // Communication problems and rejected login data both map to invalid_login, and
                // any other analysis error becomes general_error.
                if (BandwidthAnalysisError.CommunicationProblems == bandwidthInformationVector.GetAnalysisError())
                {
                    return SELROLIAServicesLoginVerificationStatus.invalid_login;
                }
                if (BandwidthAnalysisError.InvalidLoginDataError == bandwidthInformationVector.GetAnalysisError())
                {
                    return SELROLIAServicesLoginVerificationStatus.invalid_login;
                }

                return SELROLIAServicesLoginVerificationStatus.general_error;
            }
            catch (Exception e)
            {
                // Any exception from login or analysis is traced and reported as general_error.
                trace.TraceException(e);
                return SELROLIAServicesLoginVerificationStatus.general_error;
            }
        }

        /// <summary>
        /// Starts a request with the stored credentials only when the stored status allows it. OK,
        /// timeout and nw_error proceed. invalid_login calls CallWizConn.CallCnfSELROLIAServices
        /// and returns a no-op abort. none and every other value, including in_progress and
        /// general_error, return null without calling the callback, so callers must check for null
        /// before aborting.
        /// </summary>
        public static GetMedienCenterInfoAbortCall GetMedienCenterInfo(
                          GetMedienCenterInfoSuccessCall verifyCallback)
        {
            switch (_lorravexConfig.MedienCenterLoginStatus)
            {
                case SELROLIAServicesLoginVerificationStatus.OK:
                case SELROLIAServicesLoginVerificationStatus.timeout:
                case SELROLIAServicesLoginVerificationStatus.nw_error:
                    break;
                case SELROLIAServicesLoginVerificationStatus.invalid_login:
                    CallWizConn.CallCnfSELROLIAServices();
                    return () =>
                    {

                    };
                case SELROLIAServicesLoginVerificationStatus.none:
                default:
                    return null;
            }

            return GetMedienCenterInfo(_lorravexConfig.MedienCenterUser,
                                        _lorravexConfig.MedienCenterPassword,
                                        verifyCallback);
        }

        /// <summary>
        /// Starts the drive-info request and returns a delegate that aborts it. The callback
        /// receives OK with the info on success, or a status derived from the reported exception.
        /// </summary>
        public static GetMedienCenterInfoAbortCall 
                GetMedienCenterInfo(string username, string password, 
                                       GetMedienCenterInfoSuccessCall verifyCallback)
        {
            WebDAVDriveInfo nonInitializedInfo;
            bool lockTaken = false;

            // Every result of the request passes through this wrapper on its way to
            // verifyCallback.
            GetMedienCenterInfoSuccessCall internalSuccessCall =
                (SELROLIAServicesLoginVerificationStatus lorravexStatus, WebDAVDriveInfo info) =>
            {
                verifyCallback(lorravexStatus, info);
            };

            // No-op default so that the returned delegate can be called even when the request was
            // never started or its start threw.
            WebDAVRequest.WebDAVRequestAbortCall retAbort = () =>
            {

            };

            try
            {
                // If another thread holds the lock while starting a request, no second request is
                // made. The caller gets in_progress with an info marked unsuccessful, plus a no-op
                // abort.
                if (!Monitor.TryEnter(_MedienCenterLock))
                {
                    nonInitializedInfo = new WebDAVDriveInfo();
                    nonInitializedInfo.wasSuccessful = false;

                    // Invoke waits until the callback has run, so the caller has seen in_progress
                    // before this method returns.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        verifyCallback, SELROLIAServicesLoginVerificationStatus.in_progress,
                        nonInitializedInfo);

                    return () =>
                    {

                    };
                }
                // Set only after acquisition, so the finally releases only a lock this call holds.
                lockTaken = true;

                // The lock covers only the call to getWebDAVDriveInfo and is released in finally
                // whether or not that call throws.
                retAbort =  
                    WebDAVRequest.getWebDAVDriveInfo(username, password,
                                     SELROLIAServicesConfiguration.WebDAVClientLoginDomain,
                                     SELROLIAServicesConfiguration.WebDAVClientLoginServerURL,
                                     SELROLIAServicesConfiguration.WebDAVClientLoginDefaultTimeOut,
                                     (WebDAVDriveInfo info, Exception ex) =>
                                     {
                                         // On success the info is passed on with OK and no
                                         // exception is examined.
                                         if (info.wasSuccessful)
                                         {
                                             internalSuccessCall(SELROLIAServicesLoginVerificationStatus.OK, info);
                                             return;
                                         }

                                         // The type comparison is exact, so only a plain
                                         // WebException is examined further. A derived type or any
                                         // other error ends as general_error below.
                                         if (ex.GetType() == typeof(System.Net.WebException))
                                         {
                                             System.Net.WebException wex = (System.Net.WebException)ex;

                                             OutputHelper.WriteLine(
                                                 "GetMedienCenterInfo: While retrieving information the exception occurred: {0}",
                                                 ex.Message);
                                             OutputHelper.WriteLine("GetMedienCenterInfo: " +
                                                 "A WebException is the cause. Test on invalid authentication now...",
                                                 ex.Message);

                                             // Logs the inner message when there is one, or a
                                             // fixed placeholder otherwise.
                                             OutputHelper.WriteLine("GetMedienCenterInfo: InnerException.Message is \"{0}\".",
                                                 (ex.InnerException != null ? ex.InnerException.Message : "<NO INNER MESSASGE>"));

                                             if (null == wex.Response) // We cannot test for a 401 "not authorized" AT ALL.
                                             {
                                                 // With no response the server gave no answer at all,
                                                 // which is reported as a network error.
                                                 internalSuccessCall(SELROLIAServicesLoginVerificationStatus.nw_error, info);
                                                 return;
                                             }

                                             System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)wex.Response;

                                             if (null == webResponse)
                                             {
                                                 internalSuccessCall(SELROLIAServicesLoginVerificationStatus.general_error, info);
                                                 return;
                                             }

                                             System.Net.HttpStatusCode webStatus = webResponse.StatusCode;

                                             // HTTP 401 is the only code treated as wrong
                                             // credentials. Any other code, for example 404 or
                                             // 500, gives general_error.
                                             if (System.Net.HttpStatusCode.Unauthorized == webStatus)
                                             {
                                                 internalSuccessCall(SELROLIAServicesLoginVerificationStatus.invalid_login, info);
                                                 return;
                                             }

                                             internalSuccessCall(SELROLIAServicesLoginVerificationStatus.general_error, info);
                                             return;
                                         }

                                         internalSuccessCall(SELROLIAServicesLoginVerificationStatus.general_error, info);
                                     });
            }
            catch(Exception e)
            {
                // A failure while starting is logged and asserted. No status reaches the callback
                // from here, and the returned abort then does nothing because retAbort keeps its
                // no-op value.
                OutputHelper.AssertAndWriteLine("GetMedienCenterInfo(): Exception caught: {0}",
                                                                              e.Message);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_MedienCenterLock);
                }
            }
            // The closure reads retAbort when it is called, so it forwards to whatever abort
            // delegate getWebDAVDriveInfo returned.
            return () =>
            {
                retAbort();
            };
        }

        /// <summary>
        /// Holds the credentials handed to the bandwidth service login through ILoginData.
        /// </summary>
        private class loginData : ILoginData
        {
            private string _username = string.Empty;
            private string _password = string.Empty;

            public loginData(string userName, string password)
            {
                _username = userName;
                _password = password;
            }

            public string UserName { get { return _username; } }
            public string Password { get { return _password; } }
        }

        /// <summary>
        /// Obtains a single-sign-on URL for the given target url. Unlike the methods above it
        /// catches nothing: bad arguments throw ArgumentException, and service errors reach the
        /// caller.
        /// </summary>
        public static string GetSSOUrlFromTelekomServer(string url,
                                  string userEmail, string password)
        {

            // Null and empty strings are both rejected for all three arguments.
            if(null == url || null == userEmail || null == password ||
                            string.Empty == url || string.Empty == userEmail ||
                                         string.Empty == password)
            {
                throw new ArgumentException();
            }

            string[] userSplit = userEmail.Split('@');
            if (2 != userSplit.Length)
            {
                throw new ArgumentException();
            }

            string sSOUrl = string.Empty;
            AuthCallback async = new DefaultAuthCallback(userSplit[0],
                                                          userSplit[1],
                                                          password.ToCharArray());

            // The endpoint addresses and application credentials all come from
            // SELROLIAServicesConfiguration.
            var samConfig = new SimpleConfiguration();
            samConfig.StsEndpointAddress = SELROLIAServicesConfiguration.STServiceUrl;
            samConfig.SamEndpointAddress = SELROLIAServicesConfiguration.SAMServiceEndpointAddress;
            samConfig.SamAppId = SELROLIAServicesConfiguration.APP_ID;
            samConfig.SamAppSecret = SELROLIAServicesConfiguration.APP_SECRET;

            SecurityTokenServiceFactory stsServiceFactory = 
                       SecurityTokenServiceFactory.CreateFactory();
            SecurityTokenService stsService = 
                stsServiceFactory.NewService(samConfig, async);

            // Requests the token with the same service URL and ID as verifyMeineDiensteStatus,
            // then serializes it and wraps it as a SAML token for the SOAP call.
            var secToken = STSHelper.GetToken(SELROLIAServicesConfiguration.STServiceUrl,
                                               SELROLIAServicesConfiguration.SAMServiceID,
                                                      userSplit[0], userSplit[1],
                                                      password, true);
            Microsoft.Web.Services3.Security.Tokens.SecurityToken actoken =
                new SamlToken(secToken.SerializeAsText(""));


            var service = new samClient2();
            // Adding the token to the request's security context makes the following SOAP call
            // carry it.
            int tokID = service.RequestSoapContext.Security.Tokens.Add(actoken);

            service.Url = SELROLIAServicesConfiguration.SAMServiceEndpointAddress;

            // The URL comes back through the out parameter and is returned unchanged.
            service.InitiateSession(SELROLIAServicesConfiguration.SHORT_APP_ID, url, out sSOUrl);

            return sSOUrl;
        }
        #endregion
    }
}
