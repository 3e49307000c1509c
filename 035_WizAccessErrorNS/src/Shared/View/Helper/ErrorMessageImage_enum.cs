namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// The int values of the "&lt;code&gt;_ErrorMessageImage" entries in the Common dictionary.
    /// </summary>
    public enum ErrorMessageImage_enum
    {
        X = 0,
        ExclamationMark = 1,
    }
}
