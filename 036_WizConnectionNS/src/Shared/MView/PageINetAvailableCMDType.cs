namespace WizConnectionNS.Shared.MView
{
    /// <summary>The choice made on the page shown when the Internet is already reachable.</summary>
    public enum PageINetAvailableCMDType
    {
        undefined = 0,
        NewConn,
        NewEMailAddr,
    }
}
