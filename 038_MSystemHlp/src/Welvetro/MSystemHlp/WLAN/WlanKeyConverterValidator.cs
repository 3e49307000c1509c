using System;
using System.Globalization;
using System.Text;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Checks and converts WLAN keys: WPA/WPA2 (a pass phrase of 8 to 63 printable ASCII characters
    /// or 64 hex digits) and WEP (5 or 13 ASCII characters, or 10 or 26 hex digits).
    /// </summary>
    public static class WlanKeyConverterValidator
    {
        public static WPAWPA2KeyValidationState IsWpaOrWpa2Key(string key)
        {
            key = key ?? string.Empty;
            if (key.Length < 8)
            {
                return WPAWPA2KeyValidationState.TooShort;
            }
            if (key.Length == 64)
            {
                return IsHex(key) ? WPAWPA2KeyValidationState.IsBinary : WPAWPA2KeyValidationState.WPA_InvalidHex;
            }
            if (key.Length > 64)
            {
                return WPAWPA2KeyValidationState.TooLong;
            }
            return IsPrintable(key) ? WPAWPA2KeyValidationState.Valid : WPAWPA2KeyValidationState.InvalidChars;
        }

        public static bool IsWepKey(string key)
        {
            return IsWepKeyAscii(key) || (key != null && (key.Length == 10 || key.Length == 26) && IsHex(key));
        }

        /// <summary>
        /// A 128 bit (104 bit key) WEP key: 13 ASCII characters or 26 hex digits.
        /// </summary>
        public static bool IsWepKey128Bit(string key)
        {
            return key != null && ((key.Length == 13 && IsPrintable(key)) || (key.Length == 26 && IsHex(key)));
        }

        public static bool IsWepKeyAscii(string key)
        {
            return key != null && (key.Length == 5 || key.Length == 13) && IsPrintable(key);
        }

        /// <summary>
        /// Each character as two hex digits ("ab" gives "6162").
        /// </summary>
        public static string AsciiToHex(string ascii)
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in Encoding.ASCII.GetBytes(ascii ?? string.Empty))
            {
                hex.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return hex.ToString();
        }

        /// <summary>
        /// Each pair of hex digits as one character ("6162" gives "ab").
        /// </summary>
        public static string HexToAscii(string hex)
        {
            hex = hex ?? string.Empty;
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return Encoding.ASCII.GetString(bytes);
        }

        private static bool IsHex(string s)
        {
            foreach (char c in s)
            {
                if (!Uri.IsHexDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsPrintable(string s)
        {
            foreach (char c in s)
            {
                if (c < 0x20 || c > 0x7E)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
