/*
 * Carries out the user's actions on the network connections shown in the UI: opening their
 * configuration, deleting them, dialing them and hanging them up. The connections are RAS entries,
 * WLAN profiles and hotspot (TMHS) connections. Each public entry point switches on
 * VMConnectionType and passes the work to the RAS helpers, the WLAN API wrapper, the connection
 * wizard (CallWizConn) or DialerWithDlg. Message boxes are owned by ViewModelFactory.MainWnd; in
 * the dial and hang-up paths they appear only when GUI is allowed. After most state-changing calls
 * the class asks the client-info object, fetched fresh from the running Application through
 * GetClientMain, to refresh the affected RAS entry or WLAN profile. The class holds no fields;
 * hotspot dialing reads the stored account values from Factory.Configuration, and a profile
 * mismatch check decides whether an existing WLAN profile is dialed, edited in the wizard or left
 * alone.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using MVShared.MView;
using MVShared.Model;
using MCommon;
using MCommon.Dialer;
using MCommon.Helper;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MInfraIS2.Info;
using BELVOLIA.Shared.Model;
using static BELVOLIA.Shared.MView.TAHMVMStatic;
using WizConnectionNS.Shared.MView;
using MessageBox = DlgManagerNS.MessageBox;

namespace BELVOLIA.Shared.MView
{
    /// <summary>
    /// Stateless helper: every method works only on its arguments, the client-info object from
    /// GetClientMain and static services, so callers can create instances freely.
    /// </summary>
    public class VMLConnectionHelper
    {
        /// <summary>
        /// Nothing to initialize, because the class keeps no fields.
        /// </summary>
        public VMLConnectionHelper()
        {
        }
        #region Open config / properties

        /// <summary>
        /// Opens the hotspot configuration wizard for a scanned network, or for the default hotspot
        /// name when no network is given. Before the call it decides whether a WLAN profile already
        /// exists so the wizard knows whether to start a new one. The wizard result is ignored and
        /// a WLAN refresh is requested afterwards.
        /// </summary>
        public void OpenConnCnfExcWLanTMobHS(CMIOB_WLanBssid bssid)
        {
            // Starts as "no profile"; it becomes true either from the bssid's own profile name or
            // from a profile found through client info below.
            bool bWlanProfileExists = false;

            string BssidSsid = string.Empty;
            string BssidAdapterGuid = string.Empty;
            string bssidProfileName = string.Empty;
            WlanHotspotAuthentication bssidHotspotAuth = WlanHotspotAuthentication.Open;

            // A null bssid leaves all four values empty (and the authentication Open), which sends
            // the code into the fallback lookup below.
            if (null != bssid)
            {
                // A non-empty ProfileName on the scanned entry counts as proof that a profile
                // exists.
                bWlanProfileExists = (bssid.ProfileName.Length > 0);
                bssidProfileName = bssid.ProfileName;
                BssidSsid = bssid.Ssid;
                BssidAdapterGuid = bssid.AdapterGuid.ToString();
                bssidHotspotAuth = bssid.HotspotAuth;
            }

            // For a non-null bssid the adapter Guid string is the 36-character default Guid
            // format, so in practice this block runs when bssid is null or its Ssid is empty.
            if (BssidSsid.Length == 0
                ||
                BssidAdapterGuid.Length == 0
                )
            {
                // Get T-Mobile HotSpot Profile instead
                if (BssidSsid.Length == 0)
                {
                    // Falls back to the default hotspot name so the wizard and the profile lookup
                    // have an SSID to work with.
                    BssidSsid = WlanApiHelper.DefaultHotSpotName;
                }
                MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
                if (null != clientMain)
                {
                    CMIOB_WLanProfile tprofile;
                    // With no adapter known, the profile is looked up by SSID alone; otherwise it
                    // is looked up on that adapter only.
                    if (BssidAdapterGuid.Length == 0)
                    {
                        tprofile = clientMain.GetWLanProfile4Ssid(BssidSsid, true);
                    }
                    else
                    {
                        tprofile = clientMain.GetWLanProfile4Ssid(new Guid(BssidAdapterGuid)
                            , BssidSsid
                            , true);
                    }

                    // Only the existence flag is taken from the found profile; bssidProfileName
                    // keeps the value copied from bssid, or stays empty when bssid was null.
                    if (null != tprofile)
                    {
                        bWlanProfileExists = true;
                    }
                }
            }

            if (BssidSsid.Length > 0)
            {
                // Call Wizard
                bool bNewProfile = !bWlanProfileExists;
                bool bCreate4dial = false;
                // Profile name, SSID, adapter Guid and authentication are passed by ref, so the
                // refresh below uses whatever values the wizard left in them, not the ones read
                // from bssid.
                var wizResult = CallWizConn.CallCnfTMobHS(
                    bNewProfile
                    , ref bssidProfileName
                    , ref BssidSsid
                    , ref BssidAdapterGuid
                    , ref bssidHotspotAuth
                    , bCreate4dial
                    );
                // Next command can also be of use in some occasions
                this.ForceWLanRefreshCommand(BssidAdapterGuid
                    , bssidProfileName
                    );
            }
        }

        /// <summary>
        /// Opens the configuration editor that fits the connection type: a notice for custom-dial
        /// RAS entries, the wizard or the system RAS entry dialog for other RAS entries, and the
        /// hotspot wizard for WLAN, WLAN hotspot and TMHS connections. Null input and types without
        /// a case (for example Favorite) do nothing.
        /// </summary>
        public void OpenConnCnfExc(VMDConnection conn)
        {
            if (null == conn)
            {
                return;
            }

            switch (conn.Type)
            {
                case VMConnectionType.RAS:

                    #region RAS handling
                    // Entries that can be dialed only through a custom dial DLL are not edited
                    // here; the user just sees a message naming the entry and its DLL.
                    if (conn.CustomDial == VMCustomDialOptions.CustomDialOnly)
                    {
                        string ProfName = conn.Name;
                        // Stays at this resource text when reading the RAS entry properties fails;
                        // on success it is replaced by the entry's szCustomDialDll value.
                        string CustomDialDLL = Resources.NO_CUSTOM_DIAL_DLL;
                        RasEntry ras = new RasEntry();
                        string[] alternates = null;
                        RasError err = RasHelper.RasGetEntryProperties(null
                            , ProfName
                            , ref ras
                            , ref alternates);
                        if (RasError.Success == err)
                        {
                            CustomDialDLL = ras.szCustomDialDll;
                        }

                        string caption = string.Format(
                            Resources.TT_RAS_NO_DIAL_DLL
                            , ProfName
                            , CustomDialDLL);
                        MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                            , Resources.PLEASE_NOTE
                            , caption
                            , MessageBoxButton.OK
                            , MessageBoxImage.Hand);
                        break;
                    }

                    // The device ID decides between the broadband (PPPoE) editor and the dial-up
                    // editor; each then chooses between the wizard and the system dialog in the
                    // same way.
                    if (RasHelper.RasIsPppoeType(conn.DeviceID))
                    {
                        // InternalDialOnly entries are edited in the wizard with create set to
                        // false, meaning the existing entry is edited; the RAS list is refreshed
                        // whatever the wizard returns.
                        if (conn.CustomDial == VMCustomDialOptions.InternalDialOnly)
                        {
                            string ProfName = conn.Name;
                            WizConnectionResult result = CallWizConn.CallCnfDSL(false
                                , ref ProfName);
                            this.ForceRasRefreshCommand(ProfName);
                        }
                        else
                        {
                            string ProfName = conn.Name;
                            // The main window's Win32 handle is passed to RasEntryDlg as the owner
                            // of the native dialog.
                            WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(ViewModelFactory.MainWnd);
                            RasError result = RasHelper.RasEntryDlg(null
                                , ProfName
                                , helper.Handle);
                            // Only a failed dialog call is reported; this message is formatted
                            // with the profile name alone.
                            if (RasError.Success != result)
                            {
                                string errorMsg = string.Format(
                                    Resources.TT_RAS_EDIT_FAILED
                                    , ProfName);
                                MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                                    , Resources.PLEASE_NOTE
                                    , errorMsg
                                    , MessageBoxButton.OK
                                    , MessageBoxImage.Hand);
                            }
                        }
                    }
                    else
                    {
                        // Same choice as the PPPoE branch, but with the dial-up wizard page.
                        if (conn.CustomDial == VMCustomDialOptions.InternalDialOnly)
                        {
                            string ProfName = conn.Name;
                            WizConnectionResult result = CallWizConn.CallCnfDialUp(false
                                , ref ProfName);
                            this.ForceRasRefreshCommand(ProfName);
                        }
                        else
                        {
                            string ProfName = conn.Name;
                            WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(ViewModelFactory.MainWnd);
                            RasError result = RasHelper.RasEntryDlg(null
                                , ProfName
                                , helper.Handle);
                            // For dial-up entries the RasError value is passed to the message
                            // format together with the profile name.
                            if (RasError.Success != result)
                            {
                                string errorMsg = string.Format(
                                    Resources.TT_RAS_EDIT_FAILED
                                    , ProfName
                                    , result);
                                MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                                    , Resources.PLEASE_NOTE
                                    , errorMsg
                                    , MessageBoxButton.OK
                                    , MessageBoxImage.Hand);
                            }
                        }
                    }
                    #endregion

                    break;
                case VMConnectionType.WLan:
                case VMConnectionType.WLanHS:

                    #region WLan open WizConnection Config
                    {
                        string ProfName = conn.Name;
                        // Hotspot entries carry their SSID in WLanName, plain WLAN entries in
                        // WLANSSID.
                        string Ssid = conn.Type == VMConnectionType.WLanHS ? conn.WLanName : conn.WLANSSID;
                        string DevGuid = conn.WlanDevGuid.ToString();
                        MCommon.Helper.WlanHelper.WLanBssidFlatEncType encType = conn.Encrypt;
                        // I.e. just create a profile copy to use in dialing - I guess its best
                        // not to modify the original profile, although i guess a bullet-proof
                        // program would do this.
                        bool CreateCopy = (VMConnectionType.WLanHS == conn.Type) ? false : !conn.WLanProfileExists;
                        // false keeps the wizard in configuration mode; the dial paths below pass
                        // true instead.
                        bool Create4Dial = false;
                        WizConnectionResult result = CallWizConn.CallCnfWLANHS(CreateCopy
                            , ref ProfName
                            , ref Ssid
                            , ref DevGuid
                            , ref encType
                            , Create4Dial
                            );
                        // Next command can also be of use in some occasions
                        this.ForceWLanRefreshCommand(DevGuid, ProfName);
                    }
                    #endregion
                    break;
                case VMConnectionType.TMHS:

                    #region TMHS open WizConnection Config
                    {
                        // A TMHS entry has no profile data of its own, so the wizard starts a new
                        // profile with null name, SSID and device Guid and fills them in through
                        // the ref arguments.
                        bool bStartNewProfile = true;
                        string TMProfName = null;
                        string TMSsid = null;
                        string TMDevGuid = null;
                        WlanHotspotAuthentication HotspotAuth = WlanHotspotAuthentication.Open;
                        bool Create4Dial = false;
                        // The refresh after the call uses TMDevGuid and TMProfName as the wizard
                        // left them, which may still be null if it filled nothing in.
                        var wizResult = CallWizConn.CallCnfTMobHS(
                            bStartNewProfile
                            ,ref TMProfName
                            ,ref TMSsid
                            ,ref TMDevGuid
                            , ref HotspotAuth
                            ,Create4Dial
                            );
                        // Next command can also be of use in some occasions
                        this.ForceWLanRefreshCommand(TMDevGuid
                            , TMProfName
                            );
                    }
                    #endregion
                    break;
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes a RAS entry, a WLAN hotspot profile, or every administrator-visible signaled
        /// hotspot profile plus the stored hotspot account values for TMHS. It asks for
        /// confirmation first. conn is used without a null check.
        /// </summary>
        public void Delete(VMDConnection conn)
        {
            // Connections that report CanDelete false are skipped silently, with no prompt.
            if (!conn.CanDelete)
            {
                return;
            }

            string msg;
            msg = string.Format(Resources.TT_DELETE_CONN
                , conn.Name);

            // Anything other than an explicit Yes, including closing the box, cancels the
            // deletion.
            if (MessageBox.Show(ViewModelFactory.MainWnd
                , Resources.PROMPT_TITLE
                , msg
                , MessageBoxButton.YesNo
                , MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            // Only RAS, WLanHS and TMHS have cases; other types reach this point after the prompt
            // and nothing more happens.
            switch (conn.Type)
            {
                case VMConnectionType.RAS:
                    {
                        string ProfName = conn.Name;
                        RasError err = RasHelper.RasDeleteEntry(null
                            , ProfName);
                        // The refresh runs before the error check, so the list is brought up to
                        // date whether or not the deletion succeeded.
                        this.ForceRasRefreshCommand(ProfName);
                        if (RasError.Success != err)
                        {
                            msg = string.Format(Resources.TT_DELETE_CONN_INF_FAILED
                              , conn.Name
                              , err);
                            MessageBox.Show(ViewModelFactory.MainWnd
                              , Resources.PROMPT_TITLE
                              , msg
                              , MessageBoxButton.OK
                              , MessageBoxImage.Error);
                        }
                    }
                    break;
                case VMConnectionType.WLanHS:
                    {
                        String profileName = conn.Name;
                        // WlanDevGuid is nullable; .Value is read directly here, so a WLanHS entry
                        // is expected to have a device Guid.
                        String devGuidString = conn.WlanDevGuid.Value.ToString();
                        // Goes through DeleteWLanProfile so that a successful delete also removes
                        // the name from the user-created profile list.
                        SystemErrorCodes err = this.DeleteWLanProfile(conn.WlanDevGuid.Value, profileName);
                        this.ForceWLanRefreshCommand(devGuidString, profileName);

                        if (err != SystemErrorCodes.ERROR_SUCCESS)
                        {
                            msg = string.Format(Resources.TT_DELETE_CONN_WLAN_FAILED
                                , conn.Name
                                , err);
                            MessageBox.Show(ViewModelFactory.MainWnd
                              , Resources.PROMPT_TITLE
                              , msg
                              , MessageBoxButton.OK
                              , MessageBoxImage.Error);
                        }
                    }
                    break;
                case VMConnectionType.TMHS:
                    {
                        MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
                        if (null != clientMain)
                        {
                            // The TMHS entry does not name a concrete profile, so every known WLAN
                            // profile is scanned for hotspot profiles to remove.
                            CMIOB_WLanProfile[] profiles = clientMain.GetWLanProfileObjects();

                            if (null != profiles)
                            {
                                String profileName = string.Empty;
                                String devGuidString = string.Empty;

                                foreach (CMIOB_WLanProfile p in profiles)
                                {
                                    // Profiles with isSignaled false are ignored entirely.
                                    if (p.isSignaled == false)
                                    {
                                        continue;
                                    }
                                    if (p.IsHotspot)
                                    {
                                        // Among hotspot profiles, only those with Visibility.Admin
                                        // are deleted; non-hotspot profiles are never touched.
                                        if (p.Visibility != Welvetro.MInfraIS2.Info.Visibility.Admin)
                                        {
                                            continue;
                                        }

                                        // There may only be a single hotspot
                                        SystemErrorCodes err = this.DeleteWLanProfile(p.DeviceGUID, p.Name);

                                        // Errors are reported per profile, so several failing
                                        // profiles produce several message boxes, each naming the
                                        // TMHS entry rather than the profile.
                                        if (err != SystemErrorCodes.ERROR_SUCCESS)
                                        {
                                            msg = string.Format(Resources.TT_DELETE_CONN_WLAN_FAILED
                                                , conn.Name
                                                , err);
                                            MessageBox.Show(ViewModelFactory.MainWnd
                                              , Resources.PROMPT_TITLE
                                              , msg
                                              , MessageBoxButton.OK
                                              , MessageBoxImage.Error);
                                        }
                                        if (devGuidString != p.DeviceGUID.ToString())
                                        {
                                            this.ForceWLanRefreshCommand(p.DeviceGUID.ToString(), p.Name);
                                        }
                                    }
                                }
                            }
                        }

                        // Delete generated credentials
                        // Hmmm, this isn't nice - harmless though - a better object to do it would
                        // be the clientwlanprofile class. But that doesn't have the interface for
                        // this information - and its too much work to get it there, currently.

                        Welvetro.MSystemHlp.OutputHelper.WriteLine(String.Concat(
                            Resources.TT_DELETE_TMHS_CREDENTIALS));
                        // Runs whether or not client info or profiles were available, so the
                        // stored account values are cleared even when no profile was deleted.
                        Configuration conf = Factory.Configuration;
                        if (null != conf)
                        {
                            // Both fields are emptied when either one is set; if both are already
                            // empty nothing is written.
                            if (!String.IsNullOrEmpty(conf.EMailKennwort) || !String.IsNullOrEmpty(conf.EMailUser))
                            {
                                conf.EMailKennwort = String.Empty;
                                conf.EMailUser = String.Empty;
                            }
                        }

                    }
                    break;
            }

        }
        #endregion

        #region Can Dial
        /// <summary>
        /// Decides whether a connection may be dialed or disconnected; Connect and Disconnect both
        /// check it first. Example: a WLan entry with CanDial false still returns true, while a
        /// WLanHS or RAS entry with CanDial false returns false.
        /// </summary>
        public bool CanDial(VMDConnection conn)
        {
            bool bResult = true;
            if (null == conn)
            {
                return false;
            }
            // The connection's own CanDial flag is overridden only for plain WLan; every other
            // type, including WLanHS and Favorite, follows the flag.
            if (!conn.CanDial)
            {
                switch (conn.Type)
                {
                    // WLan stays dialable
                    case VMConnectionType.WLan:
                        break;
                    // Favorite, not handled
                    case VMConnectionType.Favorite:
                    default:
                        bResult = false;
                        break;
                }
            }
            return bResult;
        }
        #endregion

        #region Connect

        // section overload for convenience
        public bool Connect(VMDConnection conn)
        {
            // Dials with the after-dial action allowed and with GUI (wizard and message boxes)
            // allowed.
            bool bSuccess = Connect(conn, true, true);
            return bSuccess;
        }

        // section continue to overload for convenience
        public bool ConnectToHotSpot(CMIOB_WLanBssid hotspot)
        {
            // Dials a scanned hotspot entry directly, building the same hotspot profile name that
            // Connect uses for hotspot connections.
            bool bSuccess = false;
            // A hidden network (SsidUnknown) cannot be matched to a hotspot profile, so it is
            // rejected before any dialing.
            if (null == hotspot || hotspot.SsidUnknown)
            {
                return false;
            }

            // Only a non-empty ProfileName on the scanned entry counts as an existing profile; the
            // name itself is not used.
            bool haveProfile = false;
            // if profileName IS set, we have a profile
            if (!String.IsNullOrEmpty(hotspot.ProfileName))
            {
                haveProfile = true;
            }

            // The profile name is always derived from the SSID through HotSpotProfileNameFormat,
            // so it can differ from hotspot.ProfileName.
            string profilename = String.Format(WlanApiHelper.HotSpotProfileNameFormat, hotspot.Ssid);

            // Maps the scanned encryption type to the flat type that SetProfileEncryptParams and
            // the wizard understand.
            MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image
                .ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(hotspot.EncryptType);
            bSuccess = this.Connect_DialHotspot(
                profilename
                , hotspot.Ssid
                , hotspot.AdapterGuid
                , haveProfile
                , hotspot.DeviceID
                , wlanBssidFlatEncType
                , hotspot.DeviceName
                , hotspot.HotspotAuth
                , true
                , true);
            return bSuccess;
        }


        /// <summary>
        /// This section is for main 'connect' button to to specific
        /// connection dials.
        /// </summary>
        private bool Connect_DialRas(string ProfName, VMCustomDialOptions customOp, bool allowTriggerAfterDialAction, bool allowGui)
        {
            // RAS dialing returns true only when DialerWithDlg reports no dial error;
            // custom-dial-only entries are never dialed here.
            bool bSuccess = false;
            DialResult result = null;

            // With allowGui false, a custom-dial-only entry just returns false with no message.
            if (customOp == VMCustomDialOptions.CustomDialOnly)
            {
                if (allowGui)
                {
                    #region No customdialer installed error display
                    // Same lookup as in OpenConnCnfExc: the DLL name falls back to this resource
                    // text when the entry properties cannot be read.
                    string CustomDialDLL = Resources.NO_CUSTOM_DIAL_DLL;
                    RasEntry ras = new RasEntry();
                    string[] alternates = null;
                    RasError err = RasHelper.RasGetEntryProperties(null
                        , ProfName
                        , ref ras
                        , ref alternates);
                    if (RasError.Success == err)
                    {
                        CustomDialDLL = ras.szCustomDialDll;
                    }

                    string msg = string.Format(
                        Resources.TT_RAS_NO_CUSTOM_DIALER
                        , ProfName
                        , CustomDialDLL);
                    MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                        , Resources.PROMPT_TITLE
                        , msg
                        , MessageBoxButton.OK
                        , MessageBoxImage.Hand);
                    #endregion
                }

                bSuccess = false;
            }
            else
            {
                #region Other (non-CustomDialDLL) Dialing
                // VMConnectionType.RAS
                result = DialerWithDlg.Dial(ViewModelFactory.MainWnd
                    , VMConnectionType.RAS
                    , ProfName
                    , allowTriggerAfterDialAction
                    );

                // The result object is dereferenced directly, so DialerWithDlg.Dial is expected to
                // return a non-null DialResult.
                if (!result.HasDialError)
                {
                    bSuccess = true;
                }

                // The RAS entry is refreshed after every dial attempt, successful or not.
                this.ForceRasRefreshCommand(ProfName);
                #endregion
            }

            return bSuccess;
        }

        /// <summary>
        /// This section is for normal wlan connections to specific connection dials.
        /// </summary>
        private bool Connect_DialWLan(string ProfName, string Ssid, Guid DeviceGuid, bool WLanProfileExists, string DeviceID, MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType, bool SsidUnknown, VMConnectionType type, string DeviceName, bool allowTriggerAfterDialAction, bool allowGui)
        {
            // Dials a plain WLAN profile or, when none exists, runs the wizard to create one and
            // dial it. Returns true on a clean dial or a wizard result of CorrectSaved; every
            // failure path returns false.
            bool bSuccess = false;
            DialResult result = null;

            // Kept as a string because the wizard takes and may rewrite the device Guid by ref;
            // the final refresh uses this possibly changed value.
            string DeviceGuidString = DeviceGuid.ToString();

            if (WLanProfileExists)
            {
                // ########################################################################
                // What now ... we recheck match status. We catch mismatches where for some
                // reason the bssid has the 'hidden ssid' property and by that - windows
                // notification contradicts with the stored profile, despite the profile
                // is actually ok.
                // The key is that we have both the connection information and the windows
                // notification currently on the stack (which has tree hiddenssid status
                // because its 'profile based' but the profile is manual
                // ########################################################################
                CheckProfileMismatchReturn cres;
                // The GUI variant asks the user and may return MismatchAndSolve; the non-GUI
                // variant never does, so without GUI any mismatch ends in failure.
                if (allowGui)
                {
                    cres = CheckProfileMismatchWithErrorMsg(DeviceGuid
                        , ProfName
                        , Ssid
                        , ref wlanBssidFlatEncType);
                }
                else
                {
                    cres = CheckProfileMismatchWithoutGUI(DeviceGuid
                        , ProfName
                        , Ssid
                        , ref wlanBssidFlatEncType);
                }
                // MismatchAndAbort (user said No) and MismatchAndNoGUI both stop here without
                // dialing.
                if ((cres == CheckProfileMismatchReturn.MismatchAndAbort)
                    || (cres == CheckProfileMismatchReturn.MismatchAndNoGUI)
                    )
                {
                    bSuccess = false;
                }
                else if (cres == CheckProfileMismatchReturn.MismatchAndSolve)
                {
                    // Create a profile copy to deal with this
                    bool bCreate = false;
                    // bCreate is false, so the wizard edits the existing profile; bCreate4dial
                    // false keeps it in configuration mode. The encryption type may already have
                    // been replaced by the mismatch check.
                    bool bCreate4dial = false;
                    WizConnectionResult wizResult = CallWizConn.CallCnfWLANHS(
                        bCreate
                        , ref ProfName
                        , ref Ssid
                        , ref DeviceGuidString
                        , ref wlanBssidFlatEncType
                        , bCreate4dial
                        );
                    // Success here means the wizard saved the profile; this path itself does not
                    // dial.
                    if (wizResult == WizConnectionResult.CorrectSaved)
                    {
                        bSuccess = true;
                    }
                }
                else
                {
                    // No mismatch: dial the existing profile. The WLAN subtype is passed as its
                    // default value.
                    result = DialerWithDlg.Dial(ViewModelFactory.MainWnd
                       , type
                       , default(VMWLanBssidType)
                       , ProfName
                       , DeviceGuid
                       , DeviceName
                       , allowTriggerAfterDialAction
                       );
                    if (!result.HasDialError)
                    {
                        bSuccess = true;
                    }
                }
            }
            else
            {
                // Without GUI there is no way to create a missing profile, so the method returns
                // false.
                if (allowGui)
                {
                    bool bCreateCopy = true;
                    // For a hidden network both SSID and profile name are cleared, so the wizard
                    // starts empty and the user enters them.
                    if (SsidUnknown) // bssid.SsidUnknown
                    {
                        Ssid = string.Empty;
                        ProfName = string.Empty;
                    }
                    // bCreate4dial true tells the wizard to create the profile for dialing rather
                    // than only to configure it.
                    bool bCreate4dial = true;
                    WizConnectionResult wizResult = CallWizConn.CallCnfWLANHS(
                        bCreateCopy
                        , ref ProfName
                        , ref Ssid
                        , ref DeviceGuidString
                        , ref wlanBssidFlatEncType
                        , bCreate4dial
                        );
                    // CancelAutoConnect and AccessError_KeyNotFound are treated as quiet outcomes:
                    // no error box and the method returns false. Any other result except
                    // CorrectSaved shows the error.
                    if ((wizResult != WizConnectionResult.CorrectSaved)
                        && (wizResult != WizConnectionResult.CancelAutoConnect)
                        && (wizResult != WizConnectionResult.AccessError_KeyNotFound)
                        )
                    {
                        string errorMsg = Resources.DIAL_BSSID_FAILED;
                        MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                            , Resources.PROMPT_TITLE
                            , errorMsg
                            , MessageBoxButton.OK
                            , MessageBoxImage.Hand);
                        bSuccess = false;
                    }
                    else if (wizResult == WizConnectionResult.CorrectSaved)
                    {
                        bSuccess = true;
                    }
                }
                else
                {
                    bSuccess = false;
                }
            }

            // The refresh runs only on success and uses the name and device Guid string that the
            // wizard may have rewritten.
            if (bSuccess)
            {
                this.ForceWLanRefreshCommand(DeviceGuidString
                    , ProfName
                    );
            }


            return bSuccess;
        }

        /// <summary>
        /// Converts MCommon.Helper.WlanHelper.WLanBssidFlatEncType to
        /// an actual WlanProfile Encryption.
        /// </summary>
        private void SetProfileEncryptParams(ref WLanProfile profile
            , MCommon.Helper.WlanHelper.WLanBssidFlatEncType EncType
            , out bool needKey)
        {
            // needKey and KeyIndex are reset first, so they are defined on every path, including
            // the default one.
            needKey = false;
            // Translates the flat encryption type into cipher, authentication and "key required"
            // settings on the profile passed by ref. Connect_DialHotspot uses needKey to refuse
            // profiles that would need a key.
            profile.KeyIndex = 0;

            // Also see MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image
            switch (EncType)
            {
                // WEP: open authentication with the WEP cipher, first key slot, and a key is
                // required.
                case MCommon.Helper.WlanHelper.WLanBssidFlatEncType.WEP:
                    profile.KeyIndex = 0; // use first key in the four
                    needKey = true;
                    profile.Encryption = Dot11CipherAlgorithm.WEP;// WEP
                    profile.Authentication = Dot11AuthAlgorithm.OPEN;
                    break;
                // WPA-PSK maps to TKIP with PSK authentication and requires a key.
                case MCommon.Helper.WlanHelper.WLanBssidFlatEncType.WPAPSK:
                    needKey = true;
                    profile.Encryption = Dot11CipherAlgorithm.TKIP; // TKIP
                    profile.Authentication = Dot11AuthAlgorithm.PSK;
                    break;
                // WPA2-PSK maps to CCMP with RSNA-PSK authentication and requires a key.
                case MCommon.Helper.WlanHelper.WLanBssidFlatEncType.WPA2PSK: // WPA2PSK
                    needKey = true;
                    profile.Encryption = Dot11CipherAlgorithm.CCMP; // AES
                    profile.Authentication = Dot11AuthAlgorithm.RSNA_PSK;
                    break;
                case MCommon.Helper.WlanHelper.WLanBssidFlatEncType.NONE:
                case MCommon.Helper.WlanHelper.WLanBssidFlatEncType.UNKNOWN:
                // NONE, UNKNOWN and any unlisted value give an open network with no cipher, and
                // needKey stays false.
                default:
                    profile.Encryption = Dot11CipherAlgorithm.NONE;
                    profile.Authentication = Dot11AuthAlgorithm.NONE;
                    break;
            }
        }


        /// <summary>
        /// This section calls the wizard and dials actual manually chosen connection dials for 
        /// hotspots.
        /// </summary>
        private bool Connect_DialHotspot(string ProfName, string Ssid, Guid DeviceGuid, bool WLanProfileExists, string DeviceID, MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType, string DeviceName, WlanHotspotAuthentication HotspotAuth, bool allowTriggerAfterDialAction, bool allowGui)
        {
            // Dials a hotspot using the account values from the configuration. Without those
            // values it runs the hotspot wizard. With them, it either creates an open profile
            // silently or checks an existing profile for a mismatch before dialing through
            // DialerWithDlg.ConnectTalvoZoHS.
            bool bSuccess = false;
            DialResult result = null;

            // String form for the wizard's ref parameter; the final refresh uses the possibly
            // rewritten value.
            string DeviceGuidString = DeviceGuid.ToString();

            // Get proper config
            Configuration conf = Factory.Configuration;

            // Both EMailKennwort and EMailUser must be non-empty to skip the wizard; either one
            // empty sends the user to the wizard. conf is read without a null check.
            if (   String.IsNullOrEmpty(conf.EMailKennwort)
                || String.IsNullOrEmpty(conf.EMailUser)
                )
            {
                // No configuration defined; call the wizard
                if (allowGui)
                {
                    // The wizard creates a new profile only when none exists, and is in dial mode
                    // (bCreate4dial true).
                    bool bCreateCopy = !WLanProfileExists;
                    bool bCreate4dial = true;
                    WizConnectionResult wizResult = CallWizConn.CallCnfTMobHS(
                        bCreateCopy
                        , ref ProfName
                        , ref Ssid
                        , ref DeviceGuidString
                        , ref HotspotAuth
                        , bCreate4dial
                        );
                    // Like the plain WLAN path, but the success result here is
                    // CorrectSavedHotSpot; CancelAutoConnect and AccessError_KeyNotFound return
                    // false silently.
                    if ((wizResult != WizConnectionResult.CorrectSavedHotSpot)
                        && (wizResult != WizConnectionResult.CancelAutoConnect)
                        && (wizResult != WizConnectionResult.AccessError_KeyNotFound)
                        )
                    {
                        string errorText = Resources.DIAL_BSSID_FAILED;
                        MessageBoxResult messageBoxResult = MessageBox.Show(ViewModelFactory.MainWnd
                            , Resources.PROMPT_TITLE
                            , errorText
                            , MessageBoxButton.OK
                            , MessageBoxImage.Hand);
                        bSuccess = false;
                    }
                    else if (wizResult == WizConnectionResult.CorrectSavedHotSpot)
                    {
                        bSuccess = true;
                    }
                }
                else
                {
                    bSuccess = false;
                }
            }
            else
            {
                // Account values exist but no profile: a profile is written directly through the
                // WLAN API without any prompt. Nothing on this path sets bSuccess, so this branch
                // returns false and does not dial.
                if (!WLanProfileExists)
                {
                    // Create profile without prompt
                    WlanApiHelper api = new WlanApiHelper();
                    WLanProfile profile;

                    // ########################################################################
                    // Set basic profile property
                    // ########################################################################
                    SystemErrorCodes err = api.WlanOpen();

                    // Nothing in this block runs when the WLAN API handle cannot be opened.
                    if (err == SystemErrorCodes.ERROR_SUCCESS)
                    {
                        // An existing profile of this name is reused and overwritten field by
                        // field; otherwise only its name is set before the same fields are filled
                        // in.
                        err = api.WlanGetProfile(DeviceGuid, ProfName, out profile);
                        if (err == SystemErrorCodes.ERROR_SUCCESS)
                        {
                            // Success, profile exists
                        }
                        else
                        {
                            // Doesn't exist, creating profile
                            profile.Name = ProfName;
                        }
                        // The fields below describe an infrastructure network with a broadcast
                        // SSID that Windows connects to automatically.
                        profile.AccessFlags = WlanAccessFlags.ReadAccess;
                        profile.SSID = Ssid;
                        profile.NonBroadcast = false;
                        profile.ConnectionType = Dot11BssType.Infrastructure;
                        profile.ConnectionMode = WLanProfileConnectionMode.Auto;
                        profile.ProfileFlags = WlanProfileFlags.None;
                        profile.SharedKeyProtected = false;

                        // ########################################################################
                        // Encryption params
                        // ########################################################################

                        bool needKey;
                        // Example: a WPA2PSK hotspot sets needKey true and the method returns
                        // false at once; only NONE, UNKNOWN or unlisted types go on to write a
                        // keyless profile.
                        SetProfileEncryptParams(ref profile
                            , wlanBssidFlatEncType
                            , out needKey
                            );
                        if (needKey)
                        {
                            // TM Hotspots usually dont need a key.
                            return false;
                        }

                        // The profile is stored with empty key material, which matches the open
                        // settings chosen above.
                        profile.KeyMaterial = string.Empty; // no key
                        // overwrite true replaces any profile of the same name on the adapter.
                        bool overwrite = true;

                        WlanReasonCode rc = default(WlanReasonCode);
                        err = api.WlanSetProfile(DeviceGuid, profile, overwrite, out rc);
                        // Only a successfully written profile is recorded as user-created; the
                        // reason code in rc is not examined.
                        if (err == SystemErrorCodes.ERROR_SUCCESS)
                        {
                            WlanHelper.AddUserCreatedProfile(DeviceGuid, profile.Name);
                        }
                        // The handle opened above is closed after the write attempt; the close
                        // result is not checked.
                        SystemErrorCodes closeErr = api.WlanClose();
                    }
                }
                else
                {
                    // Same mismatch handling as Connect_DialWLan, but the repair goes through the
                    // hotspot wizard and the dial passes the stored account values.
                    CheckProfileMismatchReturn cres;

                    if (allowGui)
                    {
                        cres = CheckProfileMismatchWithErrorMsg(DeviceGuid, ProfName
                            , Ssid, ref wlanBssidFlatEncType);
                    }
                    else
                    {
                        cres = CheckProfileMismatchWithoutGUI(DeviceGuid, ProfName
                            , Ssid, ref wlanBssidFlatEncType);
                    }

                    // A declined repair or a mismatch without GUI ends with false and no dial.
                    if ((CheckProfileMismatchReturn.MismatchAndAbort == cres)
                        || (CheckProfileMismatchReturn.MismatchAndNoGUI == cres)
                        )
                    {
                        bSuccess = false;
                    }
                    else if (CheckProfileMismatchReturn.MismatchAndSolve == cres)
                    {
                        // Call wizard
                        bool bCreateCopy = !WLanProfileExists;
                        bool bCreate4dial = true;
                        // bCreateCopy is false here because this branch runs only when
                        // WLanProfileExists is true.
                        WizConnectionResult wizResult = CallWizConn.CallCnfTMobHS(
                            bCreateCopy
                            , ref ProfName
                            , ref Ssid
                            , ref DeviceGuidString
                            , ref HotspotAuth
                            , bCreate4dial
                            );
                        // As in the wizard branch above, success means the wizard saved the
                        // hotspot profile; nothing is dialed afterwards on this path.
                        if (wizResult == WizConnectionResult.CorrectSavedHotSpot)
                        {
                            bSuccess = true;
                        }
                    }
                    else
                    {
                        // No mismatch; dial.
                        result = DialerWithDlg.ConnectTalvoZoHS(
                            ViewModelFactory.MainWnd
                            , VMConnectionType.WLanHS
                            , ProfName
                            , DeviceGuid
                            , DeviceName
                            , conf.EMailUser
                            , conf.EMailKennwort
                            , conf.StartGalraTiaVPN
                            , allowTriggerAfterDialAction
                            , HotspotAuth
                            );
                        // Success depends only on HasDialError; the after-dial action flag and the
                        // stored VPN option are passed to the dialer.
                        if (!result.HasDialError)
                        {
                            bSuccess = true;
                        }
                    }
                }
            }

            // On success the profile is refreshed with the name and device Guid the wizard may
            // have changed.
            if (bSuccess)
            {
                // forceRefresh
                this.ForceWLanRefreshCommand(DeviceGuidString
                    , ProfName
                    );
            }

            return bSuccess;
        }


        // ***********************
        //    DIAL
        // ***********************
        public bool Connect(VMDConnection conn, bool allowTriggerAfterDialAction, bool allowGui)
        {
            // Dispatches a dial by connection type after the null and CanDial checks. Returns
            // false for Favorite and other unhandled types, because bSuccess keeps its initial
            // value.
            bool bSuccess = false;

            if (null == conn)
            {
                return bSuccess; // should be false
            }

            // CanDial also returns false for null, but the explicit check above returns before any
            // property of conn is read.
            if (!this.CanDial(conn))
            {
                return bSuccess; // should be false
            }

            switch (conn.Type)
            {
                #region connect RAS
                case VMConnectionType.RAS:
                    bSuccess = this.Connect_DialRas(conn.Name, conn.CustomDial, allowTriggerAfterDialAction, allowGui);
                    break;
                #endregion
                #region connect WLAN
                case VMConnectionType.WLan:
                case VMConnectionType.WLanHS:
                    {
                        // The SSID comes from WLanName for hotspot entries and from WLANSSID for
                        // plain WLAN entries, as in OpenConnCnfExc.
                        string BssidSsid = conn.Type == VMConnectionType.WLanHS ? conn.WLanName : conn.WLANSSID;
                        // A WLAN-type connection is expected to carry a device Guid; .Value is
                        // read without a check.
                        Guid DeviceGuid = conn.WlanDevGuid.Value;

                        // IsHotSpot, not the type, decides the path, so a WLan-typed entry flagged
                        // as a hotspot is dialed through the hotspot flow.
                        if (conn.IsHotSpot)
                        {
                            #region TMHS

                            // Try to dial HotSpot
                            string profileName = String.Format(WlanApiHelper.HotSpotProfileNameFormat, BssidSsid);
                            // The profile name is rebuilt from the SSID rather than taken from
                            // conn.Name; conn.WLanProfileExists is passed unchanged.
                            bSuccess = this.Connect_DialHotspot(
                                profileName
                                , BssidSsid
                                , DeviceGuid
                                , conn.WLanProfileExists
                                , conn.DeviceID
                                , conn.Encrypt
                                , conn.DeviceName
                                , conn.HotspotAuth
                                , allowTriggerAfterDialAction
                                , allowGui
                                );
                            #endregion
                        }
                        else
                        {
                            // Connect Normal WLan
                            bSuccess = this.Connect_DialWLan(conn.Name, BssidSsid, DeviceGuid, conn.WLanProfileExists, conn.DeviceID, conn.Encrypt, conn.SsidUnknown, conn.Type, conn.DeviceName, allowTriggerAfterDialAction, allowGui);
                        }
                        // Plain WLAN dialing uses the connection's own name as the profile name.
                        break;
                    }
                #endregion
                    #region connect TMHS
                case VMConnectionType.TMHS:
                    {
                        // When no client info is available or no hotspot is in range, this case
                        // returns false without dialing.
                        MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
                        if (null == clientMain)
                        {
                            break;
                        }
                        // The TMHS entry is resolved at dial time to the strongest hotspot
                        // currently seen; the null argument is passed to GetStrongestHotSpot as
                        // is.
                        CMIOB_WLanBssid bestHotSpot = clientMain.GetStrongestHotSpot(null);
                        if (null == bestHotSpot)
                        {
                            break;
                        }
                        // Example: if the strongest hotspot's SSID produces a name through
                        // HotSpotProfileNameFormat that equals its current ProfileName, the
                        // profile is reused; any other ProfileName counts as foreign.
                        string ProfName = String.Format(WlanApiHelper.HotSpotProfileNameFormat, bestHotSpot.Ssid);
                        string Ssid = bestHotSpot.Ssid;
                        Guid DeviceGuid = bestHotSpot.AdapterGuid;

                        MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image
                            .ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(bestHotSpot.EncryptType);

                        bool WLanProfileExists = false;

                        // Just a little accessibility we'll look whether the profilename is ok.
                        if (ProfName == bestHotSpot.ProfileName)
                        {
                            // The stored profile already has the expected name, so it is dialed
                            // (after the mismatch check) instead of being recreated.
                            WLanProfileExists = true;
                        }
                        else
                        {
                            // Just delete, no need to evaluate anything else.
                            SystemErrorCodes err = this.DeleteWLanProfile(bestHotSpot.AdapterGuid, bestHotSpot.ProfileName);
                            // The differently named profile is deleted and its result ignored.
                            // Connect_DialHotspot is then told that no profile exists, so it
                            // creates one silently or starts the wizard.
                            WLanProfileExists = false;
                        }

                        // Dials using the chosen hotspot's adapter, device details and hotspot
                        // authentication.
                        bSuccess = this.Connect_DialHotspot(
                            ProfName
                            , Ssid
                            , DeviceGuid
                            , WLanProfileExists
                            , bestHotSpot.DeviceID
                            , wlanBssidFlatEncType
                            , bestHotSpot.DeviceName
                            , bestHotSpot.HotspotAuth
                            , allowTriggerAfterDialAction
                            , allowGui
                            );
                    }
                    break;
                    #endregion
            }
            return bSuccess;
        }

        /// <summary>
        /// Outcome of comparing a stored WLAN profile with the network currently seen; only
        /// NoMismatch lets the dial paths dial at once.
        /// </summary>
        private enum CheckProfileMismatchReturn : uint
        {
            /// <summary>
            /// No mismatch was found, or the profile or network could not be found, so the check
            /// could not run.
            /// </summary>
            NoMismatch = 0x00,
            /// <summary>
            /// In this case it should be possible to solve this by dialing again, creating a new profile
            /// for connection, recreating the profile etc.
            /// </summary>
            MismatchAndSolve = 0x01,

            /// <summary>
            /// The user declined to solve the mismatch.
            /// </summary>
            MismatchAndAbort = 0x02,

            /// <summary>
            /// A mismatch was found while no GUI is allowed.
            /// </summary>
            MismatchAndNoGUI = 0x03,
        };

        /// <summary>
        /// Runs the mismatch check and, when it finds a mismatch, asks the user whether to repair
        /// the profile. Yes gives MismatchAndSolve, and the caller's encryption type is replaced by
        /// the scanned one; No gives MismatchAndAbort.
        /// </summary>
        private CheckProfileMismatchReturn CheckProfileMismatchWithErrorMsg(Guid devGuid, string ProfName, string Ssid, ref MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType)
        {
            CheckProfileMismatchReturn result = CheckProfileMismatchReturn.NoMismatch;
            WlanMatchType match;
            CMIOB_WLanBssid bssid;

            // True only when both the profile and the scanned network are found, the profile is
            // available, and its match type is not Valid.
            if (this._doWork_HaveProfileMismatch(devGuid, ProfName, Ssid, out match, out bssid))
            {
                // Mismatch found...
                string matchingText;
                // Turns the match type into a reason shown in the prompt; unlisted match types
                // give an empty reason.
                switch (match)
                {
                    case WlanMatchType.WLanSsidInvalid:
                        matchingText = Resources.WLAN_MATCHING_SSID_IS_INVALID; // "Matching SSID is invalid";
                        break;
                    case WlanMatchType.WLanBssid:
                        matchingText = Resources.WLAN_MATCHING_SSID_IS_BSSID; //"profile is bssid specific";
                        break;
                    case WlanMatchType.WLanManual:
                        matchingText = Resources.WLAN_MATCHING_SSID_IS_MANUALLY; // "profile is manually configured"
                        break;
                    case WlanMatchType.WLanHiddenSsid:
                        matchingText = Resources.WLAN_MATCHING_SSID_IS_HIDDEN; //"profile allows to connect on non-public SSID";
                        break;
                    default:
                        matchingText = string.Empty;
                        break;
                }

                string caption = string.Format(Resources.TT_DIAL_MISMATCHPROFILE
                    , ProfName
                    , matchingText);

                MessageBoxResult mbRes = MessageBox.Show(ViewModelFactory.MainWnd
                    , Resources.PROMPT_TITLE
                    , caption
                    , MessageBoxButton.YesNo
                    , MessageBoxImage.Question);
                // Any answer other than Yes counts as declining the repair.
                if (mbRes == MessageBoxResult.Yes)
                {
                    // Return values from bssid.CMIOB_WLanBssidEncryptType
                    if (null != bssid)
                    {
                        // Replaces the caller's encryption type with the one the network currently
                        // reports, so the wizard opens with the live settings. bssid is always
                        // non-null after a mismatch, since the check requires it.
                        wlanBssidFlatEncType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image.ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(bssid.EncryptType);
                    }
                    result = CheckProfileMismatchReturn.MismatchAndSolve;
                }
                else
                {
                    result = CheckProfileMismatchReturn.MismatchAndAbort;
                }
            }
            return result;
        }

        /// <summary>
        /// Non-interactive counterpart of CheckProfileMismatchWithErrorMsg: a mismatch becomes
        /// MismatchAndNoGUI, and the callers treat that as a failure.
        /// </summary>
        private CheckProfileMismatchReturn CheckProfileMismatchWithoutGUI(Guid devGuid, string ProfName, string Ssid, ref MCommon.Helper.WlanHelper.WLanBssidFlatEncType wlanBssidFlatEncType)
        {
            CheckProfileMismatchReturn result = CheckProfileMismatchReturn.NoMismatch;
            WlanMatchType match;
            CMIOB_WLanBssid bssid;

            if (this._doWork_HaveProfileMismatch(devGuid, ProfName, Ssid, out match, out bssid))
            {
                // Mismatch found...

                if (null != bssid)
                {
                    // The encryption type is updated as in the GUI variant, even though the
                    // non-GUI callers do not dial afterwards.
                    wlanBssidFlatEncType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image.ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(bssid.EncryptType);
                }

                result = CheckProfileMismatchReturn.MismatchAndNoGUI;
            }
            return result;
        }

        /// <summary>
        /// Looks up the profile by name on the adapter and the scanned network by SSID, then
        /// reports whether the profile's stored match type disagrees with the network. Returns
        /// false when client info, the profile or the network is missing.
        /// </summary>
        private bool _doWork_HaveProfileMismatch(Guid devGuid, string ProfName, string Ssid, out WlanMatchType match, out CMIOB_WLanBssid bssid)
        {
            bool bHaveProfileMismatch = false;
            // out parameters must be assigned on every path; callers read match only after a true
            // result.
            match = (WlanMatchType)99;
            bssid = null;

            MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
            if (null != clientMain)
            {
                CMIOB_WLanProfile profile = clientMain.GetWLanProfile4ProfName(devGuid
                    , ProfName
                    , true);

                // bssid is returned to the caller even when no mismatch is reported.
                bssid = clientMain.GetWLanBssid(devGuid
                    , Ssid);

                if (null != profile && null != bssid)
                {
                    // Profiles that are not currently available are never treated as a mismatch.
                    if (profile.Availability && WlanMatchType.Valid != profile.MatchingBssid)
                    {
                        match = profile.MatchingBssid;
                        bHaveProfileMismatch = true;
                    }
                }
            }
            return bHaveProfileMismatch;
        }

        #endregion        

        #region DisconnectRAS

        /// <summary>
        /// Hangs up with GUI allowed and drops the result.
        /// </summary>
        public void DisconnectRAS(CMIOB_RASEntry ras)
        {
            bool bSuccess = this.DisconnectRAS(ras, true);
        }

        /// <summary>
        /// Returns false without any action for a null entry; otherwise hangs up by the entry's
        /// name.
        /// </summary>
        public bool DisconnectRAS(CMIOB_RASEntry ras, bool AllowGui)
        {
            bool bResult = false;
            if (null != ras)
            {
                bResult = this.DisconnectRAS(ras.EntryName, AllowGui);
            }
            return bResult;
        }

        /// <summary>
        /// Convenience form that allows GUI and ignores the result.
        /// </summary>
        public void DisconnectRAS(string rasEntryName)
        {
            bool bResult = this.DisconnectRAS(rasEntryName, true);
        }

        /// <summary>
        /// Every RAS disconnect ends here. It returns the HangUp result, shows an error only when
        /// AllowGui is set, and refreshes the entry in every case.
        /// </summary>
        public bool DisconnectRAS(string rasEntryName, bool AllowGui)
        {
            bool bResult = false;
            // The WLAN subtype and the device Guid mean nothing for RAS, so a default value and
            // null are passed.
            bResult = DialerWithDlg.HangUp(ViewModelFactory.MainWnd
                , VMConnectionType.RAS
                , default(VMWLanBssidType) // not important though
                , rasEntryName
                , null
                );
            if (!bResult)
            {
                // Display dialog
                if (AllowGui)
                {
                    string errorMsg = string.Format(Resources.PROFILE_TERMINATE_FAILED
                        , rasEntryName
                        );
                    MessageBoxResult mbResult = MessageBox.Show(ViewModelFactory.MainWnd
                        , Resources.PROMPT_TITLE
                        , errorMsg
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error);
                }
            }
            // The refresh follows both success and failure, so the displayed state reflects what
            // actually happened.
            this.ForceRasRefreshCommand(rasEntryName);

            return bResult;
        }
        #endregion

        #region DisconnectWLAN

        // section overload for convenience
        public void DisconnectWLan(CMIOB_WLanBssid bssid)
        {
            // A null bssid is ignored.
            if (null != bssid)
            {
                // Choice of name: the profile name if set, otherwise the SSID, otherwise
                // HiddenSsidSubst. Example: a hidden network with no profile has both empty and
                // ends with HiddenSsidSubst.
                string ProfileName = bssid.ProfileName;
                if (String.IsNullOrEmpty(bssid.ProfileName))
                {
                    ProfileName = bssid.Ssid;
                }
                if (ProfileName.Length == 0)
                {
                    ProfileName = MCommon.Helper.WlanHelper.HiddenSsidSubst;
                }
                // The subtype comes straight from the scanned entry's IsHotspot flag, with no
                // profile lookup.
                VMWLanBssidType _vmWlanType = (bssid.IsHotspot) ? VMWLanBssidType.HotSpot : VMWLanBssidType.WLan;
                bool bSuccess = this.DisconnectWLan(bssid.AdapterGuid, ProfileName, true, _vmWlanType);
            }
        }

        /// <summary>
        /// Convenience form that allows GUI and discards the result.
        /// </summary>
        public void DisconnectWLan(Guid guid, string ProfileName)
        {
            this.DisconnectWLan(guid, ProfileName, true);
        }

        /// <summary>
        /// Finds the subtype when only a profile name is known: HotSpot if client info has a
        /// hotspot profile of that name, otherwise WLan.
        /// </summary>
        public bool DisconnectWLan(Guid guid, string ProfileName, bool AllowGui)
        {
            VMWLanBssidType _vmWlanType = VMWLanBssidType.WLan;
            MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
            if (null != clientMain)
            {
                // The lookup is by name alone, not restricted to the given adapter.
                CMIOB_WLanProfile profile = clientMain.GetWLanProfile4ProfName(ProfileName, true);
                if (null != profile)
                {
                    if (profile.IsHotspot)
                    {
                        _vmWlanType = VMWLanBssidType.HotSpot;
                    }
                }
            }
            return this.DisconnectWLan(guid, ProfileName, AllowGui, _vmWlanType);
        }

        // basic function
        public bool DisconnectWLan(Guid guid, string ProfileName, bool AllowGui, VMWLanBssidType bssidType)
        {
            // Every WLAN disconnect ends here. It hangs up through DialerWithDlg, reports a
            // failure only with AllowGui set, and always refreshes the profile.
            bool bResult = false;
            // The connection type is always WLan; hotspots are told apart only by bssidType.
            bResult = DialerWithDlg.HangUp(ViewModelFactory.MainWnd
                            , VMConnectionType.WLan
                            , bssidType
                            , ProfileName
                            , guid);
            if (!bResult)
            {
                // Display dialog
                if (AllowGui)
                {
                    string errorMsg = string.Format(Resources.WLAN_PROFILE_DISCONNECT_FAILED
                        , ProfileName
                        );
                    MessageBoxResult mbResult = MessageBox.Show(ViewModelFactory.MainWnd
                        , Resources.PROMPT_TITLE
                        , errorMsg
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error);
                }
            }
            // The refresh runs after both success and failure.
            string DeviceGuidString = guid.ToString();
            this.ForceWLanRefreshCommand(DeviceGuidString
                , ProfileName
                );
            return bResult;
        }
        #endregion

        #region DISCONNECT
        /// <summary>
        /// Disconnects with GUI allowed and discards the result.
        /// </summary>
        public void Disconnect(VMDConnection conn)
        {
            bool bSuccess = this.Disconnect(conn, true);
        }

        /// <summary>
        /// Dispatches a disconnect by type, gated by CanDial, which returns false for null and for
        /// non-dialable entries other than WLan. Types without a case return false.
        /// </summary>
        public bool Disconnect(VMDConnection conn, bool allowGui)
        {
            bool bSuccess = false;

            if (!this.CanDial(conn))
            {
                return bSuccess; // should be false
            }

            // RAS entries are hung up by their name; WLAN and WLAN hotspot entries by device Guid
            // and name, with the subtype looked up from the profile.
            switch (conn.Type)
            {
                #region RAS
                case VMConnectionType.RAS:
                    {
                        // conn is of type VMDConnection
                        bSuccess = this.DisconnectRAS(conn.Name, allowGui);
                    }
                    break;
                #endregion
                #region WLAN
                case VMConnectionType.WLan:
                case VMConnectionType.WLanHS:
                    {
                        // conn is of type VMDConnection
                        bSuccess = this.DisconnectWLan(conn.WlanDevGuid.Value, conn.Name, allowGui);
                        break;
                    }
                #endregion
                    #region T-Mobile HS
                // A TMHS entry names no single network, so every connected WLAN connection whose
                // SSID matches a known profile is disconnected. The method returns the result of
                // the last disconnect tried, or false when none was tried.
                case VMConnectionType.TMHS:
                    {
                        MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
                        if (null != clientMain)
                        {
                            CMIOB_Connection[] conns = clientMain.GetConnectionObjects();
                            if (null != conns)
                            {
                                foreach (CMIOB_Connection c in conns)
                                {
                                    // Only for WLAN connections
                                    if (c.eConnectionType != ConnectionType.WLAN)
                                    {
                                        continue;
                                    }
                                    // Only connections currently in the Connected state are
                                    // candidates.
                                    if (c.WLANConnectedState != WlanConnectionState.Connected)
                                    {
                                        continue;
                                    }

                                    // The profile is found from the adapter and the last SSID used
                                    // on that connection; connections without a matching profile
                                    // are skipped.
                                    CMIOB_WLanProfile cprofile = clientMain.GetWLanProfile4Ssid(c.AdapterGUID,
                                        c.LastWLANSSID,
                                        true
                                        );

                                    if (null != cprofile)
                                    {
                                        // Non-hotspot profiles are disconnected too, so this ends
                                        // all connected WLAN connections that have a known
                                        // profile, not just hotspots.
                                        if (cprofile.IsHotspot)
                                        {
                                            bSuccess = this.DisconnectWLan(cprofile.DeviceGUID, cprofile.Name, allowGui, VMWLanBssidType.HotSpot);
                                        }
                                        else
                                        {
                                            bSuccess = this.DisconnectWLan(cprofile.DeviceGUID, cprofile.Name, allowGui, VMWLanBssidType.WLan);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                        #endregion
            }
            return bSuccess;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Fetches the client-info object each time from the running WPF Application; returns null
        /// when the application object does not implement ITAHMAppModelMain, and every caller
        /// checks for that.
        /// </summary>
        private MCommon.MInfraISClientInfoMain GetClientMain()
        {
            MCommon.MInfraISClientInfoMain clientMain = null;

            // The as-cast yields null instead of throwing when Application.Current is of another
            // type.
            MVShared.Model.ITAHMAppModelMain modelMain = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (null != modelMain)
            {
                clientMain = modelMain.GetMInfraISClientInfoMain();
            }

            return clientMain;
        }

        /// <summary>
        /// Asks client info to refresh one RAS entry; does nothing when client info is unavailable.
        /// </summary>
        private void ForceRasRefreshCommand(string ProfName)
        {
            MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
            if (null != clientMain)
            {
                clientMain.ForceRasRefreshCommand(ProfName);
            }
        }

        /// <summary>
        /// Asks client info to refresh one WLAN profile on one adapter; the Guid is passed in
        /// string form, and the call is skipped when client info is unavailable.
        /// </summary>
        private void ForceWLanRefreshCommand(string DeviceGuidString, string ProfName)
        {
            MCommon.MInfraISClientInfoMain clientMain = this.GetClientMain();
            if (null != clientMain)
            {
                clientMain.ForceWLanRefreshCommand(DeviceGuidString
                    , ProfName);
            }
        }

        /// <summary>
        /// Deletes a WLAN profile through its own API handle. It returns the open error if opening
        /// fails, otherwise the delete result. The close result is not part of the return value.
        /// </summary>
        private SystemErrorCodes DeleteWLanProfile(Guid guid, string profileName)
        {
            WlanApiHelper api = new WlanApiHelper();
            // Nothing else runs when the handle cannot be opened, and the open error is returned.
            SystemErrorCodes retVal = api.WlanOpen();
            if (retVal == SystemErrorCodes.ERROR_SUCCESS)
            {
                retVal = api.WlanDeleteProfile(guid, profileName);
                if (retVal == SystemErrorCodes.ERROR_SUCCESS)
                {
                    // The user-created profile record is removed only after a successful delete,
                    // so the record and the actual profiles stay consistent.
                    WlanHelper.RemoveUserCreatedProfile(guid, profileName);
                }
                // The handle is closed whether or not the delete succeeded; the close result is
                // ignored.
                SystemErrorCodes closeRetVal = api.WlanClose();
            }
            return retVal;
        }
        #endregion
    }
}
