namespace WizConnectionNS.Shared.MView
{
    /// <summary>The login chosen on the portal services overview.</summary>
    public enum PageSELROLIAServicesCMDType
    {
        undefined = 0,
        NewMediencenterLogin,
        NewMeineDiensteLogin,
    }
}
