namespace MCommon.LocalShare
{
    /// <summary>
    /// Results of the share functions and exit codes of the elevated share tool
    /// (Netzmanager_Freigabe_Verwaltung). 0 to 25 are the Win32_Share method results, the others
    /// the tool's own; spellings of one result share its value.
    /// </summary>
    public enum LocalShareHelper_ReturnValues
    {
        Success = 0,
        Access_Denied = 2,
        Unknown_Failure = 8,
        Invalid_Name = 9,
        Invalid_Level = 10,
        Invalid_Parameter = 21,
        Duplicate_Share = 22,
        Redirected_Path = 23,
        Unknown_Device_or_Directory = 24,
        Net_Name_Not_Found = 25,
        InvalidCmdLine = 100,
        UserBreak = 101,
        Invalid_Path = 102,
        ExeNotFound = 103,
        Path_not_exists = 104,
        WinFWnotActivated = 105,
        EnableSharingNotChanged = 106,
        SUCCESS = Success,
        SYSTEM_ERROR = Unknown_Failure,
        AlreadyExists = Duplicate_Share,
        SC_CANCELED = UserBreak,
        Failed = UserBreak
    }
}
