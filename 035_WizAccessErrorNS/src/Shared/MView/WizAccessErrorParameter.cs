/*
 * Carries the access-error wizard's shared data between pages: the error code, connection and
 * router details, the LAN and WLAN check flags and data containers, and the result the wizard ends
 * with.
 */
using MVShared.MView.BaseClasses;
using WizAccessErrorNS.Shared.Model;
using WizAccessErrorNS.Shared.View.Helper;


namespace WizAccessErrorNS.Shared.MView
{
  public class WizAccessErrorParameter : ParameterBase
  {
    #region Members

    /// <summary>
    /// The fault page uses it to choose its text and to build the report sent on cancel or finish.
    /// </summary>
    public ErrorCode _InpixErrorCode;
    
   
    #endregion

    #region c'trs/d'trs

    public WizAccessErrorParameter()
    {
      
        // Starts as undefined; the fault page sets it to ErrorInpix when it is cancelled or
        // finished.
        _WizAccessErrorResult = WizAccessErrorResult.undefined;
    }

    #endregion

    #region Properties
    public string _Current_DeviceID { get;  set; }
    public bool isAccessErrorTestting { get; set; }

    public string _bestAvailableWLANProflileName { get; set; }
    public int _icountWLANProflile { get; set; }

    public string _Current_GatewayIP { get; set; }
    public string _PPPoE_DSL_Connection { get; set; }

    public int _icountPPPoE_DSL_Connection { get; set; }

    public WizAccessErrorResult _WizAccessErrorResult { get; set; }

    public string _Current_TR64RouterModelName { get;  set; }

    public bool Check4LANProblem { get; set; }

    public bool Check4WLANProblem { get; set; }

    public AccessErrorDiagnosisLogic AccessErrorDiagnosisLogic { get; set; }

    public ErrorCodeDataContainer ErrorCodeDataContainerLAN { get; set; }
    public ErrorCodeDataContainer ErrorCodeDataContainerWLAN { get; set; }


   #endregion
  }

}
