using System.IO;
using System.Reflection;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using Xunit;

namespace Project.Tests.WizConnection
{
    /// <summary>
    /// The router WLAN profile file the wizard exports (result page) and imports (router WLAN
    /// pages, WLAN list), and the WPS push-button check on an access point's information elements.
    /// </summary>
    public class RouterWlanProfileAndWpsTests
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

        private static bool PushButtonActive(params byte[] ies)
        {
            MethodInfo check = typeof(WlanObleNorProfile).Assembly
                .GetType("Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup.WlanNative")
                .GetMethod("WpsPushButtonActive", BindingFlags.NonPublic | BindingFlags.Static);
            return (bool)check.Invoke(null, new object[] { ies });
        }

        [Fact]
        public void PushButtonCountsOnlyWhenTheRegistrarIsSelectedForPushButton()
        {
            // SSID element, then the WPS vendor element (00:50:F2 type 4): Selected Registrar and
            // Device Password ID.
            byte[] ssid = { 0, 4, (byte)'W', (byte)'L', (byte)'A', (byte)'N' };
            byte[] wpsPush = { 221, 15, 0x00, 0x50, 0xF2, 0x04, 0x10, 0x41, 0x00, 0x01, 0x01, 0x10, 0x12, 0x00, 0x02, 0x00, 0x04 };
            byte[] wpsPin = { 221, 15, 0x00, 0x50, 0xF2, 0x04, 0x10, 0x41, 0x00, 0x01, 0x01, 0x10, 0x12, 0x00, 0x02, 0x00, 0x00 };
            byte[] wpsIdle = { 221, 15, 0x00, 0x50, 0xF2, 0x04, 0x10, 0x41, 0x00, 0x01, 0x00, 0x10, 0x12, 0x00, 0x02, 0x00, 0x04 };

            Assert.True(PushButtonActive(Join(ssid, wpsPush)));
            Assert.False(PushButtonActive(Join(ssid, wpsPin)));
            Assert.False(PushButtonActive(Join(ssid, wpsIdle)));
            Assert.False(PushButtonActive(ssid));
        }

        private static byte[] Join(byte[] a, byte[] b)
        {
            byte[] all = new byte[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }
    }
}
