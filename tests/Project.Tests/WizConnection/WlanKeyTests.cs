using Welvetro.MSystemHlp.WLAN;
using Xunit;

namespace Project.Tests.WizConnection
{
    /// <summary>
    /// The key rules the wizard's WLAN pages check input with (WPA/WPA2 pass phrase or 64 hex
    /// digits, WEP 5/13 characters or 10/26 hex digits, WEP ASCII sent as hex).
    /// </summary>
    public class WlanKeyTests
    {
        [Theory]
        [InlineData("1234567", WPAWPA2KeyValidationState.TooShort)]
        [InlineData("12345678", WPAWPA2KeyValidationState.Valid)]
        [InlineData("0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdef", WPAWPA2KeyValidationState.IsBinary)]
        [InlineData("0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdeg", WPAWPA2KeyValidationState.WPA_InvalidHex)]
        [InlineData("0123456789abcdef0123456789abcdef0123456789abcdef0123456789abcdef0", WPAWPA2KeyValidationState.TooLong)]
        [InlineData("Umlaut ä ist kein ASCII", WPAWPA2KeyValidationState.InvalidChars)]
        public void WpaKeysAreJudgedByLengthAndCharacters(string key, WPAWPA2KeyValidationState expected)
        {
            Assert.Equal(expected, WlanKeyConverterValidator.IsWpaOrWpa2Key(key));
        }

        [Fact]
        public void WepKeysAreFiveOrThirteenCharactersOrTenOrTwentySixHexDigits()
        {
            Assert.True(WlanKeyConverterValidator.IsWepKey("abcde"));
            Assert.True(WlanKeyConverterValidator.IsWepKey("0123456789"));
            Assert.False(WlanKeyConverterValidator.IsWepKey("abcdef"));
            Assert.False(WlanKeyConverterValidator.IsWepKey("012345678g"));
            // The router page takes 128 bit keys only and sends a 13 character key as 26 hex digits.
            Assert.False(WlanKeyConverterValidator.IsWepKey128Bit("abcde"));
            Assert.True(WlanKeyConverterValidator.IsWepKey128Bit("Geheim-Wort13"));
            string hex = WlanKeyConverterValidator.AsciiToHex("Geheim-Wort13");
            Assert.Equal("47656865696D2D576F72743133", hex);
            Assert.Equal("Geheim-Wort13", WlanKeyConverterValidator.HexToAscii(hex));
        }
    }
}
