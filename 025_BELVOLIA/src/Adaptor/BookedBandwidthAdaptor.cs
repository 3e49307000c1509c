using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Welvetro.BookedBandwidth;
using Welvetro.CommonUtils;
using MVShared.Model;
using LORRAVEX.Model;

namespace Welvetro.LORRAVEX.BookedBandwidthAdaptor
{
    /// <summary>
    /// Addresses and identities of the provider's online services. The addresses are
    /// application settings (default: this machine).
    /// </summary>
    public static class SELROLIAServicesConfiguration
    {
        public static string STServiceUrl { get { return BELVOLIA.Properties.Settings.Default.StsServiceUrl; } }
        public static string SAMServiceEndpointAddress { get { return BELVOLIA.Properties.Settings.Default.netzmanager2_samClient2; } }
        public static string BandwidthServiceUrl { get { return BELVOLIA.Properties.Settings.Default.BandwidthServiceUrl; } }
        public static string WebDAVClientLoginServerURL { get { return BELVOLIA.Properties.Settings.Default.WebDAVServerUrl; } }
        public const string SAMServiceID = "samClient2";
        public const string APP_ID = "netzmanager";
        public const string SHORT_APP_ID = "nm";
        public const string APP_SECRET = "";
        public const string WebDAVClientLoginDomain = "";
        /// <summary>ms</summary>
        public const int WebDAVClientLoginDefaultTimeOut = 30000;
    }

    /// <summary>Logs in to the provider's bandwidth service.</summary>
    public class Soap2AccessLoginManager : ILoginManager
    {
        private readonly ITraceFactory _traceFactory;

        private Soap2AccessLoginManager(ITraceFactory traceFactory)
        {
            _traceFactory = traceFactory;
        }

