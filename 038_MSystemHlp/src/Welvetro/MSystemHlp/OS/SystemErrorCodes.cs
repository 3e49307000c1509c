namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// Win32 system error codes. The tree spells several of them more than one way; those
    /// spellings are aliases with the same value (success is 0).
    /// </summary>
    public enum SystemErrorCodes
    {
        Undefined = -1,
        InitFailed = -2,

        ERROR_SUCCESS = 0,
        Success = ERROR_SUCCESS,
        NoError = ERROR_SUCCESS,
        NO_ERROR = ERROR_SUCCESS,
        SE_NO_ERROR = ERROR_SUCCESS,
        E_SYSTEMERRORCODE_OK = ERROR_SUCCESS,

        ERROR_INVALID_FUNCTION = 1,
        ERROR_FILE_NOT_FOUND = 2,
        FILE_NOT_FOUND = ERROR_FILE_NOT_FOUND,
        ERROR_PATH_NOT_FOUND = 3,
        ERROR_ACCESS_DENIED = 5,
        ERROR_INVALID_HANDLE = 6,
        ERROR_INVALID_DATA = 13,
        ERROR_NOT_ENOUGH_MEMORY = 8,
        NOT_ENOUGH_MEMORY = ERROR_NOT_ENOUGH_MEMORY,
        ERROR_GEN_FAILURE = 31,
        GeneralError = ERROR_GEN_FAILURE,
        ERROR_NOT_SUPPORTED = 50,
        ERROR_ALREADY_ASSIGNED = 85,
        ERROR_INVALID_PARAMETER = 87,
        ERROR_INVALID_LEVEL = 124,
        ERROR_BUSY = 170,
        BUSY = ERROR_BUSY,
        WAIT_TIMEOUT = 258,
        ERROR_INVALID_ADDRESS = 487,
        INVALID_ADDRESS = ERROR_INVALID_ADDRESS,
        ERROR_CAN_NOT_COMPLETE = 1003,
        ERROR_NOT_FOUND = 1168,
        ERROR_EXTENDED_ERROR = 1208,
        EXTENDED_ERROR = ERROR_EXTENDED_ERROR,
        ERROR_NO_NETWORK = 1222,
        NO_NETWORK = ERROR_NO_NETWORK,
        ERROR_CANCELLED = 1223,
        SC_CANCELED = ERROR_CANCELLED,
        ERROR_NO_MORE_DEVICES = 1248,
        ERROR_NOT_CONNECTED = 2250,
        NOT_CONNECTED = ERROR_NOT_CONNECTED,
        ERROR_OPEN_FILES = 2401,
        OPEN_FILES = ERROR_OPEN_FILES,
        ERROR_INVALID_STATE = 5023,
    }
}
