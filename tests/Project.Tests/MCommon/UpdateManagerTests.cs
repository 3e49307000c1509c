using System;
using System.Collections.Generic;
using LORRAVEX.Model.INetAvailManager;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp.NMUpdate;
using Welvetro.MSystemHlp.OS;
using Xunit;

namespace Project.Tests.MCommonTests
{
    public class UpdateManagerTests
    {
        class Trace : ITrace, ITraceFactory
        {
            public ITrace GetDebugTracer() { return this; }
            public void Writeline(string format, params object[] args) { }
            public void AssertAndWriteLine(string format, params object[] args) { }
            public void TraceException(Exception ex) { }
        }

        class Host : UpdateManager.ISystemInteraction, UpdateManager.IUserInteraction
        {
            public UpdateManager.UserAnswer Answer;
            public List<string> Calls = new List<string>();
            public void SetLastOnlineUpdateCheck(DateTime dateTime) { Calls.Add("SetLastOnlineUpdateCheck"); }
            public void SetNextLoadWaitInterval(uint p) { Calls.Add("SetNextLoadWaitInterval " + p); }
            public void StartUpdate(UpdatesIni iniContainer) { Calls.Add("StartUpdate " + iniContainer.NetzmanagerUpdateVersion); }
            public void ShowNoUpdateMessageToUser() { Calls.Add("ShowNoUpdate"); }
            public void ShowUpdateFailedMessageToUser(SystemErrorCodes ErrorCode) { Calls.Add("ShowUpdateFailed " + ErrorCode); }
            public UpdateManager.UserAnswer UpdateAvailAskUserWhatToDo(UpdatesIni iniContainer) { Calls.Add("Ask"); return Answer; }
        }

        static UpdatesIni Ini(string version)
        {
            return UpdatesIni.Parse("[Netzmanager]\r\nVersion=" + version + "\r\nNextLoad=14\r\n", "2.0.0");
        }

        [Fact]
        public void FailedCheckIsReportedAndLeavesTheScheduleAlone()
        {
            Host host = new Host();
            UpdateManager.ActionResult res = UpdateManager.Create(new Trace(), host)
                .ProcessUpdateResult(SystemErrorCodes.ERROR_NO_NETWORK, null, host);
            Assert.Equal(UpdateManager.ActionResult.SUCCESS, res);
            Assert.Equal(new[] { "ShowUpdateFailed " + SystemErrorCodes.ERROR_NO_NETWORK }, host.Calls);
        }

        [Fact]
        public void NoNewVersionIsShownAndTheNextCheckScheduled()
        {
            Host host = new Host();
            UpdateManager.ActionResult res = UpdateManager.Create(new Trace(), host)
                .ProcessUpdateResult(SystemErrorCodes.ERROR_SUCCESS, Ini("2.0.0"), host);
            Assert.Equal(UpdateManager.ActionResult.SUCCESS, res);
            Assert.Equal(new[] { "ShowNoUpdate", "SetLastOnlineUpdateCheck", "SetNextLoadWaitInterval 14" }, host.Calls);
        }

        [Theory]
        [InlineData(UpdateManager.UserAnswer.DO_UPDATE, UpdateManager.ActionResult.SUCCESS_KILL_SEQUENCE, true)]
        [InlineData(UpdateManager.UserAnswer.NOT_DO_UPDATE, UpdateManager.ActionResult.SUCCESS, false)]
        public void NewVersionIsInstalledOnlyWhenTheUserAgrees(UpdateManager.UserAnswer answer, UpdateManager.ActionResult expected, bool installs)
        {
            Host host = new Host { Answer = answer };
            UpdateManager.ActionResult res = UpdateManager.Create(new Trace(), host)
                .ProcessUpdateResult(SystemErrorCodes.ERROR_SUCCESS, Ini("2.1.0"), host);
            Assert.Equal(expected, res);
            Assert.Contains("SetNextLoadWaitInterval 14", host.Calls);
            Assert.Equal(installs, host.Calls.Contains("StartUpdate 2.1.0"));
        }
    }
}
