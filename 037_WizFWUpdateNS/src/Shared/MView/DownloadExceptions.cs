/*
 * Kinds of download failure, named after .NET exception types, with GenerellException as
 * catch-all.
 */
namespace WizFWUpdateNS.Shared.MView
{
    public enum DownloadExceptions
    {
        PathTooLong,
        DirectoryNotFound,
        IO,
        UnauthorizedAccess,
        ArgumentNull,
        Argument,
        NotSupported,
        GenerellException
    }
}
