/*
 * Builds the texts, images and status-picture state shown for one error code. It looks up resource
 * entries whose key is the code name plus a fixed suffix; for example, code L9310 with suffix
 * _ErrorMessage gives the key L9310_ErrorMessage. Both methods read from the shared language
 * resource manager of WizAccessErrorVMStatic.ViewModelFactory. They use the Common section first
 * (state image, control state, message image, message) and then the RD section (solution header,
 * text, image, details). GenerateData serves a single code. GenerateDataHybrid does the same for
 * hybrid codes and swaps in fixed H0010 keys when an additional code is present. The caller's
 * router model, profile name and router error texts are copied into the container, and some codes
 * splice them into the solution text or details.
 */
using System;
using System.Windows.Documents;

using MVShared.MView.Helper;

using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// Basic information that must be set by the generator, which is in codebehind
    /// </summary>
    class ErrorCodeDataGenerator
    {
        /// <summary>
        /// Key suffixes appended to the code name. Entries read with an (int) cast must exist as
        /// boxed ints, or the unboxing throws. String and FlowDocument entries are read with as,
        /// which gives null for a value of another type.
        /// </summary>
        const string _errorMessageTail                = "_ErrorMessage";
        const string _errorMessageImageTail           = "_ErrorMessageImage";
        const string _errorStateImageTail             = "_ErrorStateImage";
        const string _accessErrorControlStateTail     = "_AccessErrorControlState";
        const string _solutionHeaderTail              = "_SolutionHeader"; 
        const string _solutionTextTail                = "_SolutionText";
        const string _solutionImageTail               = "_SolutionImage";
        const string _solutionDetailsTail             = "_SolutionDetails";

        /// <summary>
        /// Generate the data
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        internal static ErrorCodeDataContainer GenerateData(ErrorCode code, 
                                                            bool wlan, 
                                                            String strRouterModel, 
                                                            String strRouterModelLastConnectionError,
                                                            String strWLANProfileName,
                                                            String strRouterModelLastAuthErrorInfo
                                                            )
        {
            ErrorCodeDataContainer data = new ErrorCodeDataContainer(code);
            int cultureID;
            LanguageResourceManager<WizAccessErrorResourceContainer> lrm = null;

            // The first four lookups use the Common section; cultureID switches to RD further
            // down, before the solution entries.
            cultureID = (int)CultureID.Common;
            lrm = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager;

            string tail;

            #region ErrorStateImage
            // Example: code W8420 gives the key W8420_ErrorStateImage.
            tail = code.ToString() + _errorStateImageTail;
            // The entry is an int matching ErrorStateImage_enum. It is compared as an int and then
            // mapped to the ErrorStateImage value of the same name.
            int errorStateImage = (int)(lrm.GetRDEntry(cultureID, tail));
            if (errorStateImage == (int)WizAccessErrorNS.Shared.MView.ErrorStateImage_enum.OK)
            {
                data.ErrorStateImage = WizAccessErrorNS.Shared.MView.ErrorStateImage.OK;
            }
            else if (errorStateImage == (int)WizAccessErrorNS.Shared.MView.ErrorStateImage_enum.Problem)
            {
                data.ErrorStateImage = WizAccessErrorNS.Shared.MView.ErrorStateImage.Problem;
            }
            else
            {
                // A state image value other than OK or Problem stops generation with
                // NotSupportedException rather than showing a default image.
                throw new NotSupportedException("the value for the errorStateImage is not supported");
            }
            #endregion

            #region AccessErrorControlState
            tail = code.ToString() + _accessErrorControlStateTail;
            // Each of the seven AccessErrorControlState_enum values maps to the AECState of the
            // same name, the state type that AccessErrorControlDataGenerator.GenerateData takes;
            // any other value throws.
            int accessErrorControlState = (int)(lrm.GetRDEntry(cultureID, tail));
            if (accessErrorControlState == (int)AccessErrorControlState_enum.HardwareError)
            {
                data.AccessErrorControlState = AECState.HardwareError;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.Inet)
            {
                data.AccessErrorControlState = AECState.Inet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.NoRouterNoInet)
            {
                data.AccessErrorControlState = AECState.NoRouterNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterErrorNoInet)
            {
                data.AccessErrorControlState = AECState.RouterErrorNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterOKNoInet)
            {
                data.AccessErrorControlState = AECState.RouterOKNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RASNotConnectedNoInet)
            {
                data.AccessErrorControlState = AECState.RASNotConnectedNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterProblem_InetOK_Second_Inet_failed)
            {
                data.AccessErrorControlState = AECState.RouterProblem_InetOK_Second_Inet_failed;
            }
            else
            {
                throw new NotSupportedException("the value for the accessErrorControlState is not supported");
            }
            #endregion

            #region ErrorMessageImage
            tail = code.ToString() + _errorMessageImageTail;
            int errorMessageImage = (int)(lrm.GetRDEntry(cultureID, tail));
            // Unlike the two blocks above, an unknown message image value does not throw.
            // ErrorMessageImage simply keeps its prior value.
            if (errorMessageImage == (int)ErrorMessageImage_enum.X)
            {
                data.ErrorMessageImage = WizAccessErrorNS.Shared.MView.ErrorMessageImage.X;
            }
            if (errorMessageImage == (int)ErrorMessageImage_enum.ExclamationMark)
            {
                data.ErrorMessageImage = WizAccessErrorNS.Shared.MView.ErrorMessageImage.ExclamationMark;
            }
            #endregion

            #region ErrorMessage
            tail = code.ToString() + _errorMessageTail;
            data.ErrorMessage = lrm.GetRDEntry(cultureID, tail) as string;
            #endregion

            // From here on, keys are looked up in the RD section, which holds the solution header,
            // text, image and details.
            cultureID = (int)CultureID.RD;
 
            #region SolutionTitle
            tail = code.ToString() + _solutionHeaderTail;
            data.SolutionHeader = lrm.GetRDEntry(cultureID, tail) as string;
            #endregion

            #region SolutionText
            tail = code.ToString() + _solutionTextTail;
            data.SolutionText = lrm.GetRDEntry(cultureID, tail) as string;
            //set routermodel in specific messages/codes
            if (code == ErrorCode.L9310 || code == ErrorCode.W8310) // wenn Routerproblem erkannt => explizit Modell nennen
            {
                // For the two router-problem codes the router model is appended: text "T" with
                // model "M" becomes "T M.". A null model yields "T ." because concatenation treats
                // null as empty.
                data.SolutionText = data.SolutionText + " " + strRouterModel + ".";
            }
            #endregion

            #region SolutionImage
            tail = code.ToString() + _solutionImageTail;
            int solutionImage = (int)(lrm.GetRDEntry(cultureID, tail));
            #endregion

            #region SolutionDetails
            tail = code.ToString() + _solutionDetailsTail;
            // The router model and WLAN profile name are copied for every code, not only for the
            // router codes handled below.
            data.Routermodel = strRouterModel;
            data.WLANProfileName = strWLANProfileName;
            // For the authentication codes 9421 to 9423, the last auth error info is copied only
            // when it is non-null and non-empty; otherwise RouterLastAuthErrorInfo stays as the
            // container left it.
            if (ErrorCode.L9421 == data.ErrorCode || ErrorCode.L9422 == data.ErrorCode || ErrorCode.L9423 == data.ErrorCode || 
                ErrorCode.W8421 == data.ErrorCode || ErrorCode.W8422 == data.ErrorCode || ErrorCode.W8423 == data.ErrorCode)
            { 
                if (strRouterModelLastAuthErrorInfo != null && !strRouterModelLastAuthErrorInfo.Equals(string.Empty))
                {
                    data.RouterLastAuthErrorInfo = strRouterModelLastAuthErrorInfo;
                }
            }
            if (ErrorCode.L9420 == data.ErrorCode || ErrorCode.W8420 == data.ErrorCode)
            {
                // For the 9420 codes the details are not read from resources. Instead, the
                // caller's last connection error text becomes a one-paragraph FlowDocument with a
                // single Run.
                data.RouterLastConnectionError = strRouterModelLastConnectionError;

                Paragraph parRouterModelLastConnectionErrorText = new Paragraph();
                Run runRouterModelLastConnectionError = new Run(strRouterModelLastConnectionError);

                //set the errordescription to display to this string
                parRouterModelLastConnectionErrorText.Inlines.Add(runRouterModelLastConnectionError);
                data.SolutionDetails = new FlowDocument(parRouterModelLastConnectionErrorText);
            }
            else
            {
                // All other codes use the details document stored under the code name plus
                // _SolutionDetails in the RD section.
                data.SolutionDetails = lrm.GetRDEntry(cultureID, tail) as FlowDocument;
            }
            #endregion

            return data;
        }


        /// <summary>
        /// Generiert die Texte und Icons für die Fehlerausgabe bei hybriden Verbindungsproblemen
        /// </summary>
        /// <param name="code"></param>
        /// <param name="addicode"></param>
        /// <param name="wlan"></param>
        /// <param name="strRouterModel"></param>
        /// <returns></returns>
        internal static ErrorCodeDataContainer GenerateDataHybrid(ErrorCode code,
                                                        ErrorCode addicode,
                                                        bool wlan,
                                                        String strRouterModel,
                                                        String strRouterModelLastConnectionError,
                                                        String strWLANProfileName,
                                                        String strRouterModelLastAuthErrorInfo
                                                        )
        {
            ErrorCodeDataContainer data = null;
            // L0000 or W0000 means no hybrid error is involved yet. The container gets H0000
            // instead, and because code is reassigned, every later key uses H0000 as well.
            if (code == ErrorCode.L0000 || code == ErrorCode.W0000)
            {
                data = new ErrorCodeDataContainer(ErrorCode.H0000);   //es ist noch kein hybrider Error im Spiel!!!
                code = ErrorCode.H0000;
            }
            else
            {
                data = new ErrorCodeDataContainer(code);    //es ist schon ein hybrider Error im Spiel!!!
            }
            // The additional code is stored whatever its value, including L0000 or INIT.
            data.AddiErrorCode = addicode;
            int cultureID;
            LanguageResourceManager<WizAccessErrorResourceContainer> lrm = null;

            cultureID = (int)CultureID.Common;
            // This is the same shared resource manager as in GenerateData, and the sections and
            // order of lookups below match it.
            lrm = WizAccessErrorVMStatic.ViewModelFactory.LanguageResourceManager;

            string tail;

            #region ErrorStateImage
            // The error state image, message image and message always use the keys of code itself,
            // even when an additional code is present.
            tail = code.ToString() + _errorStateImageTail;
            int errorStateImage = (int)(lrm.GetRDEntry(cultureID, tail));
            if (errorStateImage == (int)WizAccessErrorNS.Shared.MView.ErrorStateImage_enum.OK)
            {
                data.ErrorStateImage = WizAccessErrorNS.Shared.MView.ErrorStateImage.OK;
            }
            else if (errorStateImage == (int)WizAccessErrorNS.Shared.MView.ErrorStateImage_enum.Problem)
            {
                data.ErrorStateImage = WizAccessErrorNS.Shared.MView.ErrorStateImage.Problem;
            }
            else
            {
                throw new NotSupportedException("the value for the errorStateImage is not supported");
            }
            #endregion

            #region AccessErrorControlState
            string tailAcecState = string.Empty;
            // An additional code (set, not INIT, and other than L0000) switches the control state
            // to the fixed H0010 key.
            if( addicode != ErrorCode.L0000 && addicode != ErrorCode.INIT ){    // wenn es Zweitverbindungsprobleme gibt => nicht ExceptionText aus Liste einlesen, da er zu spezifisch wäre
                tailAcecState = "H0010_AccessErrorControlState";
            }else{
                tailAcecState = code.ToString() + _accessErrorControlStateTail;
            }
            // The mapping and the NotSupportedException are the same as in GenerateData; only the
            // key may differ.
            int accessErrorControlState = (int)(lrm.GetRDEntry(cultureID, tailAcecState));
            if (accessErrorControlState == (int)AccessErrorControlState_enum.HardwareError)
            {
                data.AccessErrorControlState = AECState.HardwareError;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.Inet)
            {
                data.AccessErrorControlState = AECState.Inet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.NoRouterNoInet)
            {
                data.AccessErrorControlState = AECState.NoRouterNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterErrorNoInet)
            {
                data.AccessErrorControlState = AECState.RouterErrorNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterOKNoInet)
            {
                data.AccessErrorControlState = AECState.RouterOKNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RASNotConnectedNoInet)
            {
                data.AccessErrorControlState = AECState.RASNotConnectedNoInet;
            }
            else if (accessErrorControlState == (int)AccessErrorControlState_enum.RouterProblem_InetOK_Second_Inet_failed)
            {
                data.AccessErrorControlState = AECState.RouterProblem_InetOK_Second_Inet_failed;
            }
            else
            {
                throw new NotSupportedException("the value for the accessErrorControlState is not supported");
            }
            #endregion

            #region ErrorMessageImage
            // As in GenerateData, a value other than X or ExclamationMark leaves the message image
            // unchanged.
            tail = code.ToString() + _errorMessageImageTail;
            int errorMessageImage = (int)(lrm.GetRDEntry(cultureID, tail));
            if (errorMessageImage == (int)ErrorMessageImage_enum.X)
            {
                data.ErrorMessageImage = WizAccessErrorNS.Shared.MView.ErrorMessageImage.X;
            }
            if (errorMessageImage == (int)ErrorMessageImage_enum.ExclamationMark)
            {
                data.ErrorMessageImage = WizAccessErrorNS.Shared.MView.ErrorMessageImage.ExclamationMark;
            }
            #endregion

            #region ErrorMessage
            tail = code.ToString() + _errorMessageTail;
            data.ErrorMessage = lrm.GetRDEntry(cultureID, tail) as string;
            #endregion

            // Switches to the RD section for the solution entries, as in GenerateData.
            cultureID = (int)CultureID.RD;

            #region Solution Title and Text and Image
            string tailSolHeaderAndText = string.Empty;
            // Same test as for the control state: an additional code takes the H0010 header and
            // text.
            if (addicode != ErrorCode.L0000 && addicode != ErrorCode.INIT)
            {    // wenn es Zweitverbindungsprobleme gibt => nicht ExceptionText aus Liste einlesen, da er zu spezifisch wäre
                // Example: code H9310 with additional code W8420 reads H0010_SolutionHeader and
                // H0010_SolutionText, while the message still comes from H9310_ErrorMessage and
                // the H9310 suffix below is still appended.
                tailSolHeaderAndText = "H0010";
            }
            else
            {
                tailSolHeaderAndText = code.ToString();
            }

            #region SolutionHeader
            tail = tailSolHeaderAndText + _solutionHeaderTail;
            data.SolutionHeader = lrm.GetRDEntry(cultureID, tail) as string;
            #endregion

            #region SolutionText
            tail = tailSolHeaderAndText + _solutionTextTail;
            data.SolutionText = lrm.GetRDEntry(cultureID, tail) as string;
            //set routermodel in specific messages/codes
            if (code == ErrorCode.L9310 || code == ErrorCode.W8310) // wenn Routerproblem erkannt => explizit Modell nennen
            {
                // Here the model is appended without a closing period, unlike GenerateData. L9310
                // and W8310 reach this line only when the caller passes them as code, since only
                // L0000 and W0000 are replaced above.
                data.SolutionText = data.SolutionText + " " + strRouterModel;
            }
            if (code == ErrorCode.H9310)
            {
                // H9310 gets the model followed by the code in brackets: text "T" with model "M"
                // becomes "T M (H9310).", whichever key (H0010 or the code) supplied "T".
                data.SolutionText = data.SolutionText + " " + strRouterModel + " (H9310).";
            }
            #endregion

            #region SolutionImage
            // The solution image and details keys use code, never the H0010 replacement.
            tail = code.ToString() + _solutionImageTail;
            int solutionImage = (int)(lrm.GetRDEntry(cultureID, tail));
            #endregion

            #endregion

            #region SolutionDetails
            tail = code.ToString() + _solutionDetailsTail;
            data.Routermodel = strRouterModel;
            data.WLANProfileName = strWLANProfileName;
            // Same auth-info rule as in GenerateData, extended by the hybrid codes H9421 to H9423.
            if (ErrorCode.L9421 == data.ErrorCode || ErrorCode.L9422 == data.ErrorCode || ErrorCode.L9423 == data.ErrorCode ||
                ErrorCode.W8421 == data.ErrorCode || ErrorCode.W8422 == data.ErrorCode || ErrorCode.W8423 == data.ErrorCode || 
                ErrorCode.H9421 == data.ErrorCode || ErrorCode.H9422 == data.ErrorCode || ErrorCode.H9423 == data.ErrorCode)
            {
                if (strRouterModelLastAuthErrorInfo != null && !strRouterModelLastAuthErrorInfo.Equals(string.Empty))
                {
                    data.RouterLastAuthErrorInfo = strRouterModelLastAuthErrorInfo;
                }
            }
            // H9420 joins L9420 and W8420 in building the details from the caller's connection
            // error text instead of from a resource document.
            if (ErrorCode.L9420 == data.ErrorCode || ErrorCode.W8420 == data.ErrorCode || ErrorCode.H9420 == data.ErrorCode)
            {
                data.RouterLastConnectionError = strRouterModelLastConnectionError;

                Paragraph parRouterModelLastConnectionErrorText = new Paragraph();
                Run runRouterModelLastConnectionError = new Run(strRouterModelLastConnectionError);

                //set the errordescription to display to this string
                parRouterModelLastConnectionErrorText.Inlines.Add(runRouterModelLastConnectionError);
                data.SolutionDetails = new FlowDocument(parRouterModelLastConnectionErrorText);
            }
            else
            {
                data.SolutionDetails = lrm.GetRDEntry(cultureID, tail) as FlowDocument;
            }
            #endregion

            return data;
        }

    }
}
