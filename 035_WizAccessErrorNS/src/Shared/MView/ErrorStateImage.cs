namespace WizAccessErrorNS.Shared.MView
{
    /// <summary>
    /// State picture of a diagnosis code on the solution page.
    /// </summary>
    public enum ErrorStateImage
    {
        OK,
        Problem,
    }
}
