/*
 * Moves dial-up credentials between the RAS phonebook and the UsernamePwInputDatabinding view
 * model, and writes and reads RAS entries. AnalyzeRasCredentials shows a stored user name either
 * unsplit in the plain fields or split into the ID, number and suffix fields. BuildRasCredentials
 * goes the other way: it validates the input and sets in dwMask only the fields that differ from
 * what it was given. ConvertVMConnection maps a view connection type to a dialer engine. The
 * Generate*Entry methods save an entry pointed at an architecture-specific custom dial DLL beside
 * the entry assembly, then its credentials; the Get*RasEntryData methods read both back and fall
 * back to empty objects on failure.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Welvetro.MSystemHlp.Ras;
using System.IO;
using System.Reflection;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;

namespace MVShared
{
    public class DialerHelper
    {
        /// <summary>
        /// Ergebnis der Analyse von RasCredentials.
        /// </summary>
        public enum BuildRasCredReturn
        {
            /// <summary>
            /// ok.
            /// </summary>
            Success,

            /// <summary>
            /// Falsche TOnlineKennung.
            /// </summary>
            BadID,

            /// <summary>
            /// Falsche Telefonnummer.
            /// </summary>
            BadTOnlineNr,

            /// <summary>
            /// Falsche Suffix.
            /// </summary>
            BadSuffix,

            /// <summary>
            /// Falscher Benutzername.
            /// </summary>
            BadUser,

            /// <summary>
            /// Falsches Passwort.
            /// </summary>
            BadPassword,

            /// <summary>
            /// Nichts richtig.
            /// </summary>
            Unknown,

            /// <summary>
            /// Each alias shares the value of the member it names, so Ok == Success, and a switch
            /// cannot list both names as separate cases.
            /// </summary>
            Ok = Success,
            WrongConnectionId = BadID,
            WrongAccessNoNot = BadTOnlineNr,
            WrongSharedSubsNr = BadSuffix,
            UserNameMissing = BadUser,
            PasswordMissing = BadPassword,
        }

        /// <summary>
        /// Analyiert die RasCredentials und liefert die Werte in DepandencyProperties zur Anzeige zurück.
        /// </summary>
        /// <param name="bIsPPPoE">Kennzeichen für PPPoE.</param>
        /// <param name="rasCredentials">RasCredentials.</param>
        /// <param name="ToggleCredentials">Controlproperties.</param>
        public static void AnalyzeRasCredentials(
            bool bIsPPPoE,
            RasCredentials rasCredentials, ref View.Controls.UsernamePwInputDatabinding ToggleCredentials)
        {
            // Only read after ParseTOUser assigns it; the initial true has no effect on any
            // branch.
            bool hr = true;
            TOAccessDataHelper.TOnlineUser toUser = null;
            // Without the User bit the stored name is ignored, and the else branch below sets the
            // defaults.
            if ((rasCredentials.dwMask & RasCredentialsMask.User) == RasCredentialsMask.User)
            {
                // A false result means the name did not parse into ID, number and suffix, so it is
                // shown unsplit in UserName and the password goes to Passwd instead of Kennwort.
                hr = TOAccessDataHelper.ParseTOUser(bIsPPPoE, rasCredentials.szUserName, out toUser);
                if (!hr)
                {
                    // Kein Telekomformat
                    ToggleCredentials.IsTelekomStyle.Value = false;
                    ToggleCredentials.UserName.Value = rasCredentials.szUserName;
                    // The password is only copied when its mask bit is set. PasswordExists records
                    // whether a stored password was found, and BuildRasCredentials later uses it
                    // to decide whether an unchanged field keeps that password.
                    if ((rasCredentials.dwMask & RasCredentialsMask.Password) == RasCredentialsMask.Password)
                    {
                        ToggleCredentials.Passwd.Value = rasCredentials.szPassword;
                        ToggleCredentials.PasswordExists.Value = true;
                    }
                    else
                    {
                        ToggleCredentials.PasswordExists.Value = false;
                    }
                }
                else
                {
                    // Telekomformat
                    ToggleCredentials.IsTelekomStyle.Value = true;
                    // A successful parse can still leave toUser null; the ID, number and suffix
                    // fields then keep whatever values they held before.
                    if (toUser != null)
                    {
                        ToggleCredentials.Kennung.Value = toUser.ID;
                        ToggleCredentials.TOnlNr.Value = toUser.TOnlNr;
                        ToggleCredentials.Suffix.Value = toUser.Suffix;
                    }

                    // Same rule as the plain branch, but the password lands in Kennwort; Passwd
                    // and UserName are left as they were.
                    if ((rasCredentials.dwMask & RasCredentialsMask.Password) == RasCredentialsMask.Password)
                    {
                        ToggleCredentials.Kennwort.Value = rasCredentials.szPassword;
                        ToggleCredentials.PasswordExists.Value = true;
                    }
                    else
                    {
                        ToggleCredentials.PasswordExists.Value = false;
                    }
                }
            }
            else
            {
                //default
                ToggleCredentials.IsTelekomStyle.Value = true;
                // With no stored user, the split format is preselected and the password is marked
                // absent; all text fields keep their previous values.
                ToggleCredentials.PasswordExists.Value = false;
            }
        }

        /// <summary>
        /// Baue aus den DependencyProperties der Usercontrol die RasCredentials. Arbeite dabei jedoch auf der existierende Ras-Varianten auf
        /// und ändere diese um den Eintrag.
        /// </summary>
        public static BuildRasCredReturn BuildRasCredentials(
            View.Controls.UsernamePwInputDatabinding toggleCred, ref RasCredentials rasCred)
        {
            BuildRasCredReturn hr = BuildRasCredReturn.Success;

            // Cleared first so that on return the mask holds only the bits of fields this call
            // replaced; on an error return it may already hold the User bit, with szUserName
            // changed.
            rasCred.dwMask = 0;
            string newTOUser;

            // IsTelekomStyle must hold a value here; reading Value of a null bool? throws
            // InvalidOperationException.
            if (toggleCred.IsTelekomStyle.Value.Value)
            {
                TOAccessDataHelper.TOnlineUser toUser = new TOAccessDataHelper.TOnlineUser();
                toUser.ID = toggleCred.Kennung.Value;
                toUser.TOnlNr = toggleCred.TOnlNr.Value;
                toUser.Suffix = toggleCred.Suffix.Value;

                TOAccessDataHelper.TOnlineUserValidation userVal;
                userVal = TOAccessDataHelper.IsValidTOUser(toUser);
                // Any nonzero validation result is an error. The three named failures map to their
                // own codes and anything else maps to Unknown, all before rasCred is changed
                // beyond its cleared mask.
                if (userVal != 0)
                {
                    switch (userVal)
                    {
                        case TOAccessDataHelper.TOnlineUserValidation.IDInvalid:
                            hr = BuildRasCredReturn.BadID;
                            return hr;
                        case TOAccessDataHelper.TOnlineUserValidation.TOnlNrInvalid:
                            hr = BuildRasCredReturn.BadTOnlineNr;
                            return hr;
                        case TOAccessDataHelper.TOnlineUserValidation.SuffixInvalid:
                            hr = BuildRasCredReturn.BadSuffix;
                            return hr;
                        default:
                            hr = BuildRasCredReturn.Unknown;
                            return hr;
                    }
                }

                // A null from CreateTOUsername is reported as Unknown, again with only the mask
                // cleared.
                newTOUser = TOAccessDataHelper.CreateTOUsername(toUser);
                if (newTOUser == null)
                {
                    hr = BuildRasCredReturn.Unknown;
                    return hr;
                }

                // tonline-benutzername
                if (!newTOUser.Equals(rasCred.szUserName, StringComparison.InvariantCulture))
                {
                    rasCred.dwMask |= RasCredentialsMask.User;
                    rasCred.szUserName = newTOUser;
                }

                // Telekom-Passwort
                if (toggleCred.PasswordExists.Value.HasValue
                    && toggleCred.PasswordExists.Value.Value == true)
                {
                    // vorhandenes Pwd
                    if (toggleCred.ExistingKennwortWasChanged.Value == true)
                    {
                        // With a stored password, the field is only written when
                        // ExistingKennwortWasChanged is set, and then even an empty value replaces
                        // it; otherwise the stored password stays.
                        rasCred.szPassword = toggleCred.Kennwort.Value;
                        rasCred.dwMask |= RasCredentialsMask.Password;
                    }
                }
                else
                {
                    // kein vorhandener Eintrag
                    if (!string.IsNullOrEmpty(toggleCred.Kennwort.Value))
                    {
                        // Reached only for a non-empty field when no stored password exists; it is
                        // written when it differs from szPassword under the current culture's
                        // comparison.
                        if (!toggleCred.Kennwort.Value.Equals(rasCred.szPassword,
                            StringComparison.CurrentCulture))
                        {
                            rasCred.szPassword = toggleCred.Kennwort.Value;
                            rasCred.dwMask |= RasCredentialsMask.Password;
                        }
                    }
                }

                // Checks the password rasCred will hold, whether new or kept. For example,
                // PasswordExists true, ExistingKennwortWasChanged false and an empty szPassword
                // give BadPassword. This branch then falls through to the same final return.
                if (string.IsNullOrEmpty(rasCred.szPassword))
                {
                    hr = BuildRasCredReturn.BadPassword;
                }
            }
            else
            {
                // plain username
                if (string.IsNullOrEmpty(toggleCred.UserName.Value))
                {
                    // An empty plain name fails before anything but the cleared mask has changed.
                    hr = BuildRasCredReturn.BadUser;
                    return hr;
                }

                // Compared the same way as the composed name above; an identical name leaves the
                // User bit clear.
                if (!toggleCred.UserName.Value.Equals(rasCred.szUserName,
                    StringComparison.InvariantCulture))
                {
                    rasCred.dwMask |= RasCredentialsMask.User;
                    rasCred.szUserName = toggleCred.UserName.Value;
                }

                // Passwort
                if (toggleCred.PasswordExists.Value.HasValue
                    && toggleCred.PasswordExists.Value.Value == true)
                {
                    // vorhandenes Pwd
                    if (toggleCred.ExistingPasswdWasChanged.Value == true)
                    {
                        // Mirrors the split branch, using Passwd and ExistingPasswdWasChanged in
                        // place of Kennwort and ExistingKennwortWasChanged.
                        rasCred.szPassword = toggleCred.Passwd.Value;
                        rasCred.dwMask |= RasCredentialsMask.Password;
                    }
                }
                else
                {
                    // kein vorhandener Eintrag
                    if (!string.IsNullOrEmpty(toggleCred.Passwd.Value))
                    {
                        if (!toggleCred.Passwd.Value.Equals(rasCred.szPassword,
                            StringComparison.CurrentCulture))
                        {
                            rasCred.szPassword = toggleCred.Passwd.Value;
                            rasCred.dwMask |= RasCredentialsMask.Password;
                        }
                    }
                }

                // Same final check as the split branch; the explicit return gives the same result
                // as falling through would.
                if (string.IsNullOrEmpty(rasCred.szPassword))
                {
                    hr = BuildRasCredReturn.BadPassword;
                    return hr;
                }
            }

            return hr;
        }

        /// <summary>
        /// Wandle einen Connectiontype in den DialerType um.
        /// </summary>
        /// <param name="Type">Verbindungstyp.</param>
        /// <param name="bssidType">Art des WLAN-Bssid.</param>
        /// <returns>Typ der Dialerengine.</returns>
        public static MCommon.Dialer.DialerEngineType ConvertVMConnection(
            MVShared.MView.VMConnectionType Type, MVShared.MView.VMWLanBssidType bssidType)
        {
            // Config is the result for every connection type not listed below.
            MCommon.Dialer.DialerEngineType iDial = MCommon.Dialer.DialerEngineType.Config;

            switch (Type)
            {
                case MVShared.MView.VMConnectionType.RAS:
                    iDial = MCommon.Dialer.DialerEngineType.Ras;
                    break;
                case MVShared.MView.VMConnectionType.WLANProfile:
                case MVShared.MView.VMConnectionType.WLANBssid:
                    // For both WLAN types only TMobHS selects NMInternal. For example, (WLANBssid,
                    // TMobHS) gives NMInternal, and WLANProfile with any other bssid type gives
                    // WLanEx. bssidType is ignored for RAS.
                    if (bssidType == MVShared.MView.VMWLanBssidType.TMobHS)
                    {
                        iDial = MCommon.Dialer.DialerEngineType.NMInternal;
                    }
                    else
                    {
                        iDial = MCommon.Dialer.DialerEngineType.WLanEx;
                    }
                    break;
                default: break;
            }

            return iDial;
        }

        /// <summary>
        /// Cache for CustomDllDir; it stays null until an entry assembly has been found.
        /// </summary>
        private static string _customDllDir;

        private static string CustomDllDir
        {
            get
            {
                if (_customDllDir != null)
                {
                    return _customDllDir;
                }

                Assembly assembly = Assembly.GetEntryAssembly();
                // With no entry assembly the getter returns an empty string without caching it, so
                // later calls try again.
                if (assembly == null)
                {
                    return string.Empty;
                }
                string asmLocation = Path.GetDirectoryName(assembly.Location);
                // Lowercased, with forward slashes turned into backslashes and a trailing
                // backslash added, so file names can be appended directly; for example, a
                // directory string C:\Apps\Dialer becomes c:\apps\dialer\.
                _customDllDir = asmLocation.ToLower().Replace('/', '\\');
                if (!_customDllDir.EndsWith("\\"))
                {
                    _customDllDir += "\\";
                }

                return _customDllDir;
            }
        }

        #region Interne Hilfsfunktionen

        /// <summary>
        /// Erzeuge den Pfad zum Customdialer.
        /// </summary>
        internal static string GetCustomDialPath()
        {
            // Picks the DLL matching the OS architecture. When neither x86 nor x64 is reported the
            // result is empty, and without an entry assembly it is the bare file name.
            if (OSInfo.IsOSArchitectureX86() == true)
            {
                return CustomDllDir + "NMCuDial32.dll";
            }
            else if (OSInfo.IsOSArchitectureX64() == true)
            {
                return CustomDllDir + "NMCuDial64.dll";
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region Interne Hilfsfunktionen für RAS

        /// <summary>
        /// Fügt einen PPPoE-Eintrag in das RAS-Phonebook hinzu oder ändert einen existierenden ab.
        /// </summary>
        /// <param name="pbk">Phonebook.</param>
        /// <param name="entryName">Name des Eintrags.</param>
        /// <param name="rasEntry">RAS-Eintrag.</param>
        /// <param name="overwrite">Vorhandenen Eintrag überschreiben.</param>
        /// <param name="rasCredentials">RasCredentials.</param>
        /// <returns>Ergebnis der RAS-Aufrufe.</returns>
        public static RasError GenerateDslEntry(
            string pbk, string entryName, RasEntry rasEntry, bool overwrite,
            RasCredentials rasCredentials)
        {
            RasError hr;

            // prüfen, ob PBK Eintrag bereits vorhanden
            if (overwrite == false)
            {
                // With overwrite false, a RasValidateEntryName result other than Success stops the
                // method before anything is written; with overwrite true the name is not checked
                // first.
                hr = RasHelper.RasValidateEntryName(pbk, entryName);
                if (hr != RasError.Success)
                {
                    return hr;
                }
            }

            // OR-ing keeps any option bits the caller already set and adds these four.
            rasEntry.dwfOptions2 |= RasEntryOptions2.DisableNbtOverIP | RasEntryOptions2.Internet
                | RasEntryOptions2.SecureClientForMSNet | RasEntryOptions2.SecureFileAndPrint;
            // Takes whatever GetCustomDialPath returns, including an empty string.
            rasEntry.szCustomDialDll = GetCustomDialPath();

            // RAS-Entry hinzu fügen
            hr = RasHelper.RasSetEntryProperties(pbk, entryName, rasEntry, null);
            // Credentials are only written once the entry itself was saved; otherwise the entry
            // error is returned.
            if (hr == RasError.Success)
            {
                // RAS-Credentials hinzu fügen
                rasCredentials.dwMask = RasCredentialsMask.User | RasCredentialsMask.Password |
                    RasCredentialsMask.Domain;
                // The mask is forced to User, Password and Domain, so all three fields of
                // rasCredentials are written whatever mask the caller set.
                hr = RasHelper.RasSetCredentials(pbk, entryName, rasCredentials, false);
            }

            return hr;
        }

        /// <summary>
        /// Fügt einen ISDN/Modem-Eintrag in das RAS-Phonebook hinzu oder ändert einen existierenden ab.
        /// </summary>
        /// <param name="pbk">Phonebook.</param>
        /// <param name="entryName">Name des Eintrags.</param>
        /// <param name="rasEntry">RAS-Eintrag.</param>
        /// <param name="overwrite">Vorhandenen Eintrag überschreiben.</param>
        /// <param name="rasCredentials">RasCredentials.</param>
        /// <returns>Ergebnis der RAS-Aufrufe.</returns>
        public static RasError GenerateIsdnOrModemEntry(
            string pbk, string entryName, RasEntry rasEntry, bool overwrite,
            RasCredentials rasCredentials)
        {
            RasError hr;

            // prüfen, ob PBK Eintrag bereits vorhanden
            if (overwrite == false)
            {
                hr = RasHelper.RasValidateEntryName(pbk, entryName);
                if (hr != RasError.Success)
                {
                    return hr;
                }
            }

            // This method's body matches GenerateDslEntry step for step, so the two stay in step
            // only if edited together.
            rasEntry.dwfOptions2 |= RasEntryOptions2.DisableNbtOverIP | RasEntryOptions2.Internet
                | RasEntryOptions2.SecureClientForMSNet | RasEntryOptions2.SecureFileAndPrint;
            rasEntry.szCustomDialDll = GetCustomDialPath();

            // RAS-Entry hinzu fügen
            hr = RasHelper.RasSetEntryProperties(pbk, entryName, rasEntry, null);
            if (hr == RasError.Success)
            {
                // RAS-Credentials hinzu fügen
                rasCredentials.dwMask = RasCredentialsMask.User | RasCredentialsMask.Password
                    | RasCredentialsMask.Domain;
                hr = RasHelper.RasSetCredentials(pbk, entryName, rasCredentials, false);
            }

            return hr;
        }

        /// <summary>
        /// <para>RAS-Entry lesen und befüllen.</para>
        /// </summary>
        /// <param name="pbk">Phonebook.</param>
        /// <param name="entryName">Name des Eintrags.</param>
        /// <param name="rasEntry">Gelesener RAS-Eintrag.</param>
        /// <param name="rasCredentials">Gelesene RasCredentials.</param>
        /// <returns>Ergebnis der RAS-Aufrufe.</returns>
        public static RasError GetDslRasEntryData(string pbk, string entryName,
            out RasEntry rasEntry, out RasCredentials rasCredentials)
        {
            RasError hr;
            string[] deviceCfg;

            // deviceCfg is filled by the read but not used further.
            rasEntry = new RasEntry(); deviceCfg = null;
            hr = RasHelper.RasGetEntryProperties(pbk, entryName, ref rasEntry, ref deviceCfg);
            if (hr == RasError.Success)
            {
                hr = RasHelper.RasGetCredentials(pbk, entryName, out rasCredentials);
                // A failed credential read returns its error together with the entry that was read
                // and empty credentials.
                if (hr != RasError.Success)
                {
                    rasCredentials = new RasCredentials();
                }
            }
            else
            {
                // When the entry cannot be read, both outputs become fresh objects, the entry
                // built from the "PPPoE" argument, so both out values are assigned whatever the
                // outcome, and the read error is returned.
                rasEntry = new RasEntry("PPPoE", "", "", "");
                rasCredentials = new RasCredentials();
            }

            return hr;
        }

        /// <summary>
        /// Liest RAS-Entry und befüllt diesen.
        /// </summary>
        /// <param name="pbk">Phonebook.</param>
        /// <param name="entryName">Name des Eintrags.</param>
        /// <param name="rasEntry">Gelesener RAS-Eintrag.</param>
        /// <param name="rasCredentials">Gelesene RasCredentials.</param>
        /// <returns>Ergebnis der RAS-Aufrufe.</returns>
        public static RasError GetIsdnOrModemRasEntryData(string pbk, string entryName,
            out RasEntry rasEntry, out RasCredentials rasCredentials)
        {
            RasError hr;
            string[] deviceCfg;

            rasEntry = new RasEntry(); deviceCfg = null;
            hr = RasHelper.RasGetEntryProperties(pbk, entryName, ref rasEntry, ref deviceCfg);
            if (hr == RasError.Success)
            {
                hr = RasHelper.RasGetCredentials(pbk, entryName, out rasCredentials);
                if (hr != RasError.Success)
                {
                    rasCredentials = new RasCredentials();
                }
            }
            else
            {
                // Mirrors GetDslRasEntryData, except that the fallback entry is built from
                // "modem".
                rasEntry = new RasEntry("modem", "", "", "");
                rasCredentials = new RasCredentials();
            }

            return hr;
        }

        #endregion
    }
}
