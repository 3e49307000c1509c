namespace FENLENOR.InternetGatewayDevice.ManagementServer
{
    public sealed partial class CManagementServer
    {
        /// <summary>
        /// The texts a boolean argument may take; index 0 is the one sent ("1" and "0").
        /// </summary>
        private readonly System.Collections.Specialized.StringCollection scPositiveBooleanEquivalents =
            new System.Collections.Specialized.StringCollection { "1", "true", "yes" };
        private readonly System.Collections.Specialized.StringCollection scNegativeBooleanEquivalents =
            new System.Collections.Specialized.StringCollection { "0", "false", "no" };
    }
}
