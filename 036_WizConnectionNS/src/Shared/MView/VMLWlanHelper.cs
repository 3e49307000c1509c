/*
 * Connects a WLAN setup wizard to the native WLAN client API and to the adapter list held by the
 * running application. The constructor creates the WLAN helper and takes the adapter information
 * from Application.Current; ParentWindow then decides whether any dialog appears at all.
 * InitWlanApiWithErrorMsg opens the client handle that the profile read, write and delete calls go
 * through, and CloseWlanApi releases it again. Saving a profile runs from the public overloads
 * into the bool? overload, which reads or creates the profile, sets cipher and authentication via
 * SetProfileEncryptParams, validates the key, writes with WlanSetProfile and passes the result to
 * a shared handler that also removes the old profile after a rename.
 */
using MCommon;
using MCommon.Helper;
using Welvetro.CommonUtils;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using MVShared.MView;
using MVShared.Model;
using MVShared.View.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Keeps no profile data between calls; every lookup or save works only on the GUID, names and
    /// key passed in, so one instance can serve several wizard steps while the API handle stays
    /// open.
    /// </summary>
    public class VMLWlanHelper
    {
        #region MEMBER-Variablen
        /// <summary>
        /// Das parent Window für Dialoge und Nachrichten. Kann auch null sein, dann werden keine Meldungen angezeigt.
        /// </summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// Set by casting Application.Current; it stays null when the running application does not
        /// implement that interface, and _mis then stays null as well.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain = null;
        /// <summary>
        /// Source of the adapter list and of the per-GUID adapter lookup.
        /// GetWlanInterfacesWithErrorMsg and IsWLANInterfaceAvailable call it directly, so they
        /// require the constructor to have obtained it from the application model.
        /// </summary>
        private MCommon.MInfraISClientInfoMain _mis = null;
        /// <summary>
        /// Wrapper around the native WLAN client handle. It is created in the constructor but only
        /// opened by WlanOpen in InitWlanApiWithErrorMsg; every later profile read, write and
        /// delete goes through it until CloseWlanApi.
        /// </summary>
        private Welvetro.MSystemHlp.WLAN.WlanApiHelper _wlanApiHelper = null;
        #endregion

        #region Konstruktor 
        /// <summary>
        /// ParentWindow starts as null, so no dialog appears until a caller assigns a window;
        /// creating the helper here does not yet open the WLAN API.
        /// </summary>
        public VMLWlanHelper()
        {
            this.ParentWindow = null;
            _wlanApiHelper = new Welvetro.MSystemHlp.WLAN.WlanApiHelper();

            //Das globale DataModel des MainView:
            this._lorravexAppModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;

            //Hier die "MInfraIS" (Main-)Informationen
            if (_lorravexAppModelMain != null)
            {
                // Reached only when the application implements the model interface; otherwise _mis
                // keeps its null default.
                this._mis = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }
        }
        #endregion

        #region Init - WLAN - API  (mit Fehlerbehandlung)
        /// <summary>
        /// Liefert die Verfügbarkeit des Funknetzwerk (WLAN)-API.
        /// In Kombination mit WlanApiAvailability.AccessDenied wird empfohlen auch den Windows Error-Code zu Prüfen
        /// ERROR_ACCESS_DENIED - Der Aufrufer hat ungenügende Zugriffsrechte. Zum Beispiel, wenn das Aufrufprogramm Administrator Rechte benötigt.
        /// </summary>
        /// <returns></returns>
        internal bool InitWlanApiWithErrorMsg(out WlanApiAvailability avail, out SystemErrorCodes ec, out bool ShowErrorAssistant)
        {
            // All three out values get a value before the first return, so the caller can read
            // them on every path. ec stays ERROR_SUCCESS when the failure comes from the
            // availability check and not from WlanOpen, which is why the doc comment suggests
            // checking avail together with ec.
            ShowErrorAssistant = false;
            ec = SystemErrorCodes.ERROR_SUCCESS; avail = WlanApiHelper.WlanIsApiAvailable();
            // Unknown is treated like Available: only a definite negative result stops here, and
            // an undecided state is left for the WlanOpen call below to settle.
            if (avail != WlanApiAvailability.Available && avail != WlanApiAvailability.Unknown)
            {
                // Without a window the method still returns false, just silently, and
                // ShowErrorAssistant stays false.
                if (ParentWindow != null)
                {
                    string strText = "Die Funknetzwerk (WLAN)-Nutzung ist nicht vollständig gewährleistet.\n\nWollen Sie die Unterstützung bei der Problembehebung anzeigen?";
                    // A Yes answer only sets the flag; opening the troubleshooting assistant is
                    // left to the caller.
                    if (DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes)
                    {
                        ShowErrorAssistant = true;
                    }
                }
                // The handle is not opened on this path, so there is nothing for CloseWlanApi to
                // release.
                return false;
            }

            // Opens the client handle used by all later profile calls; a failure code is returned
            // in ec and also written into the message text.
            ec = _wlanApiHelper.WlanOpen();
            if (ec != SystemErrorCodes.ERROR_SUCCESS)
            {
                if (ParentWindow != null)
                {
                    string strText = String.Format("Fehler: Die \"WLAN Konfiguration\" des Systems ist nicht verwendbar.\n Fehlercode {0}", ec);
                    DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                return false;
            }
            // true means the handle is open, so the caller is expected to call CloseWlanApi when
            // finished.
            return true;
        }

        /// <summary>
        /// Hilfsfunktion zum sicheren lesen eines WLAN-Profils
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="profName"></param>
        /// <returns></returns>
        internal SystemErrorCodes WlanGetProfileWithErrorMsg(Guid guid, string profName, out WLanProfile Profile)
        {
            // This default is returned, with Profile null, when no helper exists, so callers can
            // treat a missing helper like an unsupported call.
            SystemErrorCodes ec = SystemErrorCodes.ERROR_NOT_SUPPORTED;
            Profile = null;
            if (_wlanApiHelper != null)
            {
                // Despite the method name no dialog is shown here; the caller has to interpret ec
                // itself, for example a failure means the profile cannot be read under that name
                // on that adapter.
                ec = _wlanApiHelper.WlanGetProfile(guid, profName, out Profile);
            }
            return ec;
        }
        #endregion

        #region GetWlanInterfaces

        /// <summary>
        /// liefert die gefundenen WLAN-Interfaces
        /// </summary>
        /// <param name="devGuidStr"></param>
        /// <param name="profileFound"></param>
        /// <returns></returns>
        internal VMDWlanInterface[] GetWlanInterfacesWithoutErrorMsg(string devGuidStr, bool profileFound)
        {
            // Runs the same adapter search with dialogs suppressed; the debug output on failure
            // still happens.
            return GetWlanInterfacesWithErrorMsg(devGuidStr, profileFound, false);
        }

        /// <summary>
        /// liefert die gefundenen WLAN-Interfaces
        /// </summary>
        /// <param name="devGuidStr"></param>
        /// <param name="profileFound"></param>
        /// <returns></returns>
        internal VMDWlanInterface[] GetWlanInterfacesWithErrorMsg(string devGuidStr, bool profileFound)
        {
            // Allows the error dialogs, but they still appear only when ParentWindow is set.
            return GetWlanInterfacesWithErrorMsg(devGuidStr, profileFound, true);
        }

        /// <summary>
        /// liefert die gefundenen WLAN-Interfaces
        /// </summary>
        /// <param name="devGuidStr"></param>
        /// <param name="profileFound"></param>
        /// <returns></returns>
        private VMDWlanInterface[] GetWlanInterfacesWithErrorMsg(string devGuidStr, bool profileFound, bool messageboxAllowed)
        {
            // Stays null unless at least one adapter qualifies, so a caller gets null rather than
            // an empty array when nothing usable was found.
            List<VMDWlanInterface> lstSelectedWlanInterfaces = null;

            // str carries the GUID of the adapter that was settled on. It is reset to empty when
            // the requested adapter is unusable, which both enables the fallback search below and,
            // if that finds nothing, triggers the error message.
            string str = devGuidStr;
            if (!String.IsNullOrEmpty(str))
            {
                bool fAdapterFound = false;
                CMIOB_Adapter adapterSettingWanted = null;
                // Looks up the adapter named by the GUID string; a null result or a non-WLAN
                // adapter is treated the same as an unusable one.
                adapterSettingWanted = _mis.GetAdapter(str, true);
                // The adapter has to exist and be a WLAN adapter; the signalled state and the
                // adapter state are checked next.
                if (adapterSettingWanted != null && adapterSettingWanted.IsWlan())
                {
                    //Das Enabled-Flag wird nicht geprüft, es reicht, wenn der Adapter vorhanden und bereit ist

                    if (adapterSettingWanted.isSignaled)
                    {
                        // Three states count as usable: connected, operational and media
                        // disconnected, so an adapter that is up but not associated with any
                        // network can still be offered.
                        if (adapterSettingWanted.AdapterState == AdapterStateValues.ST_CONNECTED
                            || adapterSettingWanted.AdapterState == AdapterStateValues.ST_OPERATIONAL
                            || adapterSettingWanted.AdapterState == AdapterStateValues.ST_MEDIA_DISCONNECTED)
                        {
                            if (lstSelectedWlanInterfaces == null)
                            {
                                lstSelectedWlanInterfaces = new List<VMDWlanInterface>();
                            }
                            if (lstSelectedWlanInterfaces != null)
                            {
                                VMDWlanInterface vmd = new VMDWlanInterface();
                                // The entry shown to the user takes the adapter's name as
                                // description and its WMI GUID as interface GUID.
                                vmd.InterfaceDescription.Value = adapterSettingWanted.Name;
                                vmd.InterfaceGuid.Value = adapterSettingWanted.wmiGUID;
                                lstSelectedWlanInterfaces.Add(vmd);
                            }
                            fAdapterFound = true;
                        }
                    }
                }
                // The requested adapter failed one of the checks, so the GUID is cleared and the
                // method behaves as if none had been requested.
                if (!fAdapterFound)
                {
                    str = string.Empty;
                }
            }
            // The fallback over all adapters runs only when no profile is involved. When
            // profileFound is true the profile's own adapter is required and no other adapter is
            // substituted. Example: devGuidStr names an adapter that is not signalled and
            // profileFound is false; every usable WLAN adapter is then listed instead.
            if (string.IsNullOrEmpty(str) && profileFound == false)
            {
                // Scans the whole adapter list with the same criteria as the single-adapter check
                // above.
                CMIOB_Adapter[] adapt = _mis.GetAdapterList();
                if (adapt != null)
                {
                    foreach (CMIOB_Adapter ada in adapt)
                    {
                        if (ada.IsWlan() && ada.isSignaled)
                        {
                            if (ada.AdapterState == AdapterStateValues.ST_CONNECTED
                                || ada.AdapterState == AdapterStateValues.ST_OPERATIONAL
                                || ada.AdapterState == AdapterStateValues.ST_MEDIA_DISCONNECTED)
                            {
                                if (lstSelectedWlanInterfaces == null)
                                {
                                    lstSelectedWlanInterfaces = new List<VMDWlanInterface>();
                                }
                                if (lstSelectedWlanInterfaces != null)
                                {
                                    VMDWlanInterface vmd = new VMDWlanInterface();
                                    vmd.InterfaceDescription.Value = ada.Name;
                                    vmd.InterfaceGuid.Value = ada.wmiGUID;
                                    // str takes the GUID of the first qualifying adapter only,
                                    // which marks success; every qualifying adapter is still added
                                    // to the list.
                                    if (string.IsNullOrEmpty(str))
                                    {
                                        str = ada.wmiGUID.ToString();
                                    }
                                    lstSelectedWlanInterfaces.Add(vmd);
                                }
                            }
                        }
                    }
                }
            }

            // str may still be null or empty here when no usable adapter was found.
            if (string.IsNullOrEmpty(str))
            {
                // The message depends on why nothing was found: no WLAN adapter at all, or the
                // adapter stored in the profile missing.
                if (!profileFound)
                {
                    if (messageboxAllowed)
                    {
                        // Shown only when dialogs are allowed and a parent window exists, because
                        // the called method checks for a null owner.
                        ShowWLANInterfaceNotFoundErrorMsg(ParentWindow);
                    }
                    
                    string strError = String.Format("Fehler: Es wurde kein WLAN Adapter erkannt.");
                    // Debugout is marked Conditional, so this call only exists in builds that
                    // define DEBUG_OUT.
                    Debugout(strError);
                }
                else
                {
                    if (messageboxAllowed)
                    {
                        ShowWLANInterfaceForProfileNotFoundErrorMsg(ParentWindow);
                    }
                    
                    string strError = String.Format("Fehler: Der im Profil eingetragene WLAN Adapter wurde nicht erkannt.");
                    Debugout(strError);
                }
            }
            // Converting to an array gives the caller a snapshot; null signals that no adapter
            // qualified.
            if (lstSelectedWlanInterfaces == null)
            {
                return null;
            }
            else
            {
                return lstSelectedWlanInterfaces.ToArray();
            }
        }

        /// <summary>
        /// Fehlermeldung zeigen
        /// </summary>
        /// <param name="owner"></param>
        public void ShowWLANInterfaceNotFoundErrorMsg(Window owner)
        {
            // Uses the same text as the debug output in the interface search.
            string strText = String.Format("Fehler: Es wurde kein WLAN Adapter erkannt.");
            // With a null owner nothing is displayed and the call has no effect.
            if (owner != null)
            {
                DlgManagerNS.MessageBox.Show(owner, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Fehlermeldung zeigen
        /// </summary>
        /// <param name="owner"></param>
        public void ShowWLANInterfaceForProfileNotFoundErrorMsg(Window owner)
        {
            // Variant for an adapter that a stored profile refers to but that is not present or
            // usable.
            string strText = String.Format("Fehler: Der im Profil eingetragene WLAN Adapter wurde nicht erkannt.");
            if (owner != null)
            {
                DlgManagerNS.MessageBox.Show(owner, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Uses the same usability rules as the interface search (WLAN, signalled, connected,
        /// operational or media disconnected) but stops at the first match and returns only a flag.
        /// It needs _mis from the constructor.
        /// </summary>
        public bool IsWLANInterfaceAvailable()
        {
            bool fAvail = false;
            CMIOB_Adapter[] adapt = null;
            adapt = _mis.GetAdapterList();
            if (adapt != null)
            {
                foreach (CMIOB_Adapter ada in adapt)
                {
                    if (ada.IsWlan() && ada.isSignaled)
                    {
                        if (ada.AdapterState == AdapterStateValues.ST_CONNECTED
                            || ada.AdapterState == AdapterStateValues.ST_OPERATIONAL
                            || ada.AdapterState == AdapterStateValues.ST_MEDIA_DISCONNECTED)
                        {
                            fAvail = true;
                            break;
                        }
                    }
                }
            }
            return fAvail;
        }
        #endregion
        #region SaveProfile

        /// <summary>
        /// Speichert ein Profil mit den übergebenen Parametern. Ohne Vorgabe wird immer ein neues Profil angelegt.
        /// </summary>
        internal bool SaveProfileWithErrorMsg(Guid guid, string actProfName, string rename2ProfName,
                                            string ssid, string netzwerkschluessel,
                                            WlanHelper.WLanBssidFlatEncType EncType,
                                            bool autoConnect, bool NonBroadcast,
                                            out SystemErrorCodes ec, out WlanReasonCode reasonCode)
        {
            // Passing null as the bool? selects creating a new profile without asking whether a
            // profile with the target name already exists.
            return SaveProfileWithErrorMsg(null, guid, actProfName, rename2ProfName, ssid, netzwerkschluessel, EncType, autoConnect, NonBroadcast, out ec, out reasonCode);
        }

        /// <summary>
        /// Speichert ein Profil mit den übergebenen Parametern, wahlweise als neues Profil.
        /// </summary>
        internal bool SaveProfileWithErrorMsg(bool createNewProfile, Guid guid, string actProfName, string rename2ProfName,
                                            string ssid, string netzwerkschluessel,
                                            WlanHelper.WLanBssidFlatEncType EncType,
                                            bool autoConnect, bool NonBroadcast,
                                            out SystemErrorCodes ec, out WlanReasonCode reasonCode)
        {
            // Wraps the plain bool: true creates a new profile but still asks before overwriting
            // an existing name; false reads the existing profile first and updates it.
            bool? fCreateNewProfile = createNewProfile;
            return SaveProfileWithErrorMsg(fCreateNewProfile, guid, actProfName, rename2ProfName, ssid, netzwerkschluessel, EncType, autoConnect, NonBroadcast, out ec, out reasonCode);
        }

        /// <summary>
        /// Diese Methode dient zum verwandeln der Parameter eines bestehenden Profils in eine Struktur und speichert anschliessend die Struktur
        /// über die SYS-Api.
        /// </summary>
        /// <param name="createNewProfile">null: immer ein neues Profil anlegen, ohne nach einem bestehenden Profil zu fragen</param>
        /// <param name="guid"></param>
        /// <param name="actProfName"></param>
        /// <param name="rename2ProfName">Ist der Name leer wird der interne Name verwendet (der angezeigt wurde)</param>
        /// <param name="ssid"></param>
        /// <param name="netzwerkschluessel"></param>
        /// <param name="EncType"></param>
        /// <param name="autoConnect"></param>
        /// <param name="NonBroadcast"></param>
        /// <param name="ec"></param>
        /// <param name="reasonCode"></param>
        /// <returns></returns>
        internal bool SaveProfileWithErrorMsg(bool? createNewProfile, Guid guid, string actProfName, string rename2ProfName,
                                            string ssid, string netzwerkschluessel,
                                            WlanHelper.WLanBssidFlatEncType EncType,
                                            bool autoConnect, bool NonBroadcast,
                                            out SystemErrorCodes ec, out WlanReasonCode reasonCode)
        {
            //Ergebnis
            bool bRet = false; ec = SystemErrorCodes.ERROR_NOT_SUPPORTED; reasonCode = WlanReasonCode.UNKNOWN;
            
            //Grundlegende Testrituale
            if (_wlanApiHelper == null) { return bRet; }

            //Der Button Connect sollte diesen Zustand nicht zulassen, aber trotzdem
            if (String.IsNullOrEmpty(actProfName) && ParentWindow != null)
            {
                // This dialog only warns; the method carries on after it instead of returning.
                string strLocalText = String.Format("Fehler in der internen Verarbeitung: Für das Speichern muss ein Profilname angegeben werden.");
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // An empty target name means the profile keeps its current name, so no rename is
            // requested further down.
            if (String.IsNullOrEmpty(rename2ProfName))
            {
                rename2ProfName = actProfName;
            }

            // Maps the three states: null creates without the existence query, true creates with
            // the query, false updates the existing profile and falls back to creation if it
            // cannot be read.
            bool fCreateNewProfile = createNewProfile.HasValue && createNewProfile.Value;
            bool fSkipExistingProfileQuery = false;
            if (!createNewProfile.HasValue)
            {
                fCreateNewProfile = true;
                fSkipExistingProfileQuery = true;
            }

            //Fall 1: Umbenennen gewünscht?
            bool fRenameRequest = !actProfName.Equals(rename2ProfName, StringComparison.Ordinal);

            //Fall 2: bestehendes Profil lesen
            WLanProfile act_profile = new WLanProfile();
            // Only the update path reads the stored profile; the create path starts from the empty
            // WLanProfile built just above.
            if (!fCreateNewProfile)
            {
                // act_profile is replaced by the stored profile, so fields not set below, such as
                // flags or the existing key, are carried over into the update.
                ec = _wlanApiHelper.WlanGetProfile(guid, actProfName, out act_profile);
                // A failed read turns the update into a creation, so the update branch further
                // down only runs for a profile that was actually read.
                if (ec != SystemErrorCodes.ERROR_SUCCESS)
                {
                    // -> nicht vorhanden, neu anlegen
                    fCreateNewProfile = true;
                }
            }
            
            //Fall 3: Ein anderer Name, es ist aber bereits ein Profil vorhanden. Ok, warnen: vorhandenes Profil überschreiben?
            if ((fRenameRequest || fCreateNewProfile) && fSkipExistingProfileQuery == false)
            {
                //Fall 4, es gibt ein Profil - mit dem neuen Namen:
                WLanProfile new_profile = null;
                // Checks whether a profile with the target name already exists on this adapter.
                // Example: renaming "Home" to "Office" while "Office" exists asks the user;
                // answering No returns false and nothing is written.
                ec = _wlanApiHelper.WlanGetProfile(guid, rename2ProfName, out new_profile);
                // This check applies to new profiles as well, so creating a profile under a name
                // that is already used also needs confirmation.
                if (ec == SystemErrorCodes.ERROR_SUCCESS)
                {
                    // Without a window the user cannot be asked, so an existing profile is not
                    // overwritten and the save is refused.
                    if (ParentWindow != null)
                    {
                        string strText = String.Format("Es existiert bereits ein Verbindungsprofil mit dem Namen \"{0}\" und dem gewählten Adapter.\n\nSie können den Verbindungsnamen ändern oder ggf. einen anderen Adapter wählen, wenn Sie hier <Nein> wählen.\n\nWollen Sie die vorhandenen Einstellungen im bestehenden Verbindungsprofil überschreiben?", rename2ProfName);
                        if (DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                        {
                            return false;
                        }// else -> das bestehende Profil wird überschrieben
                    }
                    else
                    {
                        // Same result as a No answer: nothing is written and ec holds the success
                        // code from the existence lookup.
                        return false;
                    }
                }
            }

            // Der Name des Profils. Der Name des Profils ist frei wählbar.
            act_profile.Name = rename2ProfName;

            //Element: SSIDConfig\SSID\name
            act_profile.SSID = ssid;

            // see: https://docs.microsoft.com/en-us/windows/win32/api/wlanapi/ns-wlanapi-wlan_profile
            act_profile.NonBroadcast = NonBroadcast;
            // Profiles created here are for infrastructure networks only; ad-hoc connections are
            // not set up.
            act_profile.ConnectionType = Dot11BssType.BSS_INFRASTRUCTURE;

            // Manual connection is the default; it changes to automatic only when autoConnect is
            // true.
            act_profile.ConnectionMode = WLanProfileConnectionMode.WLAN_CONNECTION_MODE_MANUAL;

            //Automatisch verbinden, wenn die SSID im Funkbereich verfügbar ist
            if (autoConnect == true)
            {
                act_profile.ConnectionMode = WLanProfileConnectionMode.WLAN_CONNECTION_MODE_AUTO;
            }

            // The create path sets encryption from EncType, requires a key for protected types and
            // writes nothing when the key is missing or invalid.
            if (fCreateNewProfile)
            {
                // neues Profil anlegen
                act_profile.ProfileFlags = default(WlanProfileFlags);
                // The key is stored unprotected, matching the protected=false setting described
                // for the WEP key in SetProfileEncryptParams.
                act_profile.SharedKeyProtected = false;
                bool fKeyNeeded = false;
                // Sets cipher and authentication for EncType and reports in fKeyNeeded whether
                // this type needs a key: true for WEP, WPA and WPA2, false for open and 802.1x.
                SetProfileEncryptParams(ref act_profile, EncType, out fKeyNeeded);

                //Schlüsselinformation prüfen
                if (fKeyNeeded)
                {
                    // A protected network without a key is rejected before any validation or API
                    // call.
                    if (netzwerkschluessel == null || netzwerkschluessel.Length == 0)
                    {
                        if (ParentWindow != null)
                        {
                            string strText = String.Format("Für die Verbindung zum gewählten geschützten Funknetzwerk (WLAN) wird ein WLAN-Schlüssel benötigt.\n\nBitte geben Sie den WLAN-Schlüssel ein.");
                            DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        return false;
                    }
                }

                if (fKeyNeeded)
                {
                    //Ein eigener Test dient dazu dem Anwender mehr Information zu liefern.
                    netzwerkschluessel = netzwerkschluessel.Trim();
                    // The private validator shows its own dialog explaining the length or
                    // character problem, so this method just returns false.
                    if (ValidateKeyWithErrorMessage(netzwerkschluessel, EncType) == false)
                    {
                        return false;
                    }
                    else
                    {
                        // Only a validated, trimmed key is stored in the profile.
                        act_profile.KeyMaterial = netzwerkschluessel;
                    }
                }
            }
            else
            {
                //Bestehendes Profil aktualisieren: die bisherige Verschlüsselung aus dem Profil bestimmen
                WlanHelper.WLanBssidFlatEncType bssidFlatEncType = MVShared.View.ValueConverter.ConverterWLanBssidEncType2Image.ConvertDot11CipherAlgorithm2FlatEncType(act_profile.Encryption);

                // bssidFlatEncType was derived from the stored cipher just above, before
                // SetProfileEncryptParams replaces Encryption; the comparison further down depends
                // on this order.
                bool fKeyNeeded = false;
                SetProfileEncryptParams(ref act_profile, EncType, out fKeyNeeded);

                // A non-empty entry replaces the stored key after validation; an empty entry keeps
                // the stored key if the new encryption can use it.
                if (netzwerkschluessel.Length > 0)
                {
                    //Ein eigener Test dient dazu dem Anwender mehr Information zu liefern.
                    netzwerkschluessel = netzwerkschluessel.Trim();
                    if (ValidateKeyWithErrorMessage(netzwerkschluessel, EncType) == false)
                    {
                        return false;
                    }
                    else
                    {
                        // Marks the new key as unprotected, because it is given as plain text
                        // here.
                        act_profile.SharedKeyProtected = false;
                        act_profile.KeyMaterial = netzwerkschluessel;
                    }
                }
                else // Ohne Eingabe bleibt der bestehende Schlüssel erhalten, sofern die Verschlüsselung dazu passt
                {
                    // fVal tells whether the stored key can be kept. Example: stored WPA2 (CCMP)
                    // and requested WPA: no rule applies and the key is kept. Stored WPA2 and
                    // requested WEP: fVal becomes false and the user is asked for a key.
                    bool fVal = true;
                    if (bssidFlatEncType != EncType)
                    {
                        if (bssidFlatEncType == WlanHelper.WLanBssidFlatEncType.WPA2
                            || bssidFlatEncType == WlanHelper.WLanBssidFlatEncType.WPA)
                        {
                            if (EncType == WlanHelper.WLanBssidFlatEncType.WEP)
                            {
                                fVal = false; //Wechsel von WPA/WPA2 zu WEP benötigt einen neuen Schlüssel
                            }
                        }

                        if (bssidFlatEncType == WlanHelper.WLanBssidFlatEncType.WEP)
                        {
                            if (EncType == WlanHelper.WLanBssidFlatEncType.WPA2
                                || EncType == WlanHelper.WLanBssidFlatEncType.WPA)
                            {
                                fVal = false; //Wechsel von WEP zu WPA/WPA2 benötigt einen neuen Schlüssel
                            }
                        }

                        // A change from open to any protected type needs a key; a change from
                        // protected to open does not hit any rule and passes.
                        if (bssidFlatEncType == WlanHelper.WLanBssidFlatEncType.OPEN)
                        {
                            if (EncType != WlanHelper.WLanBssidFlatEncType.OPEN)
                            {
                                fVal = false; //Wechsel von einem offenen zu einem geschützten Netzwerk benötigt einen Schlüssel
                            }
                        }

                    }

                    // Refuses the save with the same prompt as a missing key in the create path.
                    if (fVal == false)
                    {
                        if (ParentWindow != null)
                        {
                            string strText = String.Format("Für die Verbindung zum gewählten geschützten Funknetzwerk (WLAN) wird ein WLAN-Schlüssel benötigt.\n\nBitte geben Sie den WLAN-Schlüssel ein.");
                            DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        return false;
                    }
                }
            }

            // Overwriting is allowed here because any existing profile with the target name has
            // already been confirmed or skipped above.
            bool fOverwrite = true;
            // Writes the profile under its possibly new name; reasonCode is filled by the API and
            // used by the error handler for the message text.
            ec = _wlanApiHelper.WlanSetProfile(guid, act_profile, fOverwrite, out reasonCode);
            // Only a successful write registers the profile as user-created under its new name.
            if (ec == SystemErrorCodes.ERROR_SUCCESS)
            {
                //Profil als "selbst generiert" verwalten
                WlanHelper.AddUserCreatedProfile(guid, act_profile.Name);
            }

            // The handler shows any error, deletes the profile under the old name after a rename
            // of an existing profile, and gives the final result.
            bRet = SaveProfileWithErrorMessageErrorHandler(ec, ref reasonCode, fRenameRequest, fCreateNewProfile, guid, actProfName, rename2ProfName);

            return bRet;
        }

        /// <summary>
        /// Diese Methode dient zum backup/restore einer gesicherten WLan-Konfiguration.
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="profile"></param>
        /// <param name="overwrite"></param>
        /// <param name="reasonCode"></param>
        /// <returns></returns>
        public bool SaveProfileFromStructureWithErrorMessage(Guid guid, WLanProfile profile, bool overwrite, out WlanReasonCode reasonCode)
        {
            // Checks the arguments before the profile is used.
            ParameterTester.TestObjectArgumentsOnNull(guid, profile);

            // Writes the given structure as it is, with no key validation and no existence query;
            // overwrite is passed straight to the API.
            SystemErrorCodes ec = _wlanApiHelper.WlanSetProfile(guid, profile, overwrite, out reasonCode);
            if (ec == SystemErrorCodes.ERROR_SUCCESS)
            {
                //Profil als "selbst generiert" verwalten
                WlanHelper.AddUserCreatedProfile(guid, profile.Name);
            }

            // Passing true for both rename and create means the handler never deletes a profile
            // here, since a newly created profile is not removed.
            return SaveProfileWithErrorMessageErrorHandler(ec, ref reasonCode, true, true, guid, profile.Name, profile.Name);
        }

        /// <summary>
        /// Turns the result of WlanSetProfile into a bool and, on success, finishes a rename.
        /// reasonCode is passed by ref but only read here.
        /// </summary>
        private bool SaveProfileWithErrorMessageErrorHandler(SystemErrorCodes ec, ref WlanReasonCode reasonCode, bool bRenameProfile, bool bCreateNewProfile, Guid guid, string actProfName, string rename2ProfName)
        {
            bool bRet = false;

            if (ec == SystemErrorCodes.ERROR_SUCCESS)
            {
                // The old profile is deleted only when an existing profile was saved under a new
                // name. Example: "Home" updated and renamed "Office": after the write succeeds,
                // "Home" is deleted.
                if (bRenameProfile == true
                    && bCreateNewProfile == false) //Ein neues Profil wird nicht wieder gelöscht
                {
                    //Das Profil wurde unter dem neuen Namen gespeichert, nun das Profil unter dem alten Namen entfernen.
                    SystemErrorCodes ec2 = SystemErrorCodes.ERROR_NOT_SUPPORTED;
                    ec2 = _wlanApiHelper.WlanDeleteProfile(guid, actProfName);
                    // A failed delete only produces a warning; the save itself counts as
                    // successful and the method still returns true.
                    if (ec2 != SystemErrorCodes.ERROR_SUCCESS)
                    {
                        if (ParentWindow != null)
                        {
                            string strLocalText = String.Format("Das Verbindungsprofil wurde unter dem neuen Namen \"{0}\" gespeichert.\n\nDas alte Verbindungsprofil unter dem Namen \"{1}\" konnte jedoch nicht entfernt werden.\n\nFehlercode {2}", rename2ProfName, actProfName, ec2);
                            DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    else
                    {
                        // The old name is removed from the user-created register only after the
                        // delete succeeded, so register and system stay in step.
                        WlanHelper.RemoveUserCreatedProfile(guid, actProfName);
                    }
                }

                bRet = true;
            }
            else
            {
                #region Fehleranzeige

                //Interne Bytearrays -> Text, bei Fehlercode Text
                string strReason = string.Empty;
                // The reason text is shown only when the API reported a reason other than success
                // and could turn it into text; otherwise the generic message below is used.
                if (reasonCode != WlanReasonCode.Success
                    && _wlanApiHelper.WlanReasonCodeToString(reasonCode, out strReason) == SystemErrorCodes.ERROR_SUCCESS)
                {
                    if (ParentWindow != null)
                    {
                        string strText = String.Format("Das Profil konnte nicht gespeichert werden.\n{0}\n\nFehlercode {1} : {2}", strReason, ec, reasonCode);
                        DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else if (ParentWindow != null)
                {
                    //Mehr weiss der System-Aufruf an dieser Stelle auch nicht.
                    string strText = String.Format("Das Profil konnte nicht gespeichert werden.\n\n");
                    DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                #endregion

                // Any failure returns false whether or not a window showed a message.
                return false;
            }
            return bRet;
        }
        #endregion

        #region Schlüsselprüfung und Verschlüsselung

        /// <summary>
        /// Looks up a localized text for the given page and key through the language resource
        /// manager of the view model factory.
        /// </summary>
        private object GetRDEntry(int? pageID, string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(pageID, key);
        }

        /// <summary>
        /// Überprüft eine Zeichenfolge, wie es der Wizard als Eingabe für Krpytographischen Schlüssel verwendet
        /// </summary>
        /// <param name="netzwerkschluessel"></param>
        /// <param name="EncType"></param>
        /// <returns></returns>
        public bool ValidateKeyWithErrorMessage(string netzwerkschluessel, WlanHelper.WLanBssidFlatEncType EncType, int? pageID, NewErrorDescription defaultError, out NewErrorDescription retError)
        {
            // retError stays null when the key is valid or the type needs no check.
            retError = null;

            switch (EncType)
            {
                // Open networks accept any input, including an empty one.
                case WlanHelper.WLanBssidFlatEncType.OPEN:
                    break;
                case WlanHelper.WLanBssidFlatEncType.WEP:
                    {
                        //WEP: https://support.kaspersky.com/8224#block1
                        //    64-bit WEP: 5 ASCII-Zeichen oder 10 Hex-Zeichen
                        //    128-bit WEP: 13 ASCII- Zeichen oder 26 Hex-Zeichen  
                        if (Welvetro.MSystemHlp.WLAN.WlanKeyConverterValidator.IsWepKey(netzwerkschluessel) == false)
                        {

                            // The error takes defaultError as its base and marks the key field
                            // with a notification text, brush and image.
                            retError = new NewErrorDescription(defaultError, "key", new ErrorSetting("notification", GetRDEntry(pageID, "Error_WEPWrongKeyLength")),
                                        new ErrorSetting("notification_brush", true), new ErrorSetting("notification_image", ImagesEnum.StdSort_Arrow_Down_Orange), new ErrorSetting("key_brush", true));
                            return false;
                        }
                        break;
                    }
                // WPA2 and WPA share the same checks, falling through to one block.
                case WlanHelper.WLanBssidFlatEncType.WPA2:
                case WlanHelper.WLanBssidFlatEncType.WPA:
                    {
                        //WPA-Personal https://www.ibm.com/support/knowledgecenter/SS3NP8_6.1.3/wsom/com.ibm.websphere.to.601.doc/ASA__ref__passphrases.html
                        //Vergibt man einen String der kürzer als 8 Zeichen ist, oder länger als 63 Zeichen, wird er nicht akzeptiert

                        Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState validationResult = Welvetro.MSystemHlp.WLAN.WlanKeyConverterValidator.IsWpaOrWpa2Key(netzwerkschluessel);
                        // Each validation state gets its own localized text; a state not listed
                        // here counts as valid.
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooShort)
                        {
                            retError = new NewErrorDescription(defaultError, "key", new ErrorSetting("notification", GetRDEntry(pageID, "Error_WPA_WPA2KeyLengthTooShort")),
                                        new ErrorSetting("notification_brush", true), new ErrorSetting("notification_image", ImagesEnum.StdSort_Arrow_Down_Orange), new ErrorSetting("key_brush", true));
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooLong)
                        {
                            retError = new NewErrorDescription(defaultError, "key", new ErrorSetting("notification", GetRDEntry(pageID, "Error_WPA_WPA2KeyLengthTooLong")),
                                       new ErrorSetting("notification_brush", true), new ErrorSetting("notification_image", ImagesEnum.StdSort_Arrow_Down_Orange), new ErrorSetting("key_brush", true));
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidChars)
                        {
                            retError = new NewErrorDescription(defaultError, "key", new ErrorSetting("notification", GetRDEntry(pageID, "Error_WPA_WPA2InvalidPassphrase")),
                                       new ErrorSetting("notification_brush", true), new ErrorSetting("notification_image", ImagesEnum.StdSort_Arrow_Down_Orange), new ErrorSetting("key_brush", true));
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidHex)
                        {
                            retError = new NewErrorDescription(defaultError, "key", new ErrorSetting("notification", GetRDEntry(pageID, "Error_WPA_WPA2InvalidNetworkKey")),
                                       new ErrorSetting("notification_brush", true), new ErrorSetting("notification_image", ImagesEnum.StdSort_Arrow_Down_Orange), new ErrorSetting("key_brush", true));
                            return false;
                        }
                        break;
                    }
                // Other types, such as 802.1x, are not checked and pass.
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Überprüft eine Zeichenfolge, wie es der Wizard als Eingabe für Krpytographischen Schlüssel verwendet
        /// </summary>
        /// <param name="netzwerkschluessel"></param>
        /// <param name="EncType"></param>
        /// <returns></returns>
        private bool ValidateKeyWithErrorMessage(string netzwerkschluessel, WlanHelper.WLanBssidFlatEncType EncType)
        {
            // Dialog variant used while saving: each failure shows a specific message if a window
            // exists and returns false.
            switch (EncType)
            {
                // Open networks need no key, so any input passes.
                case WlanHelper.WLanBssidFlatEncType.OPEN:
                    break;
                case WlanHelper.WLanBssidFlatEncType.WEP:
                    {
                        //WEP: https://support.kaspersky.com/8224#block1
                        //    64-bit WEP: 5 ASCII-Zeichen oder 10 Hex-Zeichen
                        //    128-bit WEP: 13 ASCII- Zeichen oder 26 Hex-Zeichen  
                        if (Welvetro.MSystemHlp.WLAN.WlanKeyConverterValidator.IsWepKey(netzwerkschluessel) == false)
                        {

                            // Without a window the result is still false, only silent.
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge. Für WEP ist eine Eingabe von 5 oder 13 Zeichen erforderlich. Alternativ können Sie auch einen Schlüssel bestehend aus 10 oder 26 hexadezimalen Zeichen (0-9, A-F) eingeben.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        break;
                    }
                // WPA and WPA2 are separate cases here but run the same checks with the same
                // texts.
                case WlanHelper.WLanBssidFlatEncType.WPA:
                    {
                        //WPA-Personal https://www.ibm.com/support/knowledgecenter/SS3NP8_6.1.3/wsom/com.ibm.websphere.to.601.doc/ASA__ref__passphrases.html
                        //Vergibt man einen String der kürzer als 8 Zeichen ist, oder länger als 63 Zeichen, wird er nicht akzeptiert

                        Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState validationResult = Welvetro.MSystemHlp.WLAN.WlanKeyConverterValidator.IsWpaOrWpa2Key(netzwerkschluessel);
                        // Each validation state below gets its own message; any other state, such
                        // as a valid key, leaves the switch and returns true.
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooShort)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge. Für WPA oder WPA2 muss der WLAN-Schlüssel mindestens 8 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooLong)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge. Für WPA oder WPA2 darf der WLAN-Schlüssel höchstens 64 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidChars)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel beinhaltet ungültige Zeichen.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidHex)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel beinhaltet ungültige hexadezimal Zeichen. Erlaubt sind Zeichen zwischen 0-9 und A-F.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }

                        break;
                    }
                // Same checks as the WPA case, with its own copy of the messages.
                case WlanHelper.WLanBssidFlatEncType.WPA2:
                    {
                        //WPA-Personal https://www.ibm.com/support/knowledgecenter/SS3NP8_6.1.3/wsom/com.ibm.websphere.to.601.doc/ASA__ref__passphrases.html
                        //Vergibt man einen String der kürzer als 8 Zeichen ist, oder länger als 63 Zeichen, wird er nicht akzeptiert

                        Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState validationResult = Welvetro.MSystemHlp.WLAN.WlanKeyConverterValidator.IsWpaOrWpa2Key(netzwerkschluessel);
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooShort)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge. Für WPA oder WPA2 muss der WLAN-Schlüssel mindestens 8 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_String_TooLong)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge. Für WPA oder WPA2 darf der WLAN-Schlüssel höchstens 64 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidChars)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel beinhaltet ungültige Zeichen.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        if (validationResult == Welvetro.MSystemHlp.WLAN.WPAWPA2KeyValidationState.WPA_InvalidHex)
                        {
                            if (ParentWindow != null)
                            {
                                string strLocalText = String.Format("Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel beinhaltet ungültige hexadezimal Zeichen.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.");
                                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", strLocalText, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return false;
                        }
                        break;
                    }
                // Other types, such as 802.1x, are not checked here.
                default:
                    break;
            }
            // Reached for valid keys and for types that need no check.
            return true;
        }

        /// <summary>
        /// Sets cipher and authentication in the profile passed by ref and reports through needKey
        /// whether the chosen type requires a key; the key itself is not touched.
        /// </summary>
        private void SetProfileEncryptParams(ref WLanProfile profile, WlanHelper.WLanBssidFlatEncType EncType, out bool needKey)
        {
            // Starts false, so open, 802.1x and unknown types report that no key is needed.
            needKey = false;

            switch (EncType)
            {
                case WlanHelper.WLanBssidFlatEncType.OPEN:
                    {
                        // An open network uses no cipher and the default authentication value.
                        profile.Encryption = Dot11CipherAlgorithm.DOT11_CIPHER_ALGO_NONE;
                        profile.Authentication = default(Dot11AuthAlgorithm);
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WEP:
                    {
                        //Schlüsselindex 0 verwenden: "sharedKey keyType="networkKey" protected="false" index="0""
                        profile.KeyIndex = 0;
                        // WEP needs a key and uses open 802.11 authentication with the WEP cipher.
                        needKey = true;
                        profile.Encryption = Dot11CipherAlgorithm.DOT11_CIPHER_ALGO_WEP;
                        profile.Authentication = Dot11AuthAlgorithm.DOT11_AUTH_ALGO_80211_OPEN;
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WPA2:
                    {
                        //Settings: https://msdn.microsoft.com/en-us/library/ee896859.aspx - there ist no Protect section
                        needKey = true;
                        // WPA2 personal: CCMP cipher with RSNA PSK authentication.
                        profile.Encryption = Dot11CipherAlgorithm.DOT11_CIPHER_ALGO_CCMP;
                        profile.Authentication = Dot11AuthAlgorithm.DOT11_AUTH_ALGO_RSNA_PSK;
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WPA:
                    {
                        //Settings: https://msdn.microsoft.com/en-us/library/ee896859.aspx - there ist no Protect section
                        needKey = true;
                        // WPA personal: TKIP cipher with WPA PSK authentication.
                        profile.Encryption = Dot11CipherAlgorithm.DOT11_CIPHER_ALGO_TKIP;
                        profile.Authentication = Dot11AuthAlgorithm.DOT11_AUTH_ALGO_WPA_PSK;
                        break;
                    }
                // 802.1x is set up like an open network here, without a cipher and without asking
                // for a key.
                case WlanHelper.WLanBssidFlatEncType.IEEE_802_1x:
                default:
                    {
                        profile.Encryption = Dot11CipherAlgorithm.DOT11_CIPHER_ALGO_NONE;
                        profile.Authentication = default(Dot11AuthAlgorithm);
                        break;
                    }
            }
        }

        #endregion
        #region Final-Stuff

        /// <summary>
        /// Muss am Ende abgemeldet werden.
        /// </summary>
        /// <returns></returns>
        internal SystemErrorCodes CloseWlanApi()
        {
            // This code is returned when no helper exists, so nothing can be closed.
            SystemErrorCodes ec = SystemErrorCodes.ERROR_NOT_SUPPORTED;

            if (_wlanApiHelper != null)
            {
                // Releases the handle opened by WlanOpen; afterwards profile calls through this
                // helper need InitWlanApiWithErrorMsg again.
                ec = _wlanApiHelper.WlanClose();
            }

            return ec;
        }
        #endregion
        /// <summary>
        /// Calls to this method are removed by the compiler unless DEBUG_OUT is defined, so the
        /// string arguments are not even built in other builds.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("WLnH:" + str);
        }
    }
}
