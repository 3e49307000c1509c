using MVShared;
using MVShared.View.Controls;
using Welvetro.MSystemHlp.Ras;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>
    /// The login of a dial-up or DSL entry is split into connection ID, access number and co-user
    /// suffix for the input pages, and put together again for the phonebook entry.
    /// </summary>
    public class DialerHelperLoginTests
    {
        const string ID = "000123456789";
        const string ShortNumber = "0401234567";

        static RasCredentials Credentials(string user, string password)
        {
            RasCredentials cred = new RasCredentials();
            cred.szUserName = user;
            cred.szPassword = password;
            cred.dwMask = RasCredentialsMask.User | RasCredentialsMask.Password;
            return cred;
        }

        [Fact]
        public void ProviderLoginIsSplitIntoItsParts()
        {
            UsernamePwInputDatabinding input = new UsernamePwInputDatabinding();
            RasCredentials cred = Credentials(ID + ShortNumber + "#0001" + TOAccessDataHelper.LoginDomain, "geheim");

            DialerHelper.AnalyzeRasCredentials(true, cred, ref input);

            Assert.True(input.IsTelekomStyle.Value);
            Assert.Equal(ID, input.Kennung.Value);
            Assert.Equal(ShortNumber, input.TOnlNr.Value);
            Assert.Equal("0001", input.Suffix.Value);
            Assert.Equal("geheim", input.Kennwort.Value);
            Assert.True(input.PasswordExists.Value);
        }

        [Fact]
        public void OtherLoginStaysAPlainUserName()
        {
            UsernamePwInputDatabinding input = new UsernamePwInputDatabinding();
            RasCredentials cred = Credentials("anna@isp.example", "pw");

            DialerHelper.AnalyzeRasCredentials(true, cred, ref input);

            Assert.False(input.IsTelekomStyle.Value);
            Assert.Equal("anna@isp.example", input.UserName.Value);
            Assert.Equal("pw", input.Passwd.Value);
        }

        [Fact]
        public void PartsAreJoinedIntoTheLoginAndOnlyChangesAreMarked()
        {
            UsernamePwInputDatabinding input = new UsernamePwInputDatabinding();
            input.Kennung.Value = ID;
            input.TOnlNr.Value = ShortNumber;
            input.Suffix.Value = "0001";
            input.Kennwort.Value = "neu";
            input.PasswordExists.Value = false;
            RasCredentials cred = new RasCredentials();

            Assert.Equal(DialerHelper.BuildRasCredReturn.Success, DialerHelper.BuildRasCredentials(input, ref cred));
            Assert.Equal(ID + ShortNumber + "#0001" + TOAccessDataHelper.LoginDomain, cred.szUserName);
            Assert.Equal("neu", cred.szPassword);
            Assert.Equal(RasCredentialsMask.User | RasCredentialsMask.Password, cred.dwMask);

            // A full-length access number needs no separator; the stored password is kept
            // because the user did not change it.
            input.TOnlNr.Value = "040123456789";
            input.PasswordExists.Value = true;
            Assert.Equal(DialerHelper.BuildRasCredReturn.Success, DialerHelper.BuildRasCredentials(input, ref cred));
            Assert.Equal(ID + "040123456789" + "0001" + TOAccessDataHelper.LoginDomain, cred.szUserName);
            Assert.Equal(RasCredentialsMask.User, cred.dwMask);
        }

        [Fact]
        public void EachBadPartIsReported()
        {
            UsernamePwInputDatabinding input = new UsernamePwInputDatabinding();
            input.Kennung.Value = ID;
            input.TOnlNr.Value = ShortNumber;
            input.Suffix.Value = "01";
            RasCredentials cred = new RasCredentials();
            Assert.Equal(DialerHelper.BuildRasCredReturn.BadSuffix, DialerHelper.BuildRasCredentials(input, ref cred));

            input.Suffix.Value = "0001";
            input.Kennung.Value = "12345";
            Assert.Equal(DialerHelper.BuildRasCredReturn.BadID, DialerHelper.BuildRasCredentials(input, ref cred));

            input.IsTelekomStyle.Value = false;
            input.UserName.Value = "";
            Assert.Equal(DialerHelper.BuildRasCredReturn.BadUser, DialerHelper.BuildRasCredentials(input, ref cred));
        }
    }
}
