using MCommon.Dialer;
using Project.Tests.MCommonTests;
using Xunit;

namespace Project.Tests.Dialer
{
    /// <summary>
    /// A dial error is explained with the texts, R number, error type and actions of the shipped
    /// message file.
    /// </summary>
    public class DialErrorTextTests
    {
        [Fact]
        public void BusyLineIsExplainedFromTheMessageFile()
        {
            // no user copy: the message file shipped beside the program is read
            using (new TempAppData())
            {
                Connecting.RasDialer = null;
                DialParameter param = new DialParameter();
                param.ProfileName = "Einwahl";
                string desc, hint;
                long rxx;
                ErrorType type;
                ErrorActionFlags actions;
                Assert.True(Connecting.RasDialer.VerboseDialErrorEx(DialError.IFT_E_DIAL_MSDUNMDMBUSY, param, new DialResult(DialerEngineType.Ras),
                                                                    out desc, out hint, out rxx, out type, out actions));
                Assert.Equal("Die angewählte Rufnummer ist besetzt.", desc);
                Assert.Equal("Versuchen Sie es in einigen Minuten erneut.", hint);
                Assert.Equal(257, rxx);
                Assert.Equal(ErrorActionFlags.RETRY, actions);
            }
        }
    }
}
