using System.Diagnostics;

using FENLENOR.SELDEREN064_I2V2_Methods;

namespace TRtrAgentI2
{
    public sealed partial class TRtrAgentI2
    {
        /// <summary>
        /// Marks a failed call's result with the agent method it failed in and logs it. Returns false
        /// when there is no result.
        /// </summary>
        private bool FillMethResult(TR64V2_MethodResponseFault result, string strMethod)
        {
            if (null == result)
            {
                return false;
            }
            Debug.WriteLine(string.Format("{0}: {1} {2} {3}", strMethod, result.eResult, result.faultcodeSOAP, result.faultstringSOAP));
            result.strServiceMethod = strMethod;
            return true;
        }
    }
}
