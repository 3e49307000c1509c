namespace Welvetro.MInfraIS2.Util
{
    /// <summary>
    /// The configuration state digit of a router's provisioning code
    /// (CMIOB_TR64Router.DecodeProvisioningCodeConfigured).
    /// </summary>
    public enum PROV_CODE_CONFIGURED
    {
        RTR_PACS_IB_STATUS_NOT_CONFIGURED = 0,
        RTR_PACS_IB_STATUS_AAK_MODE = 1,
        RTR_PACS_IB_STATUS_AUTOCONFIGURED = 2
    }
}
