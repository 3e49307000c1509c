namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the DSL (PPPoE) entry page.
    /// </summary>
    public class VMDPageCnfDSL : VMDPageCnfRAS
    {
    }
}
