namespace FENLENOR.InternetGatewayDevice.DeviceConfig
{
    /// <summary>
    /// Action and argument names of the DeviceConfig service, and the two xsd type names.
    /// </summary>
    public static class CTOTR64Str
    {
        public const string STR_ARG_NEWSESSIONID = "NewSessionID";
        public const string STR_ARG_NEWSTATUS = "NewStatus";
        public const string STR_ARG_NEWUUID = "NewUUID";
        public const string STR_SPS_SERVICES_CONFIGURATIONFINISHED = "ConfigurationFinished";
        public const string STR_SPS_SERVICES_CONFIGURATIONSTARTED = "ConfigurationStarted";
        public const string STR_SPS_SERVICES_FACTORYRESET = "FactoryReset";
        public const string STR_SPS_SERVICES_GETCONFIGURATION = "GetConfiguration";
        public const string STR_SPS_SERVICES_GETPERSISTENTDATA = "GetPersistentData";
        public const string STR_SPS_SERVICES_REBOOT = "Reboot";
        public const string STR_SPS_SERVICES_SETCONFIGURATION = "SetConfiguration";
        public const string STR_SPS_SERVICES_SETPERSISTENTDATA = "SetPersistentData";
        public const string STR_SPS_SERVICES_X_GENERATEUUID = "X_GenerateUUID";
        public const string STR_XMLNS_XSD = "xsd:string";
        public const string STR_XMLNS_XSD_UI4 = "xsd:ui4";
    }
}
