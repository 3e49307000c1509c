namespace WizAccessErrorNS.Shared.MView
{
    /// <summary>
    /// The int values of the "&lt;code&gt;_ErrorStateImage" entries in the Common dictionary.
    /// </summary>
    public enum ErrorStateImage_enum
    {
        OK = 0,
        Problem = 1,
    }
}
