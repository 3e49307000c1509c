/*
 * Diagnoses each usable network adapter and keeps error-code entries keyed by device ID in
 * _FADiagnosisErrorList, which the public getters read back. StartDiagnosis refreshes router data,
 * records the default-gateway adapter as the best route, counts adapters that are up, and runs
 * IsNetworkAdapter4Problem on each adapter. That method picks a code from the adapter state, DNS
 * and gateway reachability, and TR-64 router data. Where nothing else decides, a temporary PPPoE
 * entry is dialed and the IDialerCallback members report the outcome. check4additionalSolutions
 * marks the device last worked on, so that device's next diagnosis moves an A code on to its B
 * step.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using WizAccessErrorNS.Shared.View.Helper;
using MVShared;
using MVShared.Model;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Ras;
using MCommon.Dialer;
using MVShared.View.ValueConverter;

#endregion

namespace WizAccessErrorNS.Shared.Model
{
    /// <summary>
    /// Implements IDialerCallback so that the dialer started in DialTestConnection reports its
    /// state back into _Result and m_mtxDialerResult. All diagnosis state lives in the instance
    /// fields below, so one instance is meant to carry a whole diagnose-solve-rediagnose cycle.
    /// </summary>
    public class AccessErrorDiagnosisLogic : IDialerCallback
    {
        #region private variable declaration

        /// <summary>
        /// Name of the temporary RAS entry that InitPPPoeDialTest creates and DialTestConnection
        /// deletes after each test dial. IsActiveRASEntryAvailable skips this name, so the entry is
        /// never counted as a user DSL connection even if a deletion did not happen.
        /// </summary>
        private static string _PPPoETestProfile = "NetzmanagerConnectTestProfil";

        // Shared Objects for Location aware error diagnosis
        private readonly ITAHMAppModelMain _lorravexAppModelMain;
        /// <summary>
        /// Source of adapter, router, RAS, WLAN and IP data for every check here. It stays null
        /// when the application object does not implement ITAHMAppModelMain, because the
        /// constructor only fills it through that interface.
        /// </summary>
        private readonly MCommon.MInfraISClientInfoMain _misMain;

        // Error Diagnosis List - all devices are inserted here with an error dignosis
        public ArrayList _FADiagnosisErrorList;

        // Logic - Members
        public string _LastSolveDeviceID;
        /// <summary>
        /// Number of adapters in state Up or UpHasIP found by the last
        /// CheckAllNetworkAdapter4Problems run. The value 1, together with IsINetAvailable
        /// returning true, lets several branches record an OK code without further tests. For
        /// example, one such adapter among three gives 1; a LAN with an IP plus an Up WLAN gives 2,
        /// and that turns the shortcut off for both.
        /// </summary>
        private int _possibleOnlineAdapter;
        /// <summary>
        /// Whether the default-gateway adapter is a WLAN adapter. It is null when the last run
        /// found no default-gateway adapter, and a null value also switches off the best-route
        /// override in GetLanErrorCode and GetWLanErrorCode.
        /// </summary>
        private bool? _isBestRouteWLAN = null;
        /// <summary>
        /// Set by check4additionalSolutions. It is true when the device's current code has no
        /// further step, and false when an A (or W5320B) step can still be followed by another.
        /// </summary>
        public bool _IsNoSolutionAvailable;
        /// <summary>
        /// Phrase-to-code table used by the text fallback in
        /// GetErrorcode4TR64RouterLastAuthErrorInfo. It is rebuilt from scratch on every call that
        /// reaches that fallback.
        /// </summary>
        private Dictionary<string, string> AuthMessageDict;
        /// <summary>
        /// Device ID of the default-gateway adapter, written by CheckAllNetworkAdapter4Problems. It
        /// stays null until a run finds such an adapter, and IsBestRoute returns null while it is
        /// null.
        /// </summary>
        private string _BestRouteDeviceID = null;

        /// <summary>
        /// Dial outcome shared between DialTestConnection and the callbacks. The pre-check result
        /// is stored here first; OnDialResult may replace the whole object, and
        /// OnOnlineStateChanged updates its fields.
        /// </summary>
        private DialResult _Result;
        /// <summary>
        /// Signaled by OnOnlineStateChanged when the dial reaches Connected or Disconnected.
        /// DialTestConnection and WaitForDialerEvents wait on it so they can return before the full
        /// timeout.
        /// </summary>
        private AutoResetEvent m_mtxDialerResult;

        #endregion

        #region ctor

        /// <summary>
        /// Starts with an empty diagnosis list and no best route. The shared model objects are
        /// taken from the running WPF application, so this must be constructed inside an
        /// application whose Application object implements ITAHMAppModelMain.
        /// </summary>
        public AccessErrorDiagnosisLogic()
        {
            _IsNoSolutionAvailable = false;
            _FADiagnosisErrorList = new ArrayList();
            // Application.Current is cast with as, so a host application of another type leaves
            // both shared objects null here instead of throwing.
            _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
            {
                _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }
            _possibleOnlineAdapter = 0;
        }

        #endregion

        #region public methods

        /// <summary>
        /// starting full network adapter diagnosis 
        /// </summary>
        /// <returns></returns>
        internal bool StartDiagnosis()
        {
            // Router data is refreshed before the adapters are walked, so the TR-64 values read by
            // the router checks are current. The method returns whatever
            // CheckAllNetworkAdapter4Problems returns.
            bool status = true;

            //aktulaisieren
            _misMain.ForceRtrDeviceInfoDataForAllActiveRouter();

            // Diagnosis starten
            status = CheckAllNetworkAdapter4Problems();

            return status;
        }

        public bool DBGSetErrorCode(string DeviceID, ErrorCode err)
        {
            bool status = false;

            return status;
        }

        public bool DBGSetNextErrorCode(string DeviceID)
        {
            bool status = true;

            return status;
        }

        /// <summary>
        /// Hands out the best-route values stored by the last CheckAllNetworkAdapter4Problems run;
        /// before any diagnosis, both out values are null. The return value is always true.
        /// </summary>
        internal bool GetBestRouteInfos(out string BestRouteDeviceID, out bool? isBestRouteWLAN)
        {
            BestRouteDeviceID = this._BestRouteDeviceID;
            isBestRouteWLAN = this._isBestRouteWLAN;

            return true;
        }

        /// <summary>
        /// Three-valued: null when no best-route adapter has been recorded, otherwise whether
        /// currentDeviceID equals the recorded ID. The comparison uses string equality, so a null
        /// currentDeviceID with a known best route gives false rather than an exception.
        /// </summary>
        internal bool? IsBestRoute(string currentDeviceID)
        {
            bool? isBestRoute = null;
            if (_BestRouteDeviceID != null)
            {
                if (_BestRouteDeviceID.Equals(currentDeviceID))
                {
                    isBestRoute = true;
                }
                else
                {
                    isBestRoute = false;
                }
            }

            return isBestRoute;
        }

        /// <summary>
        /// Looks up the diagnosed code and maps a missing entry (INIT) to L1000. If a best route is
        /// known, the internet is reported available, and this device is the best route, L0000 is
        /// returned whatever was diagnosed. For example, an adapter stored with L6330 that is also
        /// the default-gateway adapter, while IsINetAvailable is true, yields L0000.
        /// </summary>
        internal ErrorCode GetLanErrorCode(string DeviceID)
        {
            ErrorCode outputEC = GetErrorCode(DeviceID);
            if (outputEC == ErrorCode.INIT)
            {
                outputEC = ErrorCode.L1000;
            }
            _lorravexAppModelMain.IsINetAvailable();
            // _isBestRouteWLAN is non-null only when the last diagnosis found a default-gateway
            // adapter, so the override applies only after such a run.
            if (_isBestRouteWLAN != null && DeviceID != null)
            {
                // Check for WLAN or LAN - if INet available and DeviceID is best route --> LAN is working
                if (_lorravexAppModelMain.IsINetAvailable() == true && DeviceID == (_BestRouteDeviceID))
                {
                    outputEC = ErrorCode.L0000;
                }
            }
            return outputEC;

        }

        /// <summary>
        /// Same lookup and override as GetLanErrorCode, with W1000 for a missing entry and W0000
        /// for the best-route device. The comparison calls DeviceID.Equals, which is why the null
        /// check on DeviceID comes first.
        /// </summary>
        internal ErrorCode GetWLanErrorCode(string DeviceID)
        {
            ErrorCode outputEC = GetErrorCode(DeviceID);

            if (outputEC == ErrorCode.INIT)
            {
                // that should not happen - no errorCode available --> set to general 
                outputEC = ErrorCode.W1000;
            }
            if (_isBestRouteWLAN != null && DeviceID != null)
            {
                // Check for WLAN or LAN - if INet available and DeviceID is best route --> WLAN is working
                if (_lorravexAppModelMain.IsINetAvailable() == true && DeviceID.Equals(_BestRouteDeviceID))
                {
                    outputEC = ErrorCode.W0000;
                }
            }
            return outputEC;
        }

        /// <summary>
        /// Returns the first list entry whose device ID equals DeviceID by string value. A null ID,
        /// or no matching entry, gives null.
        /// </summary>
        internal FADiagnosisErrorClass GetErrorFADiagnosisErrorClass(string DeviceID)
        {
            FADiagnosisErrorClass fadiservice = null;

            if (DeviceID != null)
            {
                foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
                {
                    if (item._DeviceID == DeviceID)
                    {
                        fadiservice = item;
                        break;
                    }
                }
            }

            return fadiservice;
        }

        /// <summary>
        /// INIT is the not-found result. It is returned for a null ID, for a device without an
        /// entry, and for an entry reset by ResetErrorCode; GetLanErrorCode and GetWLanErrorCode
        /// turn it into a general code.
        /// </summary>
        internal ErrorCode GetErrorCode(string DeviceID)
        {
            ErrorCode outputEC = ErrorCode.INIT;

            if (DeviceID != null)
            {
                foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
                {
                    if (item._DeviceID == DeviceID)
                    {
                        outputEC = item._Errorcode;
                        break;
                    }
                }
            }

            return outputEC;
        }

        /// <summary>
        /// This getter and the ones after it scan the list for the first entry with the device ID
        /// and return one of its fields, or an empty string when nothing matches. In this class,
        /// only the entries written by the TR-64 router checks set a model name.
        /// </summary>
        public string GetRouterModelName(string DeviceID)
        {
            String RouterModelName = String.Empty;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    RouterModelName = item._RouterModelName;
                    break;
                }
            }

            return RouterModelName;
        }

        /// <summary>
        /// Same first-match scan, returning the entry's gateway IP, or an empty string when the
        /// device has no entry.
        /// </summary>
        public string GetGatewayIP(string DeviceID)
        {
            String GatewayIP = String.Empty;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    GatewayIP = item._GatewayIP;
                    break;
                }
            }

            return GatewayIP;
        }

        /// <summary>
        /// Unlike the other getters, this ignores device IDs. It walks the entries in list order,
        /// copies each entry's PPPoE count into icount, and stops at the first entry whose RAS
        /// entry name is non-null. The name is returned only if it is non-empty: a single user DSL
        /// entry comes back by name, while several entries give an empty name plus their count. If
        /// no entry has a name, icount ends as the last entry's count.
        /// </summary>
        public string GetExistingRASDSLConnection(out int icount)
        {
            String RouterModelName = String.Empty;
            icount = 0;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                icount = item._icountPPPoE_DSL_Entries;
                if (item._ExistingRASDSLEntry != null)
                {
                    if (item._ExistingRASDSLEntry.Length > 0)
                    {
                        RouterModelName = item._ExistingRASDSLEntry;
                    }
                    break;
                }
            }

            return RouterModelName;
        }

        /// <summary>
        /// Returns the profile name and count stored for the device by the connecting-WLAN branch
        /// of IsNetworkAdapter4Problem. The name is non-empty only when exactly one matching
        /// profile was found; a device without an entry gives an empty name and zero.
        /// </summary>
        public string GetExistingWLANProfile(string DeviceID, out int icount)
        {
            String RouterModelName = String.Empty;
            icount = 0;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    icount = item._icountWLANProflile;
                    RouterModelName = item._WLANProflileName;
                    break;
                }
            }

            return RouterModelName;
        }

        /// <summary>
        /// Returns the router's last authentication error text, which the TR-64 checks copy into
        /// the entry; the result is empty when the device has no entry.
        /// </summary>
        public string GetRouterLastAuthErrorInfo(string DeviceID)
        {
            String RouterLastAuthErrorInfo = String.Empty;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    RouterLastAuthErrorInfo = item._RouterLastAuthErrorInfo;
                    break;
                }
            }

            return RouterLastAuthErrorInfo;
        }

        /// <summary>
        /// Returns the display string built by ConverterTR64RouterLastConnectionError2String when
        /// the entry was created. Some branches convert the literal "Default" instead of the
        /// router's own error, so the text is not always the router's value.
        /// </summary>
        public string GetRouterLastConnctionError(string DeviceID)
        {
            String RouterLastConnctionError = String.Empty;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    RouterLastConnctionError = item._RouterLastConnectionErrorString;
                    break;
                }
            }

            return RouterLastConnctionError;
        }

        /// <summary>
        /// The LAN and WLAN entry points run the same check4additionalSolutions, which tells the
        /// code families apart by their own values.
        /// </summary>
        internal void check4additionalLANSolutions(string DeviceID)
        {
            check4additionalSolutions(DeviceID);
        }

        internal void check4additionalWLANSolutions(string DeviceID)
        {
            check4additionalSolutions(DeviceID);
        }
        #endregion

        #region private methods 

        /// <summary>
        /// Counts the RAS entries offered for dialing, leaving out the test profile and any name of
        /// one character or less. Returns true when at least one entry counts, and hands out the
        /// name only when exactly one counts. For example, with entries "A" and "Home" plus the
        /// test profile, iCountRAS is 1 and the name is "Home".
        /// </summary>
        private bool IsActiveRASEntryAvailable(out string ExistingRASDSLConnectionName, out int iCountRAS)
        {
            iCountRAS = 0;
            bool status = false;
            ExistingRASDSLConnectionName = String.Empty;
            String singleconnection = String.Empty;

            List<CMIOB_RASEntry> RASEntriesList = _misMain.GetRASEntries4Dial();
            foreach (CMIOB_RASEntry RASEntry in RASEntriesList)
            {
                if (RASEntriesList == null || RASEntriesList.Count < 1)
                {
                    status = false;
                }
                else if (RASEntry.EntryName != _PPPoETestProfile && RASEntry.EntryName.Length > 1)
                {
                    iCountRAS = iCountRAS + 1;
                    if (iCountRAS == 1)
                    {
                        singleconnection = RASEntry.EntryName;
                    }
                    status = true;
                }
            }

            if (iCountRAS == 1)
            {
                ExistingRASDSLConnectionName = singleconnection;
            }

            return status;
        }

        /// <summary>
        /// Thin wrapper that forwards all arguments to IsTR64HybridRouterErrorABC and returns its
        /// result unchanged.
        /// </summary>
        private bool IsTR64HybridRouterError(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool isAvail = true;

            isAvail = IsTR64HybridRouterErrorABC(item, isNwAdaptWLAN, LastErrorcode, Ada);

            return isAvail;
        }

        /// <summary>
        /// Dispatches on the router's WAN access mode string. The match is exact and
        /// case-sensitive; any other mode adds no list entry and returns true, so such an adapter
        /// ends this diagnosis with no entry and reads as INIT.
        /// </summary>
        private bool IsTR64RouterError(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool isAvail = true;

            switch (item.WANAccessMode)
            {
                case "DSL":
                    isAvail = IsTR64RouterError4DSL(item, isNwAdaptWLAN, LastErrorcode, Ada);
                    break;
                case "Mobile":
                    isAvail = IsTR64RouterError4Mobile(item, isNwAdaptWLAN, LastErrorcode, Ada);
                    break;
                case "Ethernet":
                    isAvail = IsTR64RouterError4Ethernet(item, isNwAdaptWLAN, LastErrorcode, Ada);
                    break;
            }

            return isAvail;
        }

        /// <summary>
        /// Fills the hybrid entry faerror, which the caller has already listed, with an H9xxx code
        /// instead of adding a new entry. The checks run in order: disconnected or TR-69
        /// provisioning error, DSL PPP connected, a stored authentication message, a last
        /// connection error other than ERROR_NONE, and finally a live test dial. The return value
        /// is false only when the test dial fails; the caller then overwrites the code with H1110.
        /// </summary>
        private bool IsTR64RouterHybridError4DSL(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada, FADiagnosisErrorClass faerror)
        {
            bool status = false;

            // The seventh character of ProvisioningCode is a name or number of
            // TR64ProvisioningCodeAccessCode; a shorter code or another character gives the
            // default value of the enum.
            string strTR64ProvisioningCodeAcc = (item.ProvisioningCode != null && item.ProvisioningCode.Length > 6) ? item.ProvisioningCode.Substring(6, 1) : string.Empty;
            Enum.TryParse(strTR64ProvisioningCodeAcc, out TR64ProvisioningCodeAccessCode TR64ProvisioningCodeAcc);

            // A router reported as disconnected and a provisioning code flagged as TR-69 error or
            // redirect both lead to H9100, before any authentication data is looked at.
            if (item.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_DISCONNECTED || TR64ProvisioningCodeAcc == TR64ProvisioningCodeAccessCode.TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE)
            {
                faerror._Errorcode = ErrorCode.H9100;
                status = true;
            }
            else if (item.TR64_I2_Data.Status_DSL_PPP == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
            {
                faerror._Errorcode = ErrorCode.L0000;
                status = true;
            }
            else if (!item.LastAuthErrorInfo.Equals(String.Empty))
            {
                // The message is mapped with hybrid set to true, so the result is always one of
                // H9421, H9422 or H9423.
                faerror._Errorcode = GetErrorcode4TR64RouterLastAuthErrorInfo(item.LastAuthErrorInfo, isNwAdaptWLAN, true);
                faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                status = true;
            }
            else if (!item.LastConnectionError.Equals("ERROR_NONE"))
            {
                status = true;
                // Authentication failures escalate: if this device's previous code was H9410A the
                // new code is H9410B, otherwise H9410A. Any other connection error gives H9420.
                if (item.LastConnectionError.Equals("ERROR_AUTHENTICATION_FAILURE"))
                {
                    if (LastErrorcode == ErrorCode.H9410A)
                    {
                        faerror._Errorcode = ErrorCode.H9410B;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.H9410A;
                    }
                }
                else
                {
                    faerror._Errorcode = ErrorCode.H9420;
                }
                faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
            }
            else
            {
                // With no error reported by the router, a PPPoE test dial decides. Success gives
                // H9310; failure gives H9420, which the caller then replaces with H1110.
                status = DialTestConnection();
                if (status)
                {
                    status = true;
                    faerror._Errorcode = ErrorCode.H9310;
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                }
                else
                {
                    faerror._Errorcode = ErrorCode.H9420;
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                }
            }

            return status;
        }

        /// <summary>
        /// Adds one entry for a hybrid router and checks three stages in turn: DSL, LTE and the
        /// bonding tunnel. Each code goes to _Errorcode while that is still INIT, and to
        /// _ErrorcodeAdditional otherwise, so the first stage that finds something owns the main
        /// code. For example, no DSL signal plus an unavailable LTE service with SIM status NoCard
        /// gives H1040A, with H1001 as the additional code. A code still INIT at the end becomes
        /// H0000.
        /// </summary>
        private bool IsTR64HybridRouterErrorABC(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool isAvail = true;
            FADiagnosisErrorClass faerror = null;
            faerror = new FADiagnosisErrorClass();
            faerror._isHybrid = true;
            faerror._DeviceID = Ada.DeviceID;
            faerror._RouterModelName = item.Modelname;
            faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
            faerror._isWLAN = isNwAdaptWLAN;
            _FADiagnosisErrorList.Add(faerror);

            bool isError = false;
            //Wenn DSL PPP Verbindung noch nicht auf connected - dann auf PPP prüfen
            if (item.TR64_I2_Data.Status_DSL_PPP != RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
            {
                // NoSignal on the physical link and ERROR_NO_CARRIER share the H1040 step: H1040A
                // first, then H1040B when this device's previous code was H1040A.
                if (item.PhysicalLinkStatus == "NoSignal")
                {
                    if (LastErrorcode == ErrorCode.H1040A)
                    {
                        faerror._Errorcode = ErrorCode.H1040B;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.H1040A;
                    }
                    isError = true;
                }
                else if (item.LastConnectionError == "ERROR_NO_CARRIER")
                {
                    if (LastErrorcode == ErrorCode.H1040A)
                    {
                        faerror._Errorcode = ErrorCode.H1040B;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.H1040A;
                    }
                    isError = true;
                }
                else if (item.LastConnectionError == "ERROR_USER_DISCONNECT")
                {
                    faerror._Errorcode = ErrorCode.H1045;
                    isError = true;
                }
                // The DSL sub-check runs only when none of the link checks above matched. If its
                // test dial fails, the code becomes H1110, and the false result also becomes this
                // method's return value.
                if (!isError)
                {
                    isAvail = IsTR64RouterHybridError4DSL(item, isNwAdaptWLAN, LastErrorcode, Ada, faerror);
                    if (isAvail)
                    {
                        isError = true;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.H1110; //DSL Internet ist offline...
                    }
                }
            }
            // isLTEError stops the signal check and the tunnel stage below from running once an
            // LTE problem has been recorded.
            bool isLTEError = false;
            if (item.LTE_Data != null)
            {
                // The SIM and LTE checks apply only while the LTE service status is anything other
                // than AvailableService. Because the branches form an else-if chain, the first
                // matching status wins.
                if (item.LTE_Data.ServiceStatus != "AvailableService")
                {
                    if (item.LTE_Data.SIM_Status == "NoCard")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1001;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1001;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.SIM_Status == "Invalid")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1011;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1011;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.SIM_Status == "PUKRequired")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1012;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1012;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.SIM_Status == "SIMPermanentlyBlocked")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1010;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1010;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.SIM_Status == "Error" || item.LTE_Data.SIM_Status == "NoSignal" || item.LTE_Data.SIM_Status == "NotInitialized")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1002;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1002;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.LTE_Status == "Down" && !item.LTE_Data.LTE_Enable)
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1030;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1030;
                        }
                        isLTEError = true;
                    }
                    else if ((String.IsNullOrEmpty(item.LTE_Data.SIMIMSI) || item.LTE_Data.SIMIMSI.Length < 6) && String.IsNullOrEmpty(item.LTE_Data.SIM_GroupID))
                    {
                        //We Know This Value is not a Hybrid Access Id this Allows Us to Presume Blocking by OperatorSIMCard
                        if (item.Tunnel_Data.Status != "Online" && item.Tunnel_Data.LastErrorInfo == "NoHybridAccessSupportforSIMCard")
                        {
                            if (faerror._Errorcode == ErrorCode.INIT)
                            {
                                faerror._Errorcode = ErrorCode.H1007;
                            }
                            else
                            {
                                faerror._ErrorcodeAdditional = ErrorCode.H1007;
                            }
                            isLTEError = true;
                        }
                    }
                    else if (item.LTE_Data.Is_LTE_SIMCARD_BRIRENIX())
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1007;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1007;
                        }
                        isLTEError = true;
                    }
                    else
                    {
                        // Any SIM and LTE status not matched above still counts as an LTE problem
                        // and gives H1005.
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1005;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1005;
                        }
                        isLTEError = true;
                    }
                }

                // Within the chain above, every case except an unmatched IMSI test sets
                // isLTEError, so this block runs only on that path. Signal strength at or below 0
                // gives H1020; any other strength gives H1120.
                if (!isLTEError && item.LTE_Data.ServiceStatus != "AvailableService")
                {
                    if (item.LTE_Data.SignalStrengthPercent <= 0)
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1020;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1020;
                        }
                        isLTEError = true;
                    }
                    else if (item.LTE_Data.ServiceStatus != "AvailableService")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1120;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1120;
                        }
                        isLTEError = true;
                    }
                }
            }
            // The tunnel stage runs only when neither DSL nor LTE reported an error. A tunnel that
            // is not Online is classified by its LastErrorInfo string (H1007, H1050 or H1052, else
            // H1100). An Online tunnel whose bonding mode is not LTEDSL also gives H1100.
            if (!isLTEError && !isError)
            {
                if (item.Tunnel_Data.Status != "Online")
                {
                    if (item.Tunnel_Data.LastErrorInfo == "NoHybridAccessSupportforSIMCard")
                    {
                        if (isNwAdaptWLAN)
                        {
                            if (faerror._Errorcode == ErrorCode.INIT)
                            {
                                faerror._Errorcode = ErrorCode.H1007;
                            }
                            else
                            {
                                faerror._ErrorcodeAdditional = ErrorCode.H1007;
                            }
                        }
                        else
                        {
                            if (faerror._Errorcode == ErrorCode.INIT)
                            {
                                faerror._Errorcode = ErrorCode.H1007;
                            }
                            else
                            {
                                faerror._ErrorcodeAdditional = ErrorCode.H1007;
                            }
                        }
                    }
                    else if (item.Tunnel_Data.LastErrorInfo == "NoHybridAccessforPPPAccessData")
                    {
                        if (isNwAdaptWLAN)
                        {
                            if (faerror._Errorcode == ErrorCode.INIT)
                            {
                                faerror._Errorcode = ErrorCode.H1050;
                            }
                            else
                            {
                                faerror._ErrorcodeAdditional = ErrorCode.H1050;
                            }
                        }
                        else
                        {
                            if (faerror._Errorcode == ErrorCode.INIT)
                            {
                                faerror._Errorcode = ErrorCode.H1050;
                            }
                            else
                            {
                                faerror._ErrorcodeAdditional = ErrorCode.H1050;
                            }
                        }
                    }
                    else if (item.Tunnel_Data.LastErrorInfo == "IdentityMismatch")
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1052;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1052;
                        }
                    }
                    else
                    {
                        if (faerror._Errorcode == ErrorCode.INIT)
                        {
                            faerror._Errorcode = ErrorCode.H1100;
                        }
                        else
                        {
                            faerror._ErrorcodeAdditional = ErrorCode.H1100;
                        }
                    }
                }
                else if (item.Tunnel_Data.BondingMode != "LTEDSL")
                {
                    if (faerror._Errorcode == ErrorCode.INIT)
                    {
                        faerror._Errorcode = ErrorCode.H1100;
                    }
                    else
                    {
                        faerror._ErrorcodeAdditional = ErrorCode.H1100;
                    }
                }
            }

            // A hybrid router with no finding at any stage ends with H0000 rather than INIT, so
            // its entry does not read as missing to GetErrorCode's callers.
            if (faerror._Errorcode == ErrorCode.INIT)
            {
                faerror._Errorcode = ErrorCode.H0000;
            }

            // isAvail is true unless the DSL sub-check ran and its test dial failed.
            return isAvail;
        }

        /// <summary>
        /// Adds one entry for a router in DSL mode, using W-codes for a WLAN adapter and L-codes
        /// otherwise. Zero upstream and downstream rates give the W7000/L8000 A-B step. Otherwise
        /// the checks run in order: disconnected or TR-69 error, connected, stored authentication
        /// message, last connection error, and a test dial. Returns true for the disconnected,
        /// connection-error and successful-dial cases, and false for all others.
        /// </summary>
        private bool IsTR64RouterError4DSL(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool status = false;
            FADiagnosisErrorClass faerror = null;
            faerror = new FADiagnosisErrorClass();

            // Both bit rates at zero are checked before anything else. For example, a WLAN adapter
            // whose previous code was W7000A gets W7000B, while one with any other previous code
            // gets W7000A.
            if (item.UpstreamBitRate == 0 && item.DownstreamBitRate == 0)
            {
                if (isNwAdaptWLAN)
                {
                    if (LastErrorcode == ErrorCode.W7000A)
                    {
                        faerror._Errorcode = ErrorCode.W7000B;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.W7000A;
                    }
                }
                else
                {
                    if (LastErrorcode == ErrorCode.L8000A)
                    {
                        faerror._Errorcode = ErrorCode.L8000B;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.L8000A;
                    }
                }
                faerror._DeviceID = Ada.DeviceID;
                faerror._RouterModelName = item.Modelname;
                faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                faerror._isWLAN = isNwAdaptWLAN;
                _FADiagnosisErrorList.Add(faerror);
            }
            else
            {
                // The access code is read as in the hybrid check.
                string strTR64ProvisioningCodeAcc = (item.ProvisioningCode != null && item.ProvisioningCode.Length > 6) ? item.ProvisioningCode.Substring(6, 1) : string.Empty;
                Enum.TryParse(strTR64ProvisioningCodeAcc, out TR64ProvisioningCodeAccessCode TR64ProvisioningCodeAcc);

                // The provisioning code is tested together with Connection_Status, so a TR-69
                // error is reported even on a router that claims to be connected.
                if (item.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_DISCONNECTED || TR64ProvisioningCodeAcc == TR64ProvisioningCodeAccessCode.TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE)
                {
                    status = true;
                    faerror = new FADiagnosisErrorClass();
                    if (isNwAdaptWLAN)
                    {
                        faerror._Errorcode = ErrorCode.W8100;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.L9100;
                    }

                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else if (item.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
                {
                    // A connected router gives the OK code for the adapter type, and false is
                    // returned.
                    if (isNwAdaptWLAN)
                    {
                        faerror._Errorcode = ErrorCode.W0000;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.L0000;
                    }
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else if (!item.LastAuthErrorInfo.Equals(String.Empty))
                {
                    // The stored message is mapped with hybrid set to false, so the result is one
                    // of W8421 to W8423 for WLAN, or L9421 to L9423 otherwise.
                    faerror._Errorcode = GetErrorcode4TR64RouterLastAuthErrorInfo(item.LastAuthErrorInfo, isNwAdaptWLAN, false);
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else if (!item.LastConnectionError.Equals("ERROR_NONE"))
                {
                    status = true;
                    faerror = new FADiagnosisErrorClass();
                    // Authentication failures step from W8410A or L9410A to the matching B code
                    // when this device's previous code was the A code. Any other error text gives
                    // W8420 or L9420.
                    if (item.LastConnectionError.Equals("ERROR_AUTHENTICATION_FAILURE"))
                    {
                        if (isNwAdaptWLAN)
                        {
                            if (LastErrorcode == ErrorCode.W8410A)
                            {
                                faerror._Errorcode = ErrorCode.W8410B;
                            }
                            else
                            {
                                faerror._Errorcode = ErrorCode.W8410A;
                            }
                        }
                        else
                        {
                            if (LastErrorcode == ErrorCode.L9410A)
                            {
                                faerror._Errorcode = ErrorCode.L9410B;
                            }
                            else
                            {
                                faerror._Errorcode = ErrorCode.L9410A;
                            }
                        }
                    }
                    else
                    {
                        if (isNwAdaptWLAN)
                        {
                            faerror._Errorcode = ErrorCode.W8420;
                        }
                        else
                        {
                            faerror._Errorcode = ErrorCode.L9420;
                        }
                    }
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else
                {
                    // With nothing reported by the router, a test dial decides. Success gives
                    // W8310 or L9310; failure gives W8420 or L9420, with the connection error
                    // string built from "Default" rather than from the router.
                    status = DialTestConnection();
                    if (status)
                    {
                        status = true;
                        faerror = new FADiagnosisErrorClass();

                        if (isNwAdaptWLAN)
                        {
                            faerror._Errorcode = ErrorCode.W8310;
                        }
                        else
                        {
                            faerror._Errorcode = ErrorCode.L9310;
                        }
                        faerror._RouterModelName = item.Modelname;
                        faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                        faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                        faerror._DeviceID = Ada.DeviceID;
                        faerror._isWLAN = isNwAdaptWLAN;
                        _FADiagnosisErrorList.Add(faerror);
                    }
                    else
                    {
                        if (isNwAdaptWLAN)
                        {
                            faerror._Errorcode = ErrorCode.W8420;
                        }
                        else
                        {
                            faerror._Errorcode = ErrorCode.L9420;
                        }
                        faerror._DeviceID = Ada.DeviceID;
                        faerror._RouterModelName = item.Modelname;
                        faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String("Default");
                        faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                        faerror._isWLAN = isNwAdaptWLAN;
                        _FADiagnosisErrorList.Add(faerror);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Same pattern as the DSL check, for a router in Ethernet mode, but with no bit-rate test,
        /// no Connection_Status test and no test dial. Link Down gives W7100/L8100, a TR-69
        /// provisioning error W8100/L9100, then come the authentication message and the last
        /// connection error, and finally W7110/L8110 when the router reports nothing. Returns true
        /// for the link-down, TR-69 and connection-error cases.
        /// </summary>
        private bool IsTR64RouterError4Ethernet(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool status = false;
            FADiagnosisErrorClass faerror = null;
            faerror = new FADiagnosisErrorClass();
            // PhysicalLinkStatus is compared by calling Equals on it, so the router data must
            // supply a non-null value here.
            if (item.PhysicalLinkStatus.Equals("Down"))
            {
                status = true;
                faerror = new FADiagnosisErrorClass();
                if (isNwAdaptWLAN)
                {
                    faerror._Errorcode = ErrorCode.W7100;
                }
                else
                {
                    faerror._Errorcode = ErrorCode.L8100;
                }
                faerror._RouterModelName = item.Modelname;
                faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                faerror._DeviceID = Ada.DeviceID;
                faerror._isWLAN = isNwAdaptWLAN;
                _FADiagnosisErrorList.Add(faerror);
            }
            else
            {
                string strTR64ProvisioningCodeAcc = (item.ProvisioningCode != null && item.ProvisioningCode.Length > 6) ? item.ProvisioningCode.Substring(6, 1) : string.Empty;
                Enum.TryParse(strTR64ProvisioningCodeAcc, out TR64ProvisioningCodeAccessCode TR64ProvisioningCodeAcc);

                // Unlike the DSL check, a disconnected Connection_Status alone does not lead to
                // this code; only the provisioning access code does.
                if (TR64ProvisioningCodeAcc == TR64ProvisioningCodeAccessCode.TR69_CONFIGURATION_ERROR_OR_REDIRECT_ACTIVE)
                {
                    status = true;
                    faerror = new FADiagnosisErrorClass();
                    if (isNwAdaptWLAN)
                    {
                        faerror._Errorcode = ErrorCode.W8100;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.L9100;
                    }
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else if (!item.LastAuthErrorInfo.Equals(String.Empty))
                {
                    // Mapped with hybrid set to false; this branch leaves the return value false,
                    // as in the DSL check.
                    faerror._Errorcode = GetErrorcode4TR64RouterLastAuthErrorInfo(item.LastAuthErrorInfo, isNwAdaptWLAN, false);
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else if (!item.LastConnectionError.Equals("ERROR_NONE"))
                {
                    status = true;
                    faerror = new FADiagnosisErrorClass();
                    // Same A-to-B step for authentication failures as in the DSL check, keyed on
                    // this device's previous code.
                    if (item.LastConnectionError.Equals("ERROR_AUTHENTICATION_FAILURE"))
                    {
                        if (isNwAdaptWLAN)
                        {
                            if (LastErrorcode == ErrorCode.W8410A)
                            {
                                faerror._Errorcode = ErrorCode.W8410B;
                            }
                            else
                            {
                                faerror._Errorcode = ErrorCode.W8410A;
                            }
                        }
                        else
                        {
                            if (LastErrorcode == ErrorCode.L9410A)
                            {
                                faerror._Errorcode = ErrorCode.L9410B;
                            }
                            else
                            {
                                faerror._Errorcode = ErrorCode.L9410A;
                            }
                        }
                    }
                    else
                    {
                        if (isNwAdaptWLAN)
                        {
                            faerror._Errorcode = ErrorCode.W8420;
                        }
                        else
                        {
                            faerror._Errorcode = ErrorCode.L9420;
                        }
                    }
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String(item.LastConnectionError);
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
                else
                {
                    // The fallback code uses a connection error string built from "Default", since
                    // the router's own value is ERROR_NONE in this branch.
                    if (isNwAdaptWLAN)
                    {
                        faerror._Errorcode = ErrorCode.W7110;
                    }
                    else
                    {
                        faerror._Errorcode = ErrorCode.L8110;
                    }
                    faerror._DeviceID = Ada.DeviceID;
                    faerror._RouterModelName = item.Modelname;
                    faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String("Default");
                    faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
                    faerror._isWLAN = isNwAdaptWLAN;
                    _FADiagnosisErrorList.Add(faerror);
                }
            }

            return status;
        }

        /// <summary>
        /// A router in Mobile mode gets W7200 or L8200 without any further checks, and the method
        /// always returns false.
        /// </summary>
        private bool IsTR64RouterError4Mobile(CMIOB_TR64Router item, bool isNwAdaptWLAN, ErrorCode LastErrorcode, CMIOB_Adapter Ada)
        {
            bool status = false;

            FADiagnosisErrorClass faerror = new FADiagnosisErrorClass();
            if (isNwAdaptWLAN)
            {
                faerror._Errorcode = ErrorCode.W7200;
            }
            else
            {
                faerror._Errorcode = ErrorCode.L8200;
            }
            faerror._DeviceID = Ada.DeviceID;
            faerror._RouterModelName = item.Modelname;
            faerror._RouterLastConnectionErrorString = ConverterTR64RouterLastConnectionError2String.TR64RouterLastConnectionError2String("Default");
            faerror._RouterLastAuthErrorInfo = item.LastAuthErrorInfo;
            faerror._isWLAN = isNwAdaptWLAN;
            _FADiagnosisErrorList.Add(faerror);

            return status;
        }

        /// <summary>
        /// Replaces the adapter's list entry with a freshly diagnosed one. The previous code is
        /// carried over as LastErrorcode only when this device is the one last passed to
        /// check4additionalSolutions; otherwise it starts as W0000 or L0000, so the A/B steps
        /// restart at A. The adapter state is checked first (down, not operational, up without IP,
        /// connecting). An adapter past those states is judged by its IP settings, the
        /// single-online-adapter shortcut, TR-64 router data and, last of all, a test dial.
        /// </summary>
        private bool IsNetworkAdapter4Problem(CMIOB_Adapter item)
        {
            bool status = false;
            bool isWLAN = item.IsWlan();
            ErrorCode LastErrorcode = ErrorCode.L0000;
            if (isWLAN)
            {
                LastErrorcode = ErrorCode.W0000;
            }

            FADiagnosisErrorClass FADiServiceDelet = null;
            FADiagnosisErrorClass FADiServiceNew = null;
            // The loop stops at an entry that matches both the device and _LastSolveDeviceID.
            // Otherwise it keeps going, and the last entry for the device is the one removed; only
            // that one entry is removed per call.
            foreach (FADiagnosisErrorClass faService in _FADiagnosisErrorList)
            {
                if (faService._DeviceID == item.DeviceID && _LastSolveDeviceID == item.DeviceID)
                {
                    LastErrorcode = faService._Errorcode;
                    FADiServiceDelet = faService;
                    break;
                }

                if (faService._DeviceID == item.DeviceID)
                {
                    FADiServiceDelet = faService;
                }
            }

            if (FADiServiceDelet != null)
            {
                //Now is to Destroy it
                _FADiagnosisErrorList.Remove(FADiServiceDelet);
            }

            // Adapter data can lag behind a link change. An adapter that is Up with DHCP on, or
            // has an IP but no reachable DNS or gateway, is re-read up to 5 times. Nothing else
            // holds evtResetter, so each WaitOne acts as a 2-second pause and the loop takes about
            // 10 seconds at most. It ends early once the adapter has left the Up state and its DNS
            // or gateway is found.
            if ((item.AdapterState == AdapterStateValues.mbmbUp && item.DHCPEnabled) ||
            (item.AdapterState == AdapterStateValues.mbmbUpHasIP && !IsDNSandGatewayIPAvailable(item)))
            {
                //Es könnte sein, dass noch die alten Werte können bei der GUI wirklich so schnell das Update kommt
                //Warte eine Sekunde und hole dann die Infos aus dem Model bevor das GUI aktualisiert.
                AutoResetEvent evtResetter = new AutoResetEvent(false);
                int count = 0;
                CMIOB_Adapter refreshedAda = item;
                while (count < 5)
                {
                    bool bsignaled = evtResetter.WaitOne(2000, false);
                    if (bsignaled)
                    {
                        evtResetter.Reset();
                    }
                    count++;
                    refreshedAda = _misMain.GetAdapter4ID(item.DeviceID, true);
                    if (refreshedAda != null && refreshedAda.AdapterState != AdapterStateValues.mbmbUp && IsDNSandGatewayIPAvailable(refreshedAda))
                    {
                        break;
                    }
                }

                // A refresh that returned null keeps the original adapter data. Otherwise the last
                // refreshed data is used below, even if the loop ran out of attempts.
                if (refreshedAda != null)
                {
                    //Update to the refreshed State and DNS IP and Gateway IP
                    item = refreshedAda;
                }
            }

            #region Adapter media state is disconnected or within stage of connect
            // Down gives the 2000 code and not operational gives the 3000 code, each with a true
            // result.
            if (item.AdapterState == AdapterStateValues.mbmbDown)
            {
                status = true;
                FADiServiceNew = new FADiagnosisErrorClass();
                if (isWLAN)
                {
                    FADiServiceNew._Errorcode = ErrorCode.W2000;
                }
                else
                {
                    FADiServiceNew._Errorcode = ErrorCode.L2000;
                }
                FADiServiceNew._DeviceID = item.DeviceID;
                FADiServiceNew._isWLAN = isWLAN;
                _FADiagnosisErrorList.Add(FADiServiceNew);
            }
            else if (item.AdapterState == AdapterStateValues.mbmbNotOperational)
            {
                status = true;
                FADiServiceNew = new FADiagnosisErrorClass();
                if (isWLAN)
                {
                    FADiServiceNew._Errorcode = ErrorCode.W3000;
                }
                else
                {
                    FADiServiceNew._Errorcode = ErrorCode.L3000;
                }
                FADiServiceNew._DeviceID = item.DeviceID;
                FADiServiceNew._isWLAN = isWLAN;
                _FADiagnosisErrorList.Add(FADiServiceNew);
            }
            else if (item.AdapterState == AdapterStateValues.mbmbUp)
            {
                // An adapter still Up after the refresh has no usable IP. A WLAN adapter always
                // gets W5330 here. For LAN, user RAS or DSL entries give L6220 and their absence
                // gives L6210, except that the single-online-adapter shortcut with the internet
                // available counts as L0000. The RAS count and the single entry name are stored
                // for GetExistingRASDSLConnection.
                FADiServiceNew = new FADiagnosisErrorClass();
                string ExistingRASDSLConnectionName;
                int icountRAS = 0;
                // The count and name describe the RAS entries on the machine as a whole, not
                // entries tied to this adapter.
                bool RASEntrypresent = this.IsActiveRASEntryAvailable(out ExistingRASDSLConnectionName, out icountRAS);
                if (RASEntrypresent == true)
                {
                    if (isWLAN)
                    {
                        FADiServiceNew._Errorcode = ErrorCode.W5330;
                    }
                    else
                    {
                        if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                        {
                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                        }
                        else
                        {
                            FADiServiceNew._Errorcode = ErrorCode.L6220;
                        }
                        FADiServiceNew._icountPPPoE_DSL_Entries = icountRAS;
                        FADiServiceNew._ExistingRASDSLEntry = ExistingRASDSLConnectionName;
                    }
                }
                else if (isWLAN)
                {
                    FADiServiceNew._Errorcode = ErrorCode.W5330;
                }
                else
                {
                    FADiServiceNew._Errorcode = ErrorCode.L6210;
                }
                status = true;
                FADiServiceNew._DeviceID = item.DeviceID;
                FADiServiceNew._isWLAN = isWLAN;
                _FADiagnosisErrorList.Add(FADiServiceNew);
            }
            else if (item.AdapterState == AdapterStateValues.mbmbConnecting)
            {
                // While an adapter is connecting, a WLAN adapter is judged by visible access
                // points and saved profiles. A usable profile gives W5310 plus the profile name
                // and count. Access points without a profile give the W5320 steps A, B, C, with C
                // repeating. No visible access point gives W5220A, then B. A LAN adapter steps
                // from L4000A to L4000B.
                status = true;
                FADiServiceNew = new FADiagnosisErrorClass();
                if (isWLAN)
                {
                    bool hotspotpresent = this.IsActiveWLANAccessPointAvailable(item.DeviceID);
                    if (hotspotpresent == true)
                    {
                        string WLANProflilepresent = string.Empty;
                        int icount = 0;
                        // Only visible, available, non-hotspot profiles of this device count, and
                        // the name is kept only when exactly one profile matches.
                        bool Profilepresent = this.IsActiveWLANProflileAvailable(item.DeviceID, out WLANProflilepresent, out icount);
                        if (Profilepresent == true)
                        {
                            FADiServiceNew._Errorcode = ErrorCode.W5310;
                            FADiServiceNew._WLANProflileName = WLANProflilepresent;
                            FADiServiceNew._icountWLANProflile = icount;
                        }
                        else
                        {
                            if (LastErrorcode == ErrorCode.W5320A)
                            {
                                FADiServiceNew._Errorcode = ErrorCode.W5320B;
                            }
                            else if (LastErrorcode == ErrorCode.W5320B)
                            {
                                FADiServiceNew._Errorcode = ErrorCode.W5320C;
                            }
                            else
                            {
                                FADiServiceNew._Errorcode = ErrorCode.W5320A;
                            }
                        }
                    }
                    else
                    {
                        if (LastErrorcode == ErrorCode.W5220A)
                        {
                            FADiServiceNew._Errorcode = ErrorCode.W5220B;
                        }
                        else
                        {
                            FADiServiceNew._Errorcode = ErrorCode.W5220A;
                        }
                    }
                }
                else
                {
                    if (LastErrorcode == ErrorCode.L4000A)
                    {
                        FADiServiceNew._Errorcode = ErrorCode.L4000B;
                    }
                    else
                    {
                        FADiServiceNew._Errorcode = ErrorCode.L4000A;
                    }
                }
                FADiServiceNew._DeviceID = item.DeviceID;
                FADiServiceNew._isWLAN = isWLAN;
                _FADiagnosisErrorList.Add(FADiServiceNew);
            }
            #endregion
            #region IP Settings
            else if (item.DHCPEnabled == false)
            {
                // Static IP configuration. A WLAN adapter gets W0000 when it is the only
                // online-capable adapter and the internet is available; otherwise it gets W4000
                // and a true result.
                if (isWLAN)
                {
                    FADiServiceNew = new FADiagnosisErrorClass();
                    if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                    {
                        status = false;
                        FADiServiceNew._Errorcode = ErrorCode.W0000;
                    }
                    else
                    {
                        status = true;
                        FADiServiceNew._Errorcode = ErrorCode.W4000;
                    }
                    FADiServiceNew._DeviceID = item.DeviceID;
                    FADiServiceNew._isWLAN = isWLAN;
                    _FADiagnosisErrorList.Add(FADiServiceNew);
                }
                else
                {
                    // For LAN, a missing DNS or gateway gives L5200 unless the
                    // single-online-adapter shortcut applies. With DNS and gateway found, the
                    // shortcut gives L0000. Otherwise the router attached to the adapter is
                    // checked, or a test dial decides when there is no router.
                    status = this.IsDNSandGatewayIPAvailable(item);
                    if (!status)
                    {
                        status = true;
                        FADiServiceNew = new FADiagnosisErrorClass();
                        FADiServiceNew._DeviceID = item.DeviceID;
                        FADiServiceNew._isWLAN = isWLAN;
                        _FADiagnosisErrorList.Add(FADiServiceNew);
                        if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                        {
                            status = false;
                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                        }
                        else
                        {
                            FADiServiceNew._Errorcode = ErrorCode.L5200;
                        }
                    }
                    else if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                    {
                        status = false;
                        FADiServiceNew = new FADiagnosisErrorClass();
                        if (isWLAN)
                        {
                            FADiServiceNew._Errorcode = ErrorCode.W0000;
                        }
                        else
                        {
                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                        }
                        FADiServiceNew._DeviceID = item.DeviceID;
                        FADiServiceNew._isWLAN = isWLAN;
                        _FADiagnosisErrorList.Add(FADiServiceNew);
                    }
                    else
                    {
                        // A known TR-64 router for this adapter hands the whole decision to
                        // IsTR64RouterError, which adds its own entry; no entry is added here on
                        // that path.
                        CMIOB_TR64Router RouterObjects = _misMain.GetTR64Router4Adapter(item);
                        if (RouterObjects != null)
                        {
                            status = IsTR64RouterError(RouterObjects, isWLAN, LastErrorcode, item);
                        }
                        else
                        {
                            //No Objects avaibale for this operation wee need to check anyhow SingleDSL or Cable ANyHow!!!!
                            status = true;
                            FADiServiceNew = new FADiagnosisErrorClass();
                            if (isWLAN)
                            {
                                if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                                {
                                    status = false;
                                    FADiServiceNew._Errorcode = ErrorCode.W0000;
                                }
                                else if (LastErrorcode == ErrorCode.W6310A)
                                {
                                    FADiServiceNew._Errorcode = ErrorCode.W6310B;
                                }
                                else
                                {
                                    FADiServiceNew._Errorcode = ErrorCode.W6310A;
                                }
                            }
                            else
                            {
                                if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                                {
                                    status = false;
                                    FADiServiceNew._Errorcode = ErrorCode.L0000;
                                }
                                else
                                {
                                    // A successful test dial while the internet is available is
                                    // cross-checked against the visible routers below before an OK
                                    // code is given.
                                    status = DialTestConnection();
                                    if (status)
                                    {
                                        // OnlyWLANRouterConnnected becomes true once any visible
                                        // router is connected. It becomes false if visible routers
                                        // exist but none is connected, and stays null when none is
                                        // visible or the internet is unavailable. True or null
                                        // gives L7200, and false gives L0000. For example, visible
                                        // routers reporting disconnected and then connected yield
                                        // true, and therefore L7200.
                                        bool? OnlyWLANRouterConnnected = null;
                                        //Kontrolle was passiert - denn Innet ist doch da
                                        if (_lorravexAppModelMain.IsINetAvailable() == true)
                                        {
                                            CMIOB_TR64Router[] RouterObjectsA = _misMain.GetTR64RouterObjects();
                                            if (RouterObjectsA != null)
                                            {
                                                foreach (CMIOB_TR64Router router in RouterObjectsA)
                                                {
                                                    if (router._Visibility == Visibility.mbVisibilityVisible)
                                                    {
                                                        if (router.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
                                                        {
                                                            OnlyWLANRouterConnnected = true;
                                                        }
                                                        else if (OnlyWLANRouterConnnected == null)
                                                        {
                                                            OnlyWLANRouterConnnected = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (OnlyWLANRouterConnnected == true || OnlyWLANRouterConnnected == null)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7200; //Das ist wohl ein notOnline :-(
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                                        }
                                    }
                                    else
                                    {
                                        // A failed test dial steps from L7310A to L7310B when this
                                        // device's previous code was L7310A.
                                        if (LastErrorcode == ErrorCode.L7310A)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7310B;
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7310A;
                                        }
                                    }
                                }
                            }
                            FADiServiceNew._DeviceID = item.DeviceID;
                            FADiServiceNew._isWLAN = isWLAN;
                            _FADiagnosisErrorList.Add(FADiServiceNew);
                        }
                    }
                }
            }
            else
            {
                // DHCP configuration. Without a found DNS or gateway server, a LAN adapter gets
                // L6330 and a WLAN adapter W5330, both with a true result.
                status = this.IsDNSandGatewayIPAvailable(item);
                if (!status)
                {
                    if (isWLAN == false)
                    {
                        status = true;
                        FADiServiceNew = new FADiagnosisErrorClass();
                        FADiServiceNew._Errorcode = ErrorCode.L6330;
                        FADiServiceNew._DeviceID = item.DeviceID;
                        FADiServiceNew._isWLAN = isWLAN;
                        _FADiagnosisErrorList.Add(FADiServiceNew);
                    }
                    else
                    {
                        status = true;
                        FADiServiceNew = new FADiagnosisErrorClass();
                        FADiServiceNew._Errorcode = ErrorCode.W5330;
                        FADiServiceNew._DeviceID = item.DeviceID;
                        FADiServiceNew._isWLAN = isWLAN;
                        _FADiagnosisErrorList.Add(FADiServiceNew);
                    }
                }
                else
                {
                    // A hybrid-bonding router takes precedence when it is visible, signaled, and
                    // was last seen on this very adapter; IsTR64HybridRouterError then adds the
                    // entry.
                    CMIOB_TR64Router RouterObjectsA = this._misMain.GetActiveTR64Router4RouterTyp(InfoRouterType.RTR_TYPE_HYBRID_BONDING);
                    if (RouterObjectsA != null && RouterObjectsA._Visibility == Visibility.mbVisibilityVisible && RouterObjectsA.isSignaled && item.DeviceID == RouterObjectsA.DeviceIDAdapterLastSeen_Ref) //HYBRID ROUTER 4TESTS
                    {
                        status = this.IsTR64HybridRouterError(RouterObjectsA, isWLAN, LastErrorcode, item);
                    }
                    else if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true && RouterObjectsA == null)
                    {
                        // The single-online-adapter shortcut applies here only when no active
                        // hybrid router is known at all. A known hybrid router that failed the
                        // test above sends the adapter on to the generic router check instead.
                        status = false;
                        FADiServiceNew = new FADiagnosisErrorClass();
                        if (isWLAN)
                        {
                            FADiServiceNew._Errorcode = ErrorCode.W0000;
                        }
                        else
                        {
                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                        }
                        FADiServiceNew._DeviceID = item.DeviceID;
                        FADiServiceNew._isWLAN = isWLAN;
                        _FADiagnosisErrorList.Add(FADiServiceNew);
                    }
                    else
                    {
                        // Otherwise the adapter's own TR-64 router decides. Without one, WLAN and
                        // LAN each fall back to the shortcut and then to a test dial.
                        CMIOB_TR64Router RouterObjects = this._misMain.GetTR64Router4Adapter(item);
                        if (RouterObjects != null)
                        {
                            status = this.IsTR64RouterError(RouterObjects, isWLAN, LastErrorcode, item);
                        }
                        else
                        {
                            //No Objects avaibale for this operation wee need to check anyhow SingleDSL or Cable ANyHow!!!!
                            status = true;
                            FADiServiceNew = new FADiagnosisErrorClass();
                            if (isWLAN)
                            {
                                if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                                {
                                    status = false;
                                    FADiServiceNew._Errorcode = ErrorCode.W0000;
                                }
                                else
                                {
                                    status = DialTestConnection();
                                    if (status)
                                    {
                                        // Same visible-router cross-check as for the static-IP LAN
                                        // case. True or null gives W6200, and false gives W0000.
                                        bool? OnlyLANRouterConnnected = null;
                                        //Kontrolle was passiert - denn Innet ist doch da
                                        if (_lorravexAppModelMain.IsINetAvailable() == true)
                                        {
                                            CMIOB_TR64Router[] AllRouterObjects = this._misMain.GetTR64RouterObjects();
                                            if (AllRouterObjects != null)
                                            {
                                                foreach (CMIOB_TR64Router router in AllRouterObjects)
                                                {
                                                    if (router._Visibility == Visibility.mbVisibilityVisible)
                                                    {
                                                        if (router.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
                                                        {
                                                            OnlyLANRouterConnnected = true;
                                                        }
                                                        else if (OnlyLANRouterConnnected == null)
                                                        {
                                                            OnlyLANRouterConnnected = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (OnlyLANRouterConnnected == true || OnlyLANRouterConnnected == null)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.W6200; //Das ist wohl ein notOnline :-(
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.W0000;
                                        }
                                    }
                                    else
                                    {
                                        // A failed test dial steps from W6310A to W6310B when this
                                        // device's previous code was W6310A.
                                        if (LastErrorcode == ErrorCode.W6310A)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.W6310B;
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.W6310A;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (_possibleOnlineAdapter == 1 && _lorravexAppModelMain.IsINetAvailable() == true)
                                {
                                    status = false;
                                    FADiServiceNew._Errorcode = ErrorCode.L0000;
                                }
                                else
                                {
                                    status = DialTestConnection();
                                    if (status)
                                    {
                                        // LAN counterpart of the same check: after a successful
                                        // dial, L7200 or L0000 is given; a failed dial steps from
                                        // L7310A to L7310B.
                                        bool? OnlyLANRouterConnnected = null;
                                        //Kontrolle was passiert - denn Innet ist doch da
                                        if (_lorravexAppModelMain.IsINetAvailable() == true)
                                        {
                                            CMIOB_TR64Router[] AllRouterObjects = this._misMain.GetTR64RouterObjects();
                                            if (AllRouterObjects != null)
                                            {
                                                foreach (CMIOB_TR64Router router in AllRouterObjects)
                                                {
                                                    if (router._Visibility == Visibility.mbVisibilityVisible)
                                                    {
                                                        if (router.Connection_Status == RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED)
                                                        {
                                                            OnlyLANRouterConnnected = true;
                                                        }
                                                        else if (OnlyLANRouterConnnected == null)
                                                        {
                                                            OnlyLANRouterConnnected = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (OnlyLANRouterConnnected == true || OnlyLANRouterConnnected == null)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7200; //Das ist wohl ein notOnline :-(
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L0000;
                                        }
                                    }
                                    else
                                    {
                                        if (LastErrorcode == ErrorCode.L7310A)
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7310B;
                                        }
                                        else
                                        {
                                            FADiServiceNew._Errorcode = ErrorCode.L7310A;
                                        }
                                    }
                                }
                            }
                            FADiServiceNew._DeviceID = item.DeviceID;
                            FADiServiceNew._isWLAN = isWLAN;
                            _FADiagnosisErrorList.Add(FADiServiceNew);
                        }
                    }
                }
            }
            #endregion
            return status;
        }

        /// <summary>
        /// True when any visible BSSID is reported for the device. Exceptions from the data source
        /// are swallowed, so that an error reads as no access point.
        /// </summary>
        private bool IsActiveWLANAccessPointAvailable(string strDeviceID)
        {
            bool status = false;
            try
            {
                CMIOB_WLanBssid[] WlanBssidsList = _misMain.GetWLanBssidObjects();
                if (WlanBssidsList != null)
                {
                    foreach (CMIOB_WLanBssid wlanBssid in WlanBssidsList)
                    {
                        if (wlanBssid._Visibility == Visibility.mbVisibilityVisible && wlanBssid.DeviceID == strDeviceID)
                        {
                            status = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return status;
        }

        /// <summary>
        /// Counts the visible, available, non-hotspot profiles for the device, and returns the name
        /// only when exactly one matches. An exception ends the scan with the count reached so far
        /// and an empty name.
        /// </summary>
        private bool IsActiveWLANProflileAvailable(string strDeviceID, out string availableWLANProflileName, out int icountWLANProfiles)
        {
            bool status = false;
            icountWLANProfiles = 0;
            availableWLANProflileName = String.Empty;
            string singleprofile = String.Empty;

            try
            {
                CMIOB_WLanProfile[] WlanProfilesList = _misMain.GetWLanProfileObjects();
                foreach (CMIOB_WLanProfile wlanProfile in WlanProfilesList)
                {
                    if (wlanProfile._Visibility == Visibility.mbVisibilityVisible && wlanProfile.DeviceID == strDeviceID && wlanProfile.Availability == true && wlanProfile.IsHotspot == false)
                    {
                        icountWLANProfiles = icountWLANProfiles + 1;
                        if (icountWLANProfiles == 1)
                        {
                            singleprofile = wlanProfile.Name;
                        }
                        status = true;
                    }
                }

                if (icountWLANProfiles == 1)
                {
                    availableWLANProflileName = singleprofile;
                }
            }
            catch (Exception)
            {
            }

            return status;
        }

        /// <summary>
        /// Takes the adapter's first IPv4 address, asks the adapter for the dynamic server IPs tied
        /// to it, and returns true as soon as one of them has an IP/MAC record for this device. A
        /// null IPv4 list, or a failed server lookup, gives false.
        /// </summary>
        private bool IsDNSandGatewayIPAvailable(CMIOB_Adapter item)
        {
            bool isAvail = false;
            List<string> ServerIPList = null;
            CMIOB_IPMac returnIpMac = null;
            if (item.IPAddressv4 != null && item.GetServerIPv4toAdapterOwnIPfromServerList(item.IPAddressv4[0], NetwAdapterServerTypeValues.mbntsvrtDynServer, ref ServerIPList))
            {
                foreach (string serverip in ServerIPList)
                {
                    returnIpMac = _misMain.GetIPMac4IPAndDeviceID(serverip, item.DeviceID);
                    if (returnIpMac != null)
                    {
                        isAvail = true;
                        break;
                    }
                }
            }

            return isAvail;
        }

        /// <summary>
        /// Sets the best-route fields from the active default gateway, counts the adapters in state
        /// Up or UpHasIP, then diagnoses each adapter that is not media-disconnected, disabled or
        /// unavailable. The count must be complete before the first IsNetworkAdapter4Problem call,
        /// because the single-online-adapter shortcut there compares it with 1.
        /// </summary>
        private bool CheckAllNetworkAdapter4Problems()
        {
            bool finished = true; // irgendwelche Fehler aufgetreten
            // Reset on every run so that counts from an earlier diagnosis do not add up.
            _possibleOnlineAdapter = 0;
            string returnDeviceID = null;
            CMIOB_Adapter returnAdapter = null;
            CMIOB_Connection returnConnection = null;
            CMIOB_IPMac returnIPMac = null;
            bool b_TCPIP_Setting = false;

            _misMain.GetActiveDefaultGatewayInfo(out returnDeviceID, out returnAdapter, out returnConnection, out returnIPMac, out b_TCPIP_Setting);

            if (returnAdapter != null)
            {
                // The best route is stored by device ID, and lookups such as IsBestRoute compare
                // it with list entries by that ID.
                _BestRouteDeviceID = returnAdapter.DeviceID;
                _isBestRouteWLAN = returnAdapter.IsWlan();
            }
            else
            {
                _isBestRouteWLAN = null;
            }

            CMIOB_Adapter[] AdapterList = _misMain.GetAdapterList();
            if (AdapterList != null)
            {
                foreach (CMIOB_Adapter ada in AdapterList)
                {
                    AdapterStateValues mbmbState = ada.AdapterState;
                    switch (mbmbState)
                    {
                        case AdapterStateValues.mbmbUp:
                        case AdapterStateValues.mbmbUpHasIP:
                            {
                                _possibleOnlineAdapter = _possibleOnlineAdapter + 1;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            bool bnstatus = true;
            foreach (CMIOB_Adapter item in AdapterList)
            {
                // Adapters that are media-disconnected, disabled or unavailable get no new
                // diagnosis, so any earlier entry for them stays in the list unchanged.
                if (item.AdapterState != AdapterStateValues.mbmbMediaDisconnected && item.AdapterState != AdapterStateValues.mbmbDisabled && item.AdapterState != AdapterStateValues.mbmbUnvailable)
                {
                    bnstatus = IsNetworkAdapter4Problem(item);
                    if (bnstatus == false)
                    {
                        finished = bnstatus;
                    }
                }
            }
            finished = true;
            return finished;
        }

        /// <summary>
        /// Records the device as the one last worked on, so its next diagnosis reads the current
        /// code as LastErrorcode and moves an A code to its B step (or W5320B to C). The flag
        /// becomes true for final codes, including the OK codes and every B or C step, and false
        /// for the A steps and W5320B, which still have a next step. Codes in neither list, such as
        /// INIT or H0000, leave the flag as it was. A null ID sets the flag true without touching
        /// _LastSolveDeviceID.
        /// </summary>
        public void check4additionalSolutions(string DeviceID)
        {
            if (DeviceID == null)
            {
                this._IsNoSolutionAvailable = true;
                return;
            }
            _LastSolveDeviceID = DeviceID;
            foreach (FADiagnosisErrorClass item in _FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    if (item._Errorcode.Equals(ErrorCode.L0000) || item._Errorcode.Equals(ErrorCode.L1000) ||
                    item._Errorcode.Equals(ErrorCode.L2000) || item._Errorcode.Equals(ErrorCode.L3000) ||
                    item._Errorcode.Equals(ErrorCode.L4000B) || item._Errorcode.Equals(ErrorCode.L5200) ||
                    item._Errorcode.Equals(ErrorCode.L6210) || item._Errorcode.Equals(ErrorCode.L6220) ||
                    item._Errorcode.Equals(ErrorCode.L6330) || item._Errorcode.Equals(ErrorCode.L7200) ||
                    item._Errorcode.Equals(ErrorCode.L7310B) || item._Errorcode.Equals(ErrorCode.L8000B) ||
                    item._Errorcode.Equals(ErrorCode.L9100) || item._Errorcode.Equals(ErrorCode.L9310) ||
                    item._Errorcode.Equals(ErrorCode.L9410B) || item._Errorcode.Equals(ErrorCode.L9420) ||
                    item._Errorcode.Equals(ErrorCode.L9421) || item._Errorcode.Equals(ErrorCode.L9422) ||
                    item._Errorcode.Equals(ErrorCode.L9423) || item._Errorcode.Equals(ErrorCode.L8100) ||
                    item._Errorcode.Equals(ErrorCode.L8110) || item._Errorcode.Equals(ErrorCode.L8200) ||
                    item._Errorcode.Equals(ErrorCode.W0000) || item._Errorcode.Equals(ErrorCode.W1000) ||
                    item._Errorcode.Equals(ErrorCode.W2000) || item._Errorcode.Equals(ErrorCode.W3000) ||
                    item._Errorcode.Equals(ErrorCode.W4000) || item._Errorcode.Equals(ErrorCode.W5220B) ||
                    item._Errorcode.Equals(ErrorCode.W5310) || item._Errorcode.Equals(ErrorCode.W5320C) ||
                    item._Errorcode.Equals(ErrorCode.W5330) || item._Errorcode.Equals(ErrorCode.W6200) ||
                    item._Errorcode.Equals(ErrorCode.W6310B) || item._Errorcode.Equals(ErrorCode.W7000B) ||
                    item._Errorcode.Equals(ErrorCode.W7200) || item._Errorcode.Equals(ErrorCode.W7100) ||
                    item._Errorcode.Equals(ErrorCode.W7110) || item._Errorcode.Equals(ErrorCode.W8100) ||
                    item._Errorcode.Equals(ErrorCode.W8310) || item._Errorcode.Equals(ErrorCode.W8410B) ||
                    item._Errorcode.Equals(ErrorCode.W8420) || item._Errorcode.Equals(ErrorCode.W8421) ||
                    item._Errorcode.Equals(ErrorCode.W8422) || item._Errorcode.Equals(ErrorCode.W8423) ||
                    item._Errorcode.Equals(ErrorCode.H1001) || item._Errorcode.Equals(ErrorCode.H1002) ||
                    item._Errorcode.Equals(ErrorCode.H1005) || item._Errorcode.Equals(ErrorCode.H1007) ||
                    item._Errorcode.Equals(ErrorCode.H1010) || item._Errorcode.Equals(ErrorCode.H1011) ||
                    item._Errorcode.Equals(ErrorCode.H1012) || item._Errorcode.Equals(ErrorCode.H1020) ||
                    item._Errorcode.Equals(ErrorCode.H1025) || item._Errorcode.Equals(ErrorCode.H1030) ||
                    item._Errorcode.Equals(ErrorCode.H1040B) || item._Errorcode.Equals(ErrorCode.H1045) ||
                    item._Errorcode.Equals(ErrorCode.H1050) || item._Errorcode.Equals(ErrorCode.H1052) ||
                    item._Errorcode.Equals(ErrorCode.H1100) || item._Errorcode.Equals(ErrorCode.H1110) ||
                    item._Errorcode.Equals(ErrorCode.H1120) || item._Errorcode.Equals(ErrorCode.H9100) ||
                    item._Errorcode.Equals(ErrorCode.H9310) || item._Errorcode.Equals(ErrorCode.H9410B) ||
                    item._Errorcode.Equals(ErrorCode.H9420) || item._Errorcode.Equals(ErrorCode.H9421) ||
                    item._Errorcode.Equals(ErrorCode.H9422) || item._Errorcode.Equals(ErrorCode.H9423))
                    {
                        this._IsNoSolutionAvailable = true;
                    }
                    else if (item._Errorcode.Equals(ErrorCode.L7310A) || item._Errorcode.Equals(ErrorCode.L8000A) ||
                    item._Errorcode.Equals(ErrorCode.L9410A) || item._Errorcode.Equals(ErrorCode.L4000A) ||
                    item._Errorcode.Equals(ErrorCode.W5220A) || item._Errorcode.Equals(ErrorCode.W5320A) ||
                    item._Errorcode.Equals(ErrorCode.W5320B) || item._Errorcode.Equals(ErrorCode.W6310A) ||
                    item._Errorcode.Equals(ErrorCode.W7000A) || item._Errorcode.Equals(ErrorCode.W8410A) ||
                    item._Errorcode.Equals(ErrorCode.H1040A) || item._Errorcode.Equals(ErrorCode.H9410A))
                    {
                        this._IsNoSolutionAvailable = false;
                    }
                }
            }
        }

        #endregion

        #region get Status and ErrorCode strings private methods
        /// <summary>
        /// Turns a code into the text shown for its category, dropping the A/B/C step suffix so
        /// that L4000A and L4000B both read "L4000". INIT, L0000 and every code without a case
        /// (W0000 and H0000 among them) give an empty string.
        /// </summary>
        public string GetErrorCodeCategory(ErrorCode errCode)
        {
            string errorCodeString = string.Empty;

            switch (errCode)
            {
                case ErrorCode.L1000:
                    errorCodeString = "L1000";
                    break;
                case ErrorCode.L2000:
                    errorCodeString = "L2000";
                    break;
                case ErrorCode.L3000:
                    errorCodeString = "L3000";
                    break;
                case ErrorCode.L4000A:
                    errorCodeString = "L4000";
                    break;
                case ErrorCode.L4000B:
                    errorCodeString = "L4000";
                    break;
                case ErrorCode.L5200:
                    errorCodeString = "L5200";
                    break;
                case ErrorCode.L6210:
                    errorCodeString = "L6210";
                    break;
                case ErrorCode.L6220:
                    errorCodeString = "L6220";
                    break;
                case ErrorCode.L6330:
                    errorCodeString = "L6330";
                    break;
                case ErrorCode.L7200:
                    errorCodeString = "L7200";
                    break;
                case ErrorCode.L7310A:
                    errorCodeString = "L7310";
                    break;
                case ErrorCode.L7310B:
                    errorCodeString = "L7310";
                    break;
                case ErrorCode.L8000A:
                    errorCodeString = "L8000";
                    break;
                case ErrorCode.L8000B:
                    errorCodeString = "L8000";
                    break;
                case ErrorCode.L8100:
                    errorCodeString = "L8100";
                    break;
                case ErrorCode.L8110:
                    errorCodeString = "L8110";
                    break;
                case ErrorCode.L8200:
                    errorCodeString = "L8200";
                    break;
                case ErrorCode.L9100:
                    errorCodeString = "L9100";
                    break;
                case ErrorCode.L9310:
                    errorCodeString = "L9310";
                    break;
                case ErrorCode.L9410A:
                    errorCodeString = "L9410";
                    break;
                case ErrorCode.L9410B:
                    errorCodeString = "L9410";
                    break;
                case ErrorCode.L9420:
                    errorCodeString = "L9420";
                    break;
                case ErrorCode.L9421:
                    errorCodeString = "L9421";
                    break;
                case ErrorCode.L9422:
                    errorCodeString = "L9422";
                    break;
                case ErrorCode.L9423:
                    errorCodeString = "L9423";
                    break;
                case ErrorCode.W1000:
                    errorCodeString = "W1000";
                    break;
                case ErrorCode.W2000:
                    errorCodeString = "W2000";
                    break;
                case ErrorCode.W3000:
                    errorCodeString = "w3000";
                    break;
                case ErrorCode.W4000:
                    errorCodeString = "W4000";
                    break;
                case ErrorCode.W5220A:
                    errorCodeString = "W5220";
                    break;
                case ErrorCode.W5220B:
                    errorCodeString = "W5220";
                    break;
                case ErrorCode.W5310:
                    errorCodeString = "W5310";
                    break;
                case ErrorCode.W5320A:
                    errorCodeString = "W5320";
                    break;
                case ErrorCode.W5320B:
                    errorCodeString = "W5320";
                    break;
                case ErrorCode.W5320C:
                    errorCodeString = "W5320";
                    break;
                case ErrorCode.W5330:
                    errorCodeString = "W5330";
                    break;
                case ErrorCode.W6200:
                    errorCodeString = "W6200";
                    break;
                case ErrorCode.W6310A:
                    errorCodeString = "W6310";
                    break;
                case ErrorCode.W6310B:
                    errorCodeString = "W6310";
                    break;
                case ErrorCode.W7000A:
                    errorCodeString = "W7000";
                    break;
                case ErrorCode.W7000B:
                    errorCodeString = "W7000";
                    break;
                case ErrorCode.W7100:
                    errorCodeString = "W7100";
                    break;
                case ErrorCode.W7110:
                    errorCodeString = "W7110";
                    break;
                case ErrorCode.W7200:
                    errorCodeString = "W7200";
                    break;
                case ErrorCode.W8100:
                    errorCodeString = "W8100";
                    break;
                case ErrorCode.W8310:
                    errorCodeString = "W8310";
                    break;
                case ErrorCode.W8410A:
                    errorCodeString = "W8410";
                    break;
                case ErrorCode.W8410B:
                    errorCodeString = "W8410";
                    break;
                case ErrorCode.W8420:
                    errorCodeString = "W8420";
                    break;
                case ErrorCode.W8421:
                    errorCodeString = "W8421";
                    break;
                case ErrorCode.W8422:
                    errorCodeString = "W8422";
                    break;
                case ErrorCode.W8423:
                    errorCodeString = "W8423";
                    break;
                case ErrorCode.H1001:
                    errorCodeString = "H1001";
                    break;
                case ErrorCode.H1002:
                    errorCodeString = "H1002";
                    break;
                case ErrorCode.H1005:
                    errorCodeString = "H1005";
                    break;
                case ErrorCode.H1007:
                    errorCodeString = "H1007";
                    break;
                case ErrorCode.H1010:
                    errorCodeString = "H1010";
                    break;
                case ErrorCode.H1011:
                    errorCodeString = "H1011";
                    break;
                case ErrorCode.H1012:
                    errorCodeString = "H1012";
                    break;
                case ErrorCode.H1020:
                    errorCodeString = "H1020";
                    break;
                case ErrorCode.H1030:
                    errorCodeString = "H1030";
                    break;
                // Both H1040 steps share one case label and therefore the same category text.
                case ErrorCode.H1040A:
                case ErrorCode.H1040B:
                    errorCodeString = "H1040";
                    break;
                case ErrorCode.H1045:
                    errorCodeString = "H1045";
                    break;
                case ErrorCode.H1050:
                    errorCodeString = "H1050";
                    break;
                case ErrorCode.H1052:
                    errorCodeString = "H1052";
                    break;
                case ErrorCode.H1100:
                    errorCodeString = "H1100";
                    break;
                case ErrorCode.H1110:
                    errorCodeString = "H1110";
                    break;
                case ErrorCode.H1120:
                    errorCodeString = "H1120";
                    break;
                case ErrorCode.H9100:
                    errorCodeString = "H9100";
                    break;
                case ErrorCode.H9310:
                    errorCodeString = "H9310";
                    break;
                case ErrorCode.H9410A:
                    errorCodeString = "H9410";
                    break;
                case ErrorCode.H9410B:
                    errorCodeString = "H9410";
                    break;
                case ErrorCode.H9420:
                    errorCodeString = "H9420";
                    break;
                case ErrorCode.H9421:
                    errorCodeString = "H9421";
                    break;
                case ErrorCode.H9422:
                    errorCodeString = "H9422";
                    break;
                case ErrorCode.H9423:
                    errorCodeString = "H9423";
                    break;
                case ErrorCode.INIT:
                case ErrorCode.L0000:
                default:
                    break;
            }

            return errorCodeString;
        }

        /// <summary>
        /// Sets the first entry for the device back to INIT, which the getters treat as no
        /// diagnosis. Returns false when the device has no entry.
        /// </summary>
        public bool ResetErrorCode(string DeviceID)
        {
            bool status = false;

            foreach (FADiagnosisErrorClass item in this._FADiagnosisErrorList)
            {
                if (item._DeviceID == DeviceID)
                {
                    item._Errorcode = ErrorCode.INIT;
                    status = true;
                    break;
                }
            }

            return status;
        }

        /// <summary>
        /// Maps a router authentication message to the 1, 2 or 3 code of the right family: H942x
        /// when hybrid, else W842x for WLAN, else L942x. A leading four-character number is tried
        /// first; if it is not a listed value, the text is searched for known phrases. Anything
        /// still unmatched, and any text shorter than four characters, gets the 3 code. For
        /// example, "0026 ..." parses to 26 and gives W8422 for WLAN.
        /// </summary>
        public ErrorCode GetErrorcode4TR64RouterLastAuthErrorInfo(string strLastAuthErrorInfo, bool wlan, bool hybrid)
        {
            ErrorCode returnErrorCode = ErrorCode.INIT;
            Int32 iLastAuthErrorInfo = 0;
            string strcode = string.Empty;
            if (!string.IsNullOrEmpty(strLastAuthErrorInfo) && strLastAuthErrorInfo.Length >= 4)
            {
                strcode = strLastAuthErrorInfo.Substring(0, 4);
                try
                {
                    // Convert.ToInt16 throws on text that is not a number, and the catch turns
                    // that into INIT so the phrase search runs; "0003" parses as 3.
                    iLastAuthErrorInfo = Convert.ToInt16(strcode);
                    switch (iLastAuthErrorInfo)
                    {
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            // hybrid is tested before wlan, so a hybrid call gives H codes even
                            // for a WLAN adapter.
                            if (hybrid)
                            {
                                returnErrorCode = ErrorCode.H9421;
                            }
                            else if (wlan)
                            {
                                returnErrorCode = ErrorCode.W8421;
                            }
                            else
                            {
                                returnErrorCode = ErrorCode.L9421;
                            }
                            break;
                        case 1:
                        case 10:
                        case 11:
                        case 26:
                            if (hybrid)
                            {
                                returnErrorCode = ErrorCode.H9422;
                            }
                            else if (wlan)
                            {
                                returnErrorCode = ErrorCode.W8422;
                            }
                            else
                            {
                                returnErrorCode = ErrorCode.L9422;
                            }
                            break;
                        case 2:
                        case 20:
                        case 22:
                        case 23:
                        case 25:
                        case 28:
                        case 34:
                            if (hybrid)
                            {
                                returnErrorCode = ErrorCode.H9423;
                            }
                            else if (wlan)
                            {
                                returnErrorCode = ErrorCode.W8423;
                            }
                            else
                            {
                                returnErrorCode = ErrorCode.L9423;
                            }
                            break;
                        default:
                            returnErrorCode = ErrorCode.INIT;
                            break;
                    }
                }
                catch (Exception)
                {
                    returnErrorCode = ErrorCode.INIT;
                }
            }
            else
            {
                if (hybrid)
                {
                    returnErrorCode = ErrorCode.H9423;
                }
                else if (wlan)
                {
                    returnErrorCode = ErrorCode.W8423;
                }
                else
                {
                    returnErrorCode = ErrorCode.L9423;
                }
            }

            if (returnErrorCode == ErrorCode.INIT)
            {
                try
                {
                    // The table maps message fragments to code strings. The search is
                    // case-insensitive and takes the first key found anywhere in the message. "you
                    // are not allowed to connect" is contained in "you are not allowed to connect
                    // right now", but both map to codes in the first group, so either match gives
                    // the same result.
                    AuthMessageDict = new Dictionary<String, String>();
                    AuthMessageDict.Add("no free ip address", "0003");
                    AuthMessageDict.Add("wrong access attributes", "0004"); 
                    AuthMessageDict.Add("VIP not available", "0005"); 
                    AuthMessageDict.Add("radius server not responding", "0006"); 
                    AuthMessageDict.Add("service not supported", "0007"); 
                    AuthMessageDict.Add("class to long", "0008"); 
                    AuthMessageDict.Add("no domain", "0009"); 
                    AuthMessageDict.Add("test user", "0012"); 
                    AuthMessageDict.Add("user wrong domain", "0013"); 
                    AuthMessageDict.Add("bad form", "0014"); 
                    AuthMessageDict.Add("not in session", "0015"); 
                    AuthMessageDict.Add("domain access disabled", "0016"); 
                    AuthMessageDict.Add("authorization disabled", "0017"); 
                    AuthMessageDict.Add("port limit exceeded", "0018");
                    AuthMessageDict.Add("you are not allowed to connect right now", "0027"); 
                    AuthMessageDict.Add("you are not allowed to connect", "0019"); 
                    AuthMessageDict.Add("no valid ip address", "0021"); 
                    AuthMessageDict.Add("no valid service level", "0024");
                    AuthMessageDict.Add("authorization not available", "0029"); 
                    AuthMessageDict.Add("user name bad form", "0031"); 
                    AuthMessageDict.Add("concurrent dial in/out", "0032"); 
                    AuthMessageDict.Add("link limit exceeded", "0033"); 
                    AuthMessageDict.Add("domain access revoked", "0035");
                    AuthMessageDict.Add("No valid passord", "0026");
                    AuthMessageDict.Add("Zugriff verweigert", "0001");
                    AuthMessageDict.Add("wrong Username, Passwort or Realm", "10 und 11");
                    AuthMessageDict.Add("User lock", "0022");
                    AuthMessageDict.Add("Profile not sufficient", "0034");
                    AuthMessageDict.Add("VIP lock", "0028");
                    AuthMessageDict.Add("login lock", "0023");
                    AuthMessageDict.Add("No valid calling number", "0025");
                    AuthMessageDict.Add("access over this NAS not allowed", "0002");
                    AuthMessageDict.Add("unknown dynamic ip address", "0020");

                    int pos = 0;
                    string found = String.Empty;

                    // IndexOf with OrdinalIgnoreCase matches a fragment at any position, so a
                    // numeric prefix in front of the text does not stop a phrase match.
                    foreach (KeyValuePair<String, String> AuthMessage in AuthMessageDict)
                    {
                        pos = strLastAuthErrorInfo.IndexOf(AuthMessage.Key, StringComparison.OrdinalIgnoreCase);
                        if (pos != -1)
                        {
                            found = AuthMessage.Value;
                            break;
                        }
                    }

                    // Check for FehlerabschnittA
                    if (found == "0003" || found == "0004" || found == "0005" || found == "0006" || found == "0007" || found == "0008" || found == "0009" || found == "0012" || found == "0013" || found == "0014" || found == "0015" || found == "0016" || found == "0017"
                     || found == "0018" || found == "0019" || found == "0021" || found == "0024" || found == "0027" || found == "0029" || found == "0031" || found == "0032" || found == "0033" || found == "0035")
                    {

                        if (hybrid)
                        {
                            returnErrorCode = ErrorCode.H9421;
                        }
                        else if (wlan)
                        {
                            returnErrorCode = ErrorCode.W8421;
                        }
                        else
                        {
                            returnErrorCode = ErrorCode.L9421;
                        }
                    }
                    // Check for FehlerabschnittB
                    else if (found == "0026" || found == "0001" || found == "10 und 11")
                    {

                        if (hybrid)
                        {
                            returnErrorCode = ErrorCode.H9422;
                        }
                        else if (wlan)
                        {
                            returnErrorCode = ErrorCode.W8422;
                        }
                        else
                        {
                            returnErrorCode = ErrorCode.L9422;
                        }
                    }
                    // Check for FehlerabschnittC
                    else if (found == "0022" || found == "0034" || found == "0028" || found == "0023" || found == "0025" || found == "0002" || found == "0020")
                    {
                        if (hybrid)
                        {
                            returnErrorCode = ErrorCode.H9423;
                        }
                        else if(wlan)
                        {
                            returnErrorCode = ErrorCode.W8423;
                        }
                        else
                        {
                            returnErrorCode = ErrorCode.L9423;
                        }
                    }
                    else
                    {
                        returnErrorCode = ErrorCode.INIT;
                    }
                }
                catch (Exception)
                {
                    returnErrorCode = ErrorCode.INIT;
                }
            }

            // Every path that ended in INIT, including parse failures and lookup misses, is
            // reported as the 3 code, so this method never returns INIT.
            if (returnErrorCode == ErrorCode.INIT)
            {
                if (hybrid)
                {
                    returnErrorCode = ErrorCode.H9423;
                }
                else if (wlan)
                {
                    returnErrorCode = ErrorCode.W8423;
                }
                else
                {
                    returnErrorCode = ErrorCode.L9423;
                }
            }

            return returnErrorCode;
        }

        #endregion

        #region Dialer and Callback Interface - Methods

        /// <summary>
        /// Dials the temporary PPPoE profile and reports whether the dial ended without a dial
        /// error. Without a PPPoE device no profile is made, and false is returned without dialing.
        /// The outcome arrives through the callback members, which update _Result and set
        /// m_mtxDialerResult. This method waits up to 120 seconds for that signal before reading
        /// _Result, then hangs up, stops the dialer and deletes the profile.
        /// </summary>
        private bool DialTestConnection()
        {
            m_mtxDialerResult = new AutoResetEvent(false);

            bool status = false;
            string PPPoETestProfile = null;
            if (InitPPPoeDialTest(out PPPoETestProfile))
            {
                DialParameter param = new DialParameter();
                param.ProfileName = PPPoETestProfile;

                MCommon.Dialer.Connecting.RasDialer = null;
                MCommon.Dialer.IDialer dialer = MCommon.Dialer.Connecting.RasDialer;

                dialer.PreCheckDialParam(param, IntPtr.Zero);

                dialer.Start();

                // _Result starts as the pre-check outcome. A pre-check error skips the wait and
                // copies the error details from the Dial call's own result.
                _Result = dialer.PreCheckDialParam(param, IntPtr.Zero);

                if (!_Result.HasDialError)
                {
                    status = true;
                }
                // Establish default connection                                            
                DialResult dialResult = dialer.Dial(param, this);

                //Only Wenn keine Fehler dann die Warte Schleife aktivieren - Sonst Callback-Bückmeldung direkt zurück
                if (!_Result.HasDialError)
                {
                    // Wait for dialing maximal 120 sec, because this means a user WLAN authentication
                    m_mtxDialerResult = new AutoResetEvent(false);
                    // The wait happens only when the pre-check passed; otherwise the dial result
                    // is taken directly from Dial.
                    m_mtxDialerResult.Reset();
                    m_mtxDialerResult.WaitOne(30, false);
                    WaitForDialerEvents(120000);
                    // Whether the wait ended by signal or by timeout, the final result is decided
                    // by _Result.HasDialError below.
                    status = true;
                }
                else
                {
                    status = false;
                    _Result.HasDialError = true;
                    _Result.DialError = dialResult.DialError;
                    _Result.WLanResult = dialResult.WLanResult;
                    _Result.RasResult = dialResult.RasResult;
                    _Result.TalvoZoHSResult = dialResult.TalvoZoHSResult;
                    _Result.error = dialResult.error;

                }

                // During the wait, _Result may have been replaced by OnDialResult or updated by
                // OnOnlineStateChanged, so its error flag is read again here.
                if (_Result.HasDialError)
                {
                    status = false;
                }

                //CleanUP
                dialer.Hangup(false);
                dialer.Stop();
                // The test profile is removed after each dial so that it does not stay among the
                // user's RAS entries.
                if (!String.IsNullOrEmpty(PPPoETestProfile))
                {
                    RasHelper.RasDeleteEntry(null, PPPoETestProfile);
                    PPPoETestProfile = null;
                }
            }

            return status;
        }

        /// <summary>
        /// Waits in 500 ms slices and returns as soon as the event is signaled. The argument is
        /// divided by 500, so 120000 gives 240 slices and 120 seconds at most, and any value below
        /// 500 gives no wait at all.
        /// </summary>
        private void WaitForDialerEvents(int MaxwaitSec)
        {
            int waitTimeMSec = 500;
            for (int counter = (MaxwaitSec / waitTimeMSec); counter > 0; counter--)
            {
                bool status = m_mtxDialerResult.WaitOne(waitTimeMSec, false);
                if (status)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Create a ppoe connection
        /// </summary>
        private bool InitPPPoeDialTest(out string PPPoETestProfile)
        {
            // Enumerates PPPoE RAS devices and uses the first one found to write a DSL entry under
            // the test profile name with the credentials set below. Returns false, with the name
            // already in the out parameter, when enumeration fails or finds no device.
            PPPoETestProfile = _PPPoETestProfile;
            RasDeviceTypeMask mbDeviceTypeMask = RasDeviceTypeMask.mbPpoe;
            RasDevInfo[] deviceList;
            RasError deviceError = RasHelper.RasEnumDevicesEx(mbDeviceTypeMask, RasDeviceNameFilterOption.mbOnlyConnectOnly, out deviceList);
            RasDevInfo rasDevInfo = new RasDevInfo();
            bool deviceExists = false;
            if (deviceError == RasError.ERROR_SUCCESS && deviceList.Length > 0)
            {
                foreach (RasDevInfo di in deviceList)
                {
                    rasDevInfo = di;
                    deviceExists = true;
                    break;
                }
            }
            if (deviceExists)
            {
                RasEntry entry = new RasEntry(rasDevInfo.szDeviceType, rasDevInfo.szDeviceName, null, String.Empty);
                RasCredentials credentials = new RasCredentials();
                credentials.szUserName = "<PPPOE_TEST_USERNAME>";
                credentials.szPassword = "<PPPOE_TEST_PASSWORD>";
                DialerHelper.GenerateDslEntry(null, PPPoETestProfile, entry, true, credentials);
            }

            return deviceExists;
        }

        #endregion
    
        #region IDialerCallback Members

        void IDialerCallback.OnDialStateChanged(DialState eDialState)
        {
        }

        /// <summary>
        /// Copies the RAS result on every call. Only the Connected and Disconnected states count as
        /// the end of the dial: they record either the dial error or completion, and release the
        /// wait in DialTestConnection.
        /// </summary>
        void IDialerCallback.OnOnlineStateChanged(OnlineState eOnlineState, DialError lDialError, DialResult DialResult)
        {
            // Copy relevant informations
            _Result.RasResult = DialResult.RasResult;
            string RasResult_Str = _Result.RasResult.ToString();
            
            if (eOnlineState == OnlineState.mbOnlineStateConnected || eOnlineState == OnlineState.mbOnlineStateDisconnected)
            {
                if (DialError.mbNoError != lDialError)
                {
                    _Result.HasDialError = true;
                    _Result.DialError = lDialError;
                }
                else
                {
                    _Result.IsDialFinished = true;
                }
                m_mtxDialerResult.Set();
            }
        }

        void IDialerCallback.OnSubentryStateChanged(SubEntryState eSubentryState)
        {
        }

        void IDialerCallback.OnProgressMsg(string bStatusMsg, string bProgressMsg)
        {
        }

        void IDialerCallback.OnMessage(string message)
        {
        }

        /// <summary>
        /// Replaces _Result with the dialer's own result object, so fields set earlier by the
        /// pre-check or by other callbacks are replaced as well.
        /// </summary>
        void IDialerCallback.OnDialResult(DialResult dialResult)
        {
            _Result = dialResult;
        }

        #endregion
    }

}
