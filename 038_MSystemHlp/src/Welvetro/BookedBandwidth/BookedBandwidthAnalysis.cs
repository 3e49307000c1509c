using System;
using System.Threading;
using Welvetro.CommonUtils;

namespace Welvetro.BookedBandwidth
{
    /// <summary>
    /// Compares the bandwidth booked for the internet line (from the provider's bandwidth
    /// service, with the user's credentials) with what the router reports. DoAnalysis answers at
    /// once from what is known (router state, stored result, missing credentials, offline); when
    /// online it queries the service in a worker thread and reports the outcome through the
    /// result callback (NoAnalysis with the vector, or NewestLoginIsInvalid when the login was
    /// refused but an earlier result is stored). A successful result is stored.
    /// </summary>
    public class BookedBandwidthAnalysis : IBookedBandwidthAnalysis
    {
        private readonly ILoginManager _loginManager;
        private readonly ISystemInfo _systemInfo;
        private readonly ITR64Info _tr64Info;
        private readonly IBandwidthLoginData _loginData;
        private readonly IDataPersistence _persistence;
        private readonly Action<BandwidthAnalysisResult, IAnalysisResultVector> _postResult;
        private readonly DoWithLambdaCatch _catcher;

        private BookedBandwidthAnalysis(ILoginManager loginManager, ISystemInfo systemInfo, ITR64Info tr64Info, IBandwidthLoginData loginData,
            IDataPersistence persistence, Action<BandwidthAnalysisResult, IAnalysisResultVector> postResult, DoWithLambdaCatch catcher)
        {
            _loginManager = loginManager;
            _systemInfo = systemInfo;
            _tr64Info = tr64Info;
            _loginData = loginData;
            _persistence = persistence;
            _postResult = postResult;
            _catcher = catcher;
        }

        public static IBookedBandwidthAnalysis Create(ILoginManager loginManager, ISystemInfo systemInfo, ITR64Info tr64Info, IBandwidthLoginData loginData,
            IDataPersistence persistence, Action<BandwidthAnalysisResult, IAnalysisResultVector> postResult, DoWithLambdaCatch catcher)
        {
            ParameterTester.TestObjectArgumentsOnNull(loginManager, systemInfo, tr64Info, loginData, persistence, postResult, catcher);
            return new BookedBandwidthAnalysis(loginManager, systemInfo, tr64Info, loginData, persistence, postResult, catcher);
        }

        public DoAnalysisIntermediateResult DoAnalysis()
        {
            var result = new DoAnalysisIntermediateResult();
            result.RouterState = _tr64Info.GetRouterState();
            result.DetectedBandWidth = _tr64Info.GetDetectedBandwidth() ?? new DetectedBandWidth();
            IAnalysisResultVector old = _persistence.LoadLastResult();
            result.OldResultVector = old;

            bool? online = _systemInfo.IsInternetAvailable();
            if (!online.HasValue || result.RouterState == BandwidthAnalysisRouterState.RouterProbablyNotDetected)
            {
                result.IntermediateAnalysis = old != null ? BandwidthAnalysisResult.Undetermined_OldResultAvailable : BandwidthAnalysisResult.Undetermined;
                return result;
            }
            if (online == false)
            {
                result.IntermediateAnalysis = old != null ? BandwidthAnalysisResult.InternetProbablyNotAvailable : BandwidthAnalysisResult.NoForeignProviderLogin;
                return result;
            }
            ILoginData login = _loginData.GetLoginData();
            if (login == null || string.IsNullOrEmpty(login.UserName) || string.IsNullOrEmpty(login.Password))
            {
                result.IntermediateAnalysis = BandwidthAnalysisResult.TongueTagsLoginDataMissing;
                return result;
            }

            result.IntermediateAnalysis = BandwidthAnalysisResult.AnalysisCurrentlyProgressing;
            string ip = _systemInfo.GetIpAddress();
            var worker = new Thread(() => _catcher(() => Query(login, ip, old)));
            worker.IsBackground = true;
            worker.Name = "BookedBandwidthAnalysis";
            worker.Start();
            return result;
        }

        private void Query(ILoginData login, string ip, IAnalysisResultVector old)
        {
            IAnalysisResultVector vector;
            try
            {
                ITelekomBandwidthService service = _loginManager.Login(login, ip);
                vector = service == null ? new AnalysisResultVector(BandwidthAnalysisError.CommunicationProblems)
                    : service.CollectBandwidthInformationFromTelekomService();
            }
            catch (Exception)
            {
                vector = new AnalysisResultVector(BandwidthAnalysisError.CommunicationProblems);
            }

            if (vector.WasAnalysisSuccessful())
            {
                _persistence.StoreResult(vector);
                _postResult(BandwidthAnalysisResult.NoAnalysis, vector);
            }
            else if (vector.GetAnalysisError() == BandwidthAnalysisError.InvalidLoginDataError && old != null)
            {
                _persistence.StoreLoginRefused();
                _postResult(BandwidthAnalysisResult.NewestLoginIsInvalid, old);
            }
            else
            {
                if (vector.GetAnalysisError() == BandwidthAnalysisError.InvalidLoginDataError) _persistence.StoreLoginRefused();
                _postResult(BandwidthAnalysisResult.NoAnalysis, vector);
            }
        }
    }
}
