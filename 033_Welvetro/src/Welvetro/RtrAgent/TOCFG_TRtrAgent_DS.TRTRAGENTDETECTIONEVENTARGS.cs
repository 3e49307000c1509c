namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Detection events always pass a null Mac, because a detection run may cover several routers.
    /// </summary>
    public sealed class TRtrAgentDetectionEventArgs : TRtrAgentEventArgs
    {
	    public TDetectResult[] m_TDetectResult;
	    public int Count;

        public TRtrAgentDetectionEventArgs(TDetectResult[] retTDetectResult, int Refer, int count):base(Refer,null)
		{
			m_TDetectResult = retTDetectResult;
			Count = count;
		}

        /// <summary>
        /// This overload wraps the single result in a one-element array but sets Count to 0. Code
        /// that reads Count would see no entries, so callers should read the array length instead.
        /// </summary>
        public TRtrAgentDetectionEventArgs(TDetectResult retTDetectResult, int Refer):base(Refer,null)
        {
            m_TDetectResult = new TDetectResult[1];
            m_TDetectResult[0] = retTDetectResult;
            Count = 0;
        }
    }
}
