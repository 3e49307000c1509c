using System;
using System.Threading;
using com.telekom.idm.sts.library;
using com.telekom.idm.sts.library.systemConnection;
using com.telekom.idm.sts.library.util;
using Welvetro.BookedBandwidth;
using Welvetro.CommonUtils;
using Welvetro.LORRAVEX.BookedBandwidthAdaptor;
using Welvetro.MSystemHlp;
using Xunit;

namespace Project.Tests.App
{
    /// <summary>
    /// The program's clients of the provider's services against the stand-in (stubs/StandInServices):
    /// sign-in token, single-sign-on session, booked bandwidth, online storage quota.
    /// </summary>
    [Collection("ProgramSettings")]
    public class ProviderServicesTests : IDisposable
    {
        readonly StandInServices.StandInServices _services = new StandInServices.StandInServices();

        sealed class Login : ILoginData
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        public ProviderServicesTests()
        {
            _services.Start(0);
        }

        public void Dispose()
        {
            _services.Dispose();
        }

        [Fact]
        public void TheAccountGetsATokenAndWrongCredentialsAreRefused()
        {
            SecurityToken token = STSHelper.GetToken(_services.BaseUrl + "sts", SELROLIAServicesConfiguration.SAMServiceID, "kunde", "example.invalid", "geheim", true);
            Assert.NotNull(token);
            Assert.Contains("kunde@example.invalid", token.SerializeAsText(""));

            Assert.Throws<AuthenticationFailure>(() =>
                STSHelper.GetToken(_services.BaseUrl + "sts", SELROLIAServicesConfiguration.SAMServiceID, "kunde", "example.invalid", "falsch", true));
        }

        [Fact]
        public void TheSessionServiceGivesTheSingleSignOnAddressForAPage()
        {
            // as SELROLIAServicesAccess.GetSSOUrlFromTelekomServer: the token goes into the SOAP security header
            SecurityToken token = STSHelper.GetToken(_services.BaseUrl + "sts", SELROLIAServicesConfiguration.SAMServiceID, "kunde", "example.invalid", "geheim", true);
            samClient2 service = new samClient2();
            service.RequestSoapContext.Security.Tokens.Add(new SamlToken(token.SerializeAsText("")));
            service.Url = _services.BaseUrl + "samClient2";
            string sso;
            service.InitiateSession(SELROLIAServicesConfiguration.SHORT_APP_ID, "http://kundencenter.example.invalid/start", out sso);
            Assert.Equal(_services.BaseUrl + "sso?target=" + Uri.EscapeDataString("http://kundencenter.example.invalid/start"), sso);
        }

        [Fact]
        public void TheBookedBandwidthIsReadWithTheAccountsCredentials()
        {
            BELVOLIA.Properties.Settings settings = BELVOLIA.Properties.Settings.Default;
            object old = settings["BandwidthServiceUrl"];
            settings["BandwidthServiceUrl"] = _services.BaseUrl + "bandwidth";
            try
            {
                ITraceFactory trace = TraceFactory.Create((f, a) => { });
                ILoginManager manager = Soap2AccessLoginManager.Create(trace);

                IAnalysisResultVector booked = manager.Login(new Login { UserName = "kunde@example.invalid", Password = "geheim" }, "192.0.2.10")
                                                      .CollectBandwidthInformationFromTelekomService();
                Assert.True(booked.WasAnalysisSuccessful());
                Assert.Equal("VDSL", ((AnalysisResultVector)booked).AccessTechnology);
                Assert.Equal(50000, ((AnalysisResultVector)booked).Downstream);
                Assert.Equal(10000, ((AnalysisResultVector)booked).Upstream);
                Assert.True(((AnalysisResultVector)booked).FastPath);

                IAnalysisResultVector refused = manager.Login(new Login { UserName = "kunde@example.invalid", Password = "falsch" }, "192.0.2.10")
                                                       .CollectBandwidthInformationFromTelekomService();
                Assert.Equal(BandwidthAnalysisError.InvalidLoginDataError, refused.GetAnalysisError());
            }
            finally
            {
                settings["BandwidthServiceUrl"] = old;
            }
        }

        [Fact]
        public void TheOnlineStorageQuotaIsRead()
        {
            WebDAVDriveInfo result = null;
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                WebDAVRequest.getWebDAVDriveInfo("kunde@example.invalid", "geheim", "", _services.BaseUrl + "webdav/", 10000,
                    (info, ex) => { result = info; error = ex; done.Set(); });
                Assert.True(done.WaitOne(15000));
            }
            Assert.Null(error);
            Assert.True(result.wasSuccessful);
            Assert.Equal("kunde@example.invalid", result.DisplayName);
            Assert.Equal(20000000000UL, result.QuotaAvailable);
            Assert.Equal(1500000000UL, result.QuotaUsed);
        }
    }
}
