namespace WizAccessErrorNS.Shared.MView
{
    /// <summary>
    /// Picture beside the error message on the solution page.
    /// </summary>
    public enum ErrorMessageImage
    {
        X,
        ExclamationMark,
    }
}
