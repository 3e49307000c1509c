namespace WizAccessErrorNS.Shared.MView
{
    /// <summary>
    /// Ids of the wizard's language dictionaries (WizAccessErrorResourceContainer): Common holds
    /// the error messages and images, RD the solutions, NavigBottom the button captions.
    /// </summary>
    public enum CultureID
    {
        NavigBottom = WizAccessErrorNS.Shared.View.Helper.PageIDWizAccessError.NavigBottom,
        Common = 100,
        RD = 101,
    }
}
