namespace Welvetro.RtrAgent
{
    /// <summary>
    /// One entry of the model table: a TR-064 model name and the router type it stands for.
    /// </summary>
    public sealed class TR64ModelNameListEntry
    {
        public string m_strModelName;
        public MTOCFG_ROUTERTYP m_eRouterTyp;

        public TR64ModelNameListEntry(string strModelName, MTOCFG_ROUTERTYP eRouterTyp)
        {
            m_strModelName = strModelName;
            m_eRouterTyp = eRouterTyp;
        }
    }
}
