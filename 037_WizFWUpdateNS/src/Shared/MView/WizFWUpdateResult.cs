/*
 * Wizard result codes; Null, Success and SUCCESS are aliases sharing the values of undefined and
 * Ok.
 */
namespace WizFWUpdateNS.Shared.MView
{
    public enum WizFWUpdateResult
    {
        undefined,
        Ok,
        Error,
        ErrorMessageBoxShown,
        Null = undefined,
        Success = Ok,
        SUCCESS = Ok,
        InternalError,
        NoUpdateFound
    }
}