        public static ILoginManager Create(ITraceFactory traceFactory)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory);
            return new Soap2AccessLoginManager(traceFactory);
        }

        public ITelekomBandwidthService Login(ILoginData loginData, string ipAddress)
        {
            return TelekomBandwidthService.DoLogin(loginData, _traceFactory, ipAddress);
        }

        /// <summary>
        /// Client of the bandwidth service: a POST with the credentials (HTTP basic
        /// authentication) and the line's address; the answer is one BookedBandwidth element
        /// (attributes AccessTechnology, FastPath, Downstream, Upstream in kbit/s).
        /// </summary>
        public class TelekomBandwidthService : ITelekomBandwidthService
        {
            private readonly ILoginData _login;
            private readonly ITrace _tracer;
            private readonly string _ipAddress;

            private TelekomBandwidthService(ILoginData login, ITraceFactory traceFactory, string ipAddress)
            {
                _login = login;
                _tracer = traceFactory.GetDebugTracer();
                _ipAddress = ipAddress;
            }

            public static ITelekomBandwidthService DoLogin(ILoginData login, ITraceFactory traceFactory, string ipAddress)
            {
                ParameterTester.TestObjectArgumentsOnNull(login, traceFactory);
                return new TelekomBandwidthService(login, traceFactory, ipAddress);
            }

            public IAnalysisResultVector CollectBandwidthInformationFromTelekomService()
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(SELROLIAServicesConfiguration.BandwidthServiceUrl);
                    request.Method = "POST";
                    request.Timeout = 30000;
                    request.ContentType = "text/xml; charset=utf-8";
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                        Convert.ToBase64String(Encoding.UTF8.GetBytes(_login.UserName + ":" + _login.Password));
                    byte[] body = Encoding.UTF8.GetBytes("<BandwidthRequest IPAddress=\"" + SecurityElementEscape(_ipAddress) + "\"/>");
                    request.ContentLength = body.Length;
                    using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
                    using (WebResponse response = request.GetResponse())
                    using (Stream s = response.GetResponseStream())
                    {
                        var doc = new XmlDocument();
                        doc.Load(s);
                        XmlElement e = doc.DocumentElement;
                        if (e == null || e.Name != "BookedBandwidth") return new AnalysisResultVector(BandwidthAnalysisError.NoDataError);
                        return new AnalysisResultVector(e.GetAttribute("AccessTechnology"),
                            string.Equals(e.GetAttribute("FastPath"), "true", StringComparison.OrdinalIgnoreCase),
                            long.Parse(e.GetAttribute("Downstream")), long.Parse(e.GetAttribute("Upstream")), DateTime.Now);
                    }
                }
                catch (WebException e)
                {
                    var response = e.Response as HttpWebResponse;
                    if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return new AnalysisResultVector(BandwidthAnalysisError.InvalidLoginDataError);
                    }
                    _tracer.Writeline("bandwidth service: {0}", e.Message);
                    return new AnalysisResultVector(BandwidthAnalysisError.CommunicationProblems);
                }
                catch (Exception e)
                {
                    _tracer.TraceException(e);
                    return new AnalysisResultVector(BandwidthAnalysisError.NoDataError);
                }
            }

            private static string SecurityElementEscape(string text)
            {
                return System.Security.SecurityElement.Escape(text ?? string.Empty);
            }
        }
    }

    /// <summary>The internet state and WAN address as the application knows them.</summary>
    public class SystemInfo : ISystemInfo
    {
        private readonly ITAHMAppModelMain _appModel;

        private SystemInfo(ITAHMAppModelMain appModel)
        {
            _appModel = appModel;
        }

        public static ISystemInfo Create(ITrace tracer, ITAHMAppModelMain appModel)
        {
            ParameterTester.TestObjectArgumentsOnNull(tracer, appModel);
            return new SystemInfo(appModel);
        }

        public bool? IsInternetAvailable() { return _appModel.IsINetAvailable(); }
        public string GetIpAddress() { return _appModel.GetCurrentWANIPAddress(); }
    }

    /// <summary>The TR-064 routers the service found and the line rates they report (kbit/s).</summary>
    public class TR64Info : ITR64Info
    {
        private readonly ITAHMAppModelMain _appModel;

        private TR64Info(ITAHMAppModelMain appModel)
        {
            _appModel = appModel;
        }

        public static ITR64Info Create(ITrace tracer, ITAHMAppModelMain appModel)
        {
            ParameterTester.TestObjectArgumentsOnNull(tracer, appModel);
            return new TR64Info(appModel);
        }

        private Welvetro.MInfraIS2.Info.CMIOB_TR64Router FindRouter(out bool known)
        {
            MCommon.MInfraISClientInfoMain main = _appModel.GetMInfraISClientInfoMain();
            Welvetro.MInfraIS2.Info.CMIOB_TR64Router[] routers = main == null ? null : main.GetTR64RouterObjects();
            known = routers != null;
            if (routers == null) return null;
            foreach (var r in routers)
            {
                if (r != null && r.isSignaled && r.IsTR064 && r.DownstreamBitRate > 0) return r;
            }
            return null;
        }

        public BandwidthAnalysisRouterState GetRouterState()
        {
            bool known;
            var router = FindRouter(out known);
            if (!known) return BandwidthAnalysisRouterState.RouterProbablyNotDetected;
            return router == null ? BandwidthAnalysisRouterState.RouterNotDetected : BandwidthAnalysisRouterState.OK;
        }

        public DetectedBandWidth GetDetectedBandwidth()
        {
            bool known;
            var router = FindRouter(out known);
            if (router == null) return null;
            return new DetectedBandWidth { Downstream = router.DownstreamBitRate / 1000, Upstream = router.UpstreamBitRate / 1000 };
        }
    }

    /// <summary>The credentials of the bandwidth analysis stored in the configuration.</summary>
    public class BandwidthLoginData : IBandwidthLoginData
    {
        private class Login : ILoginData
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        private readonly IConfiguration _config;

        private BandwidthLoginData(IConfiguration config)
        {
            _config = config;
        }

        public static IBandwidthLoginData Create(ITrace tracer, IConfiguration config)
        {
            ParameterTester.TestObjectArgumentsOnNull(tracer, config);
            return new BandwidthLoginData(config);
        }

        public ILoginData GetLoginData()
        {
            if (string.IsNullOrEmpty(_config.BandbreitenAnalyseUser)) return null;
            return new Login { UserName = _config.BandbreitenAnalyseUser, Password = _config.BandbreitenAnalysePassword };
        }
    }

    /// <summary>The last successful analysis and the state of the last login, kept in the configuration.</summary>
    public class DataPersistence : IDataPersistence
    {
        private readonly IConfiguration _config;

        private DataPersistence(IConfiguration config)
        {
            _config = config;
        }

        public static IDataPersistence Create(ITrace tracer, IConfiguration config)
        {
            ParameterTester.TestObjectArgumentsOnNull(tracer, config);
            return new DataPersistence(config);
        }

        public IAnalysisResultVector LoadLastResult()
        {
            if (_config.LastBandbreitenAnalyse == default(DateTime)) return null;
            return new AnalysisResultVector(_config.LastAccessType, _config.LastFastPathEnabled, _config.LastDownstream, _config.LastUpstream, _config.LastBandbreitenAnalyse);
        }

        public void StoreResult(IAnalysisResultVector result)
        {
            _config.LastAccessType = result.AccessTechnology;
            _config.LastFastPathEnabled = result.FastPath;
            _config.LastDownstream = result.Downstream;
            _config.LastUpstream = result.Upstream;
            _config.LastBandbreitenAnalyse = result.Time;
            _config.BandbreitenAnalyseLoginStatus = SELROLIAServicesLoginVerificationStatus.OK;
        }

        public void StoreLoginRefused()
        {
            _config.BandbreitenAnalyseLoginStatus = SELROLIAServicesLoginVerificationStatus.invalid_login;
        }

        public bool WasLastLoginRefused()
        {
            return _config.BandbreitenAnalyseLoginStatus == SELROLIAServicesLoginVerificationStatus.invalid_login;
        }
    }
}
