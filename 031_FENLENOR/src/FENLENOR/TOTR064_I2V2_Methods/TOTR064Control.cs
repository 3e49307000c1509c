namespace FENLENOR.TOTR064_I2V2_Methods
{
    /// <summary>
    /// The action names of the RPC methods, as sent in the SOAPAction header.
    /// </summary>
    public static class TOTR064Control
    {
        public const string SZ_GETRPCMETHODS_ACTION = "GetRPCMethods";
        public const string SZ_GETPARAMETERNAMES_ACTION = "GetParameterNames";
        public const string SZ_GETPARAMETERVALUES_ACTION = "GetParameterValues";
        public const string SZ_SETPARAMETERVALUES_ACTION = "SetParameterValues";
        public const string SZ_ADDOBJECT_ACTION = "AddObject";
        public const string SZ_DELETEOBJECT_ACTION = "DeleteObject";
        public const string SZ_REBOOT_ACTION = "Reboot";
        public const string SZ_FACTORYRESET_ACTION = "FactoryReset";
    }
}
