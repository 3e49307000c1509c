namespace Welvetro.MSystemHlp.OS
{
    /// <summary>Win32 result codes as plain numbers, for code that casts them to SystemErrorCodes.</summary>
    public static class SysCall
    {
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_INVALID_FUNCTION = 1;
        public const int ERROR_INVALID_DATA = 13;
        public const int ERROR_INVALID_PARAMETER = 87;
        public const int ERROR_ALREADY_EXISTS = 183;
        public const int ERROR_NO_MATCH = 1169;
        public const int ERROR_INVALID_STATE = 5023;
    }
}
