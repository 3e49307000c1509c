namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// The access state in the seventh character of CMIOB_TR64Router.ProvisioningCode (parsed by
    /// name or number). Explicit values 0 to 5 map incoming provisioning codes directly, so a
    /// cast from an unlisted integer yields an unnamed value.
    /// </summary>
    public enum TR64ProvisioningCodeAccessCode
    {
        NOT_CONFIGURED = 0,
        TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE = 1,
        FEATURE_NOT_BOOKED = 2,
        MANUALLY_CONFIGURED = 3,
        AUTOMATICALLY_CONFIGURED = 4,
        AUTOMATICALLY_MAXIMUM_CONFIGURED = 5
    }
}
