namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The request kinds the worker thread dispatches on (ThreadingParams.iFunc).
    /// </summary>
    internal enum eCMDFunction
    {
        EN_TRtrAgent_Detect,
        EN_TRtrAgent_GetRtrState,
        EN_TRtrAgent_WLANGetInfo,
        EN_TRtrAgent_WLANSetConfig,
        EN_TRtrAgent_GetWLANConfigData,
        EN_TRtrAgent_GetVoIPWANGetData,
        EN_TRtrAgent_GetExistingTelefonNumbers,
        EN_TRtrAgent_GetDeviceInfoGetInfo,
        EN_TRtrAgent_DoCheckRouterPWD,
        EN_TRtrAgent_DoForceTermiation,
        EN_TRtrAgent_DoRequestConnection,
        EN_TRtrAgent_SetWLANChannel,
        EN_TRtrAgent_WLANGetChannelInfo,
        EN_TRtrAgent_WANCommonGetTotalBytes,
        EN_TRtrAgent_DetectEx,
    }
}
