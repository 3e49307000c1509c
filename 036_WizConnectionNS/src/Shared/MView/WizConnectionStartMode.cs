namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// What the connection wizard is started for; the page manager picks the page set by it.
    /// The callers' spellings are aliases of the wizard's names.
    /// </summary>
    public enum WizConnectionStartMode
    {
        /// <summary>New connection: the connection suggestions and every set-up page.</summary>
        CnfConnectionNew = 0,
        /// <summary>First start: welcome and Internet check in front of the new-connection pages.</summary>
        Welcome_InitalConfig,
        CnfWlanProfHS,
        CnfWlanProfManual,
        CnfTMobHS,
        CnfDSL,
        CnfDialUp,
        CnfEMail,
        CnfRouterWLAN,
        CnfSELROLIAServices,
        CnfSELROLIAServicesMedienCenter,
        CnfSELROLIAServicesMeineDienste,
        CnfBandbreitenAnalyse,
        CnfWlanHSList,
        CnfWlanWPS,
        CnfWlanChannel,

        InitialWelcomeOHNEDial = Welcome_InitalConfig,
        CnfHS = CnfWlanProfHS,
        CnfManualHS = CnfWlanProfManual,
        TalvoZoHS = CnfTMobHS,
        CnfWaehlverbindung = CnfDialUp,
        CnfConnectionProperties = CnfSELROLIAServices,
        JustSELROLIAServices = CnfSELROLIAServices,
        MedienCenterOnly = CnfSELROLIAServicesMedienCenter,
        ConnLoginMediencenter = CnfSELROLIAServicesMedienCenter,
        MeineDiensteOnly = CnfSELROLIAServicesMeineDienste,
        ConnLoginWebDE = CnfSELROLIAServicesMeineDienste,
        BandwidthOnly = CnfBandbreitenAnalyse,
        BandwidthAnalyser = CnfBandbreitenAnalyse,
        ConnLoginBandbreitenAnalyse = CnfBandbreitenAnalyse,
        CnfWLANHSList = CnfWlanHSList,
        CnfWLANWPS = CnfWlanWPS,
        CnfWLANChannel = CnfWlanChannel,
    }
}
