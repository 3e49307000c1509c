/*
 * Generic page base that exposes its view model and parameter typed as VM and PARAM through the
 * base GetVM, GetParam and SetParam, and looks up resource strings and objects under the page's
 * own ID.
 */
using MVShared.MView.BaseClasses;


namespace MVShared.MView.BaseClasses
{
    public class VMLPageBaseEx<VM, PARAM> : VMLPageBase where VM : VMPageBase
                                                        where PARAM : ParameterBase
    {
        public VM vm { get { return GetVM<VM>(); } }
        public PARAM param { get { return GetParam<PARAM>(); } set { SetParam((ParameterBase)value); } }

        public string GetResourceString(string key)
        {
            return GetResourceString(ID, key);
        }

        public object GetResourceObject(string key)
        {
            return GetResouceObject(ID, key);
        }

    }
}
