/*
 * Carries the results of one access diagnosis as public fields: two error codes, router, gateway
 * and dial-up details, WLAN state and entry counts, with no logic besides the constructor.
 */
using System.Windows.Shapes; //for Shapes
using System.Windows.Media;  //for Brush
using System.Windows;
using System.Windows.Controls; //for TextBox
using System.Windows.Documents; //for inline

namespace WizAccessErrorNS.Shared.Model
{
   public class FADiagnosisErrorClass
   {
      public WizAccessErrorNS.Shared.View.Helper.ErrorCode _Errorcode;
      public WizAccessErrorNS.Shared.View.Helper.ErrorCode _ErrorcodeAdditional;
      public bool _isHybrid;
      public string _DeviceID;
      public string _RouterModelName;
      public string _RouterLastConnectionErrorString;
      public string _RouterLastAuthErrorInfo;
      public string _ExistingRASDSLEntry;
      public string _GatewayIP;


      public bool _isWLAN;
      public string _WLANProflileName;
      /// <summary>
      /// Only _isHybrid is set; strings stay null and _isWLAN false until filled.
      /// </summary>
      public FADiagnosisErrorClass()
      {
         _isHybrid = false;
      }


      /// <summary>
      /// Counts start at zero.
      /// </summary>
      public int _icountPPPoE_DSL_Entries { get; set; }
      public int _icountWLANProflile { get; set; }

   }
}
