namespace WizConnectionNS.Shared.MView
{
    /// <summary>How the found router is to be configured.</summary>
    public enum PageCnfRouterModeCMDType
    {
        undefined = 0,
        ManualBrowser,
        TR64RouterWLAN,
    }
}
