namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Result of <see cref="WlanKeyConverterValidator.IsWpaOrWpa2Key"/>; spellings of one result
    /// are aliases.
    /// </summary>
    public enum WPAWPA2KeyValidationState
    {
        /// <summary>A pass phrase of 8 to 63 printable characters.</summary>
        Valid = 0,
        /// <summary>A key of 64 hex digits.</summary>
        IsBinary,
        TooShort,
        WPA_String_TooShort = TooShort,
        KeyTooShort = TooShort,
        TooLong,
        WPA_String_TooLong = TooLong,
        KeyTooLong = TooLong,
        KeyAsciiTooLong = TooLong,
        /// <summary>More than 64 hex digits is too long as well (the WLAN helper knows only TooLong).</summary>
        WrongLength = TooLong,
        KeyHexTooLong = TooLong,
        InvalidChars,
        WPA_InvalidChars = InvalidChars,
        KeyInvalid = InvalidChars,
        /// <summary>64 characters that are not all hex digits.</summary>
        WPA_InvalidHex,
    }
}
