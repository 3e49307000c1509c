using System.IO;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using Xunit;

namespace Project.Tests.WizConnection
{
    /// <summary>
    /// The router WLAN profile file the wizard exports (result page) and imports (router WLAN
    /// pages, WLAN list).
    /// </summary>
    public class RouterWlanProfileTests
    {
        [Fact]
        public void AnExportedProfileImportsWithItsKeysAndAForeignFileIsRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wizconn-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                WlanObleNorProfile exported = new WlanObleNorProfile();
                exported.SSID = "Heimnetz";
                exported.SSIDHide = true;
                exported.Encryption = WLanObleNorEncryption.WEP;
                exported.KeyIndex = 1;
                exported.WepKeyMode = WlanObleNorWepKeyMode.ASCII;
                exported.WepKeyMaterial[1] = WlanKeyConverterValidator.AsciiToHex("Geheim-Wort13");
                string file = Path.Combine(dir, "router.bin");
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, WlanApiHelper.WlanSetObleNorProfile(file, exported));

                WlanObleNorProfile imported;
                Assert.Equal(SystemErrorCodes.ERROR_SUCCESS, WlanApiHelper.WlanGetObleNorProfile(file, out imported));
                Assert.Equal("Heimnetz", imported.SSID);
                Assert.True(imported.SSIDHide);
                Assert.Equal(WLanObleNorEncryption.WEP, imported.Encryption);
                // The pages put the active key into the key field as the user typed it.
                Assert.Equal("Geheim-Wort13", imported.ActiveWepKeyAscii);

                string foreign = Path.Combine(dir, "other.bin");
                File.WriteAllText(foreign, "<profile/>");
                Assert.Equal(SystemErrorCodes.ERROR_INVALID_DATA, WlanApiHelper.WlanGetObleNorProfile(foreign, out imported));
                Assert.Null(imported);
                Assert.Equal(SystemErrorCodes.ERROR_FILE_NOT_FOUND, WlanApiHelper.WlanGetObleNorProfile(Path.Combine(dir, "none.bin"), out imported));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
