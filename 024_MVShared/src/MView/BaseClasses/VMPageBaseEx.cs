namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// View model base with typed access to its page logic and to the page's parameter; the
    /// view-model twin of VMLPageBaseEx.
    /// </summary>
    public class VMPageBaseEx<VML, PARAM> : VMPageBase where VML : VMLPageBase
                                                       where PARAM : ParameterBase
    {
        public VML vml { get { return GetVML<VML>(); } }

        public PARAM param
        {
            get
            {
                VML logic = vml;
                return logic == null ? null : logic.GetParam<PARAM>();
            }
        }
    }

    /// <summary>
    /// View model base with typed access to its page logic.
    /// </summary>
    public class VMPageBaseEx<VML> : VMPageBase where VML : VMLPageBase
    {
        public VML vml { get { return GetVML<VML>(); } }
    }
}
