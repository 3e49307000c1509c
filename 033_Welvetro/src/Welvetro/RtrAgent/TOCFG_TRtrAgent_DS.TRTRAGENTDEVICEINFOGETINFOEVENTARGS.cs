namespace Welvetro.RtrAgent
{
    public sealed class TRtrAgentDeviceInfoGetInfoEventArgs : TRtrAgentEventArgs
    {
	    public TDeviceInfoGetInfoResult m_TDeviceInfoGetInfoResult;

	    /// <summary>
	    /// The parameter has the same name as the field, so the assignment needs "this." to reach
	    /// the field.
	    /// </summary>
	    public TRtrAgentDeviceInfoGetInfoEventArgs(TDeviceInfoGetInfoResult m_TDeviceInfoGetInfoResult, int Refer, MacAddress mac):base(Refer,mac)
	    {
		    this.m_TDeviceInfoGetInfoResult = m_TDeviceInfoGetInfoResult;
	    }
  }
}
