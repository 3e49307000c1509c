/*
 * Reads, creates and updates dial-up (RAS) phonebook entries for a connection wizard, and shows
 * every failure to the user in a message box owned by ParentWindow. The two reader methods reset
 * the cached state, load an ISDN/modem or PPPoE entry with its credentials, and keep the entry and
 * its profile name in private fields. SaveProfileWithErrorMsg then uses that cache: with a cached
 * entry it renames it if needed and updates it, and without one it builds a new entry. After a
 * successful save it can also set or remove the entry as the Internet default connection and
 * adjust the autodial option.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Ras;
using MVShared;
using MVShared.MView;
using MVShared.View.Controls;
using WizConnectionNS.Shared;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// One instance carries the state of one edited entry from a read to the following saves.
    /// Calling a reader first turns a save into an update of that entry; without a successful read,
    /// a save creates a new entry.
    /// </summary>
    public class VMLRasHelper
    {
        //-------------------------------------------------------------------------------------------------

        private RasEntry? _RasEntry;
        /// <summary>
        /// Filled through the out parameter of the readers and overwritten through ref by
        /// BuildRasCredentials on each save; ResetPrivateData does not clear it.
        /// </summary>
        private RasCredentials _RasCredentials;
        /// <summary>
        /// Name under which the cached entry currently exists on the system; a save with a
        /// different name renames from this one. Empty means there is no stored name to rename
        /// from.
        /// </summary>
        private String _ReadProfileName;

        //-------------------------------------------------------------------------------------------------

        public Window ParentWindow { get; set; }

        //-------------------------------------------------------------------------------------------------

        private void ResetPrivateData()
        {
            // Only the entry cache and its name are cleared; _RasCredentials and ParentWindow keep
            // their values.
            _RasEntry = null;
            _ReadProfileName = String.Empty;
        }

        //-------------------------------------------------------------------------------------------------

        public VMLRasHelper()
        {
            // Only GetRasDevicesWithErrorMsg checks this for null before showing a message; the
            // other methods pass it to MessageBox.Show without a check.
            ParentWindow = null;
            ResetPrivateData();
        }

        //-------------------------------------------------------------------------------------------------

        internal VMDRasDev[] GetRasDevicesWithErrorMsg(RasDeviceTypeMask deviceTypeMask, RasDeviceNameFilterOption deviceNameFilterOption)
        {
            // Each device reported by the enumeration is wrapped in a VMDRasDev view-model filled
            // from its RasDevInfo.
            List<VMDRasDev> List = new List<VMDRasDev>();

            RasDevInfo[] RasDevList;
            RasError RetRasEnumDevices = RasHelper.RasEnumDevicesEx(deviceTypeMask, deviceNameFilterOption, out RasDevList);
            // A failed enumeration adds nothing, so it ends in the same empty-list path as finding
            // no devices.
            if (RetRasEnumDevices == RasError.SUCCESS)
            {
                foreach (RasDevInfo RasDev in RasDevList)
                {
                    VMDRasDev VMD = new VMDRasDev();
                    VMD.FillFromRasDevInfo(RasDev);
                    List.Add(VMD);
                }
            }

            // When there are no devices the method returns null, not an empty array, so callers
            // must test for null. The error message appears only when ParentWindow is set.
            if (List.Count == 0)
            {
                if (ParentWindow != null)
                {
                    string Msg = String.Format("Fehler: Es wurde kein geeignetes Gerät erkannt.\n" +
                                               "\n"+
                                               "Installieren Sie einen Gerätetreiber nach den Anweisungen, die Sie im Handbuch oder den Informationen zum jeweiligen Gerät (z.B. Modem oder ISDN-Karte) finden können.");
                    DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                return null;
            }

            return List.ToArray();
        }

        //-------------------------------------------------------------------------------------------------

        internal RasError GetIsdnOrModemRasEntryWithErrorMsg(String ProfileName, out VMDRasDev RasDevSel, out String DialNumber, ref UsernamePwInputDatabinding InOutCredentials)
        {
            // Resetting first means that a failed read leaves the cache empty, so a later save
            // creates a new entry instead of updating an old one.
            ResetPrivateData();
            // RasDevSel must be assigned as an out parameter; on failure the caller receives this
            // blank instance.
            RasDevSel = new VMDRasDev();

            RasEntry lRasEntry;
            RasError RasGetError = DialerHelper.GetIsdnOrModemRasEntryData(null, ProfileName, out lRasEntry, out _RasCredentials);
            if (RasGetError != RasError.SUCCESS)
            {
                string Msg = String.Format("Die Eigenschaften der Einwahlverbindung können nicht gelesen werden.\n Fehlercode {0}", RasGetError);
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                // DialNumber is an out parameter, so it gets an empty string on the error path
                // before returning.
                DialNumber = String.Empty;
                return RasGetError;
            }


            // The entry and the name are cached only after a successful read; a later save
            // compares its name against _ReadProfileName to decide on a rename.
            _ReadProfileName = ProfileName;
            _RasEntry = lRasEntry;

            RasDevSel.DeviceName.Value = lRasEntry.szDeviceName;
            RasDevSel.DeviceType.Value = lRasEntry.szDeviceType;
            DialNumber = lRasEntry.szLocalPhoneNumber;
            // The cached credentials are copied into the caller's binding. This reader passes
            // false as the first argument, while the PPPoE reader passes true.
            DialerHelper.AnalyzeRasCredentials(false, _RasCredentials, ref InOutCredentials);
            // Reaching this line means RasGetError is SUCCESS.
            return RasGetError;
        }

        //-------------------------------------------------------------------------------------------------

        internal RasError GetPPPoERasEntryWithErrorMsg(String ProfileName, out VMDRasDev RasDevSel, ref UsernamePwInputDatabinding InOutCredentials)
        {
            // Same order as the ISDN/modem reader: reset, read, and cache only on success. This
            // variant returns no dial number.
            ResetPrivateData();
            RasDevSel = new VMDRasDev();

            RasEntry lRasEntry;
            RasError RasGetError = DialerHelper.GetDslRasEntryData(null, ProfileName, out lRasEntry, out _RasCredentials);
            if (RasGetError != RasError.SUCCESS)
            {
                string Msg = string.Format("Die Eigenschaften der Einwahlverbindung können nicht ermittelt werden.\n\n(Fehlercode {0})", RasGetError);
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                return RasGetError;
            }

            _ReadProfileName = ProfileName;
            _RasEntry = lRasEntry;

            RasDevSel.DeviceName.Value = lRasEntry.szDeviceName;
            RasDevSel.DeviceType.Value = lRasEntry.szDeviceType;
            // Unlike the ISDN/modem reader, true is passed here when the credentials are copied
            // into the binding.
            DialerHelper.AnalyzeRasCredentials(true, _RasCredentials, ref InOutCredentials);
            return RasGetError;
        }

        //-------------------------------------------------------------------------------------------------

        internal bool CheckRasEntry4AutoConnect(String ProfileName)
        {
            // The result is true only when an autoconnect entry is reported and its name equals
            // ProfileName. String.Compare here is case-sensitive and culture-sensitive, so "Dsl"
            // does not match "DSL".
            bool IsAutoConnect = false;

            string AutoConnectProfileName;
            if (RasHelper.CheckGetAutoConnectRasEntry(out AutoConnectProfileName))
            {
                if (String.Compare(ProfileName, AutoConnectProfileName) == 0)
                {
                    IsAutoConnect = true;
                }
            }

            return IsAutoConnect;
        }

        //-------------------------------------------------------------------------------------------------

        internal WizConnectionResult SaveProfileWithErrorMsg(
            String EntryName, VMDRasDev RasDevSel, bool? autoConnect, UsernamePwInputDatabinding InOutCredentials,
            ref bool RASOverrideCheck_Omit, out VMDPageCnfRAS.ErrorCode reasonCode)
        {
            // Forwards an empty dial number. That is enough for PPPoE devices, but for other
            // device types the empty number later triggers the missing-dial-number error.
            return SaveProfileWithErrorMsg(EntryName, RasDevSel, string.Empty, autoConnect, InOutCredentials, ref RASOverrideCheck_Omit, out reasonCode);
        }

        /// <summary>
        /// The order of steps is: validate credentials, rename or update/create the cached entry,
        /// generate the system entry by device type, and after success apply the autoconnect
        /// settings. Every failure shows a message, sets reasonCode and returns Error.
        /// </summary>
        internal WizConnectionResult SaveProfileWithErrorMsg(
            String EntryName, VMDRasDev RasDevSel, String DialNumber, bool? autoConnect, UsernamePwInputDatabinding InOutCredentials,
            ref bool RASOverrideCheck_Omit, out VMDPageCnfRAS.ErrorCode reasonCode)
        {
            var resultCode = WizConnectionResult.Ok;
            // If nothing fails, reasonCode stays undefined and the result stays Ok.
            reasonCode = VMDPageCnfRAS.ErrorCode.undefined;
            RasError RetRasGenerate;

            // Credentials are checked and built into _RasCredentials before anything on the system
            // changes, so invalid input stops the save without a rename or a write.
            DialerHelper.BuildRasCredReturn BuildRasCredRet
                = DialerHelper.BuildRasCredentials(InOutCredentials, ref _RasCredentials);
            if (BuildRasCredRet != DialerHelper.BuildRasCredReturn.Ok)
            {
                string Msg = "";
                // Each validation result gets its own message, and the default covers any other
                // failing result. All of them report CredentialsMissing as the reason.
                switch (BuildRasCredRet)
                {
                    case DialerHelper.BuildRasCredReturn.WrongConnectionId:
                        Msg = string.Format("Bitte geben Sie eine gültige Anschlusskennung ein.\n\n" +
                            "Sie muss aus genau 12 Ziffern bestehen.");
                        break;

                    case DialerHelper.BuildRasCredReturn.WrongAccessNoNot:
                        Msg = string.Format("Bitte geben Sie eine gültige Zugangsnummer (ehem. T-Online Nummer) ein.\n\n" +
                            "Diese muss zwischen 1 und 12 Zeichen lang sein und darf nur aus Ziffern bestehen.");
                        break;

                    case DialerHelper.BuildRasCredReturn.WrongSharedSubsNr:
                        Msg = string.Format("Bitte geben Sie eine gültige Mitbenutzernummer ein.\n\n" +
                            "Diese muss zwischen 1 und 4 Zeichen lang sein und darf nur aus Ziffern bestehen.");
                        break;

                    case DialerHelper.BuildRasCredReturn.UserNameMissing:
                        Msg = string.Format("Zum Einrichten einer Einwahlverbindung werden die vollständigen Zugangsdaten benötigt.\n\n" +
                            "Bitte geben Sie einen Benutzernamen an.");
                        break;

                    case DialerHelper.BuildRasCredReturn.PasswordMissing:
                        Msg = string.Format("Zum Einrichten einer Einwahlverbindung werden die vollständigen Zugangsdaten benötigt.\n\n" +
                            "Bitte geben Sie das persönliche Kennwort ein. Ihr persönliches Kennwort finden " +
                            "Sie in den Zugangsdaten, die Sie per Post erhalten haben.");
                        break;

                    default:
                        Msg = string.Format("Zum Einrichten einer Einwahlverbindung werden die vollständigen Zugangsdaten benötigt.\n\n" +
                            "Bitte füllen Sie alle Felder mit ihren Zugangsdaten aus.");
                        break;
                }
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                reasonCode = VMDPageCnfRAS.ErrorCode.CredentialsMissing;
                return WizConnectionResult.Error;
            }

            // Records whether this call created the cache, so that the failure paths below can
            // discard a cache that was never saved.
            bool FirstGenerate = false;
            if (_RasEntry != null)
            {
                // A rename happens only when a name was read and differs from EntryName. Example:
                // read "A", save as "B": "A" is renamed to "B" and _ReadProfileName becomes "B",
                // so a second save as "B" skips the rename.
                if (!string.IsNullOrEmpty(_ReadProfileName) && (_ReadProfileName != EntryName))
                {
                    RetRasGenerate = RasHelper.RasRenameEntry(null, _ReadProfileName, EntryName);
                    if (RetRasGenerate != RasError.SUCCESS)
                    {
                        string Msg;
                        // A blank or invalid name gets the message explaining the naming rules;
                        // other errors get a generic message with the code. Both report
                        // EntryRenameFailed.
                        if (RetRasGenerate == RasError.InvalidNameBlank)
                        {
                            Msg = string.Format(
                                "Der gewünschte Name der Einwahlverbindung kann nicht verwendet werden.\n\n" +
                                "Der Name darf nicht leer sein, nicht mit einem Punkt beginnen und keines der folgenden Zeichen enthalten: | > < ? * \\ / :"
                                );
                        }
                        else
                        {
                            Msg = string.Format(
                                "Die Einwahlverbindung konnte nicht umbenannt werden.\n\n" +
                                "Prüfen Sie Ihre Einstellungen und versuchen Sie es erneut.\n\n" +
                                "Fehlercode {0}", RetRasGenerate);
                        }
                        DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                        reasonCode = VMDPageCnfRAS.ErrorCode.EntryRenameFailed;
                        return WizConnectionResult.Error;
                    }

                    _ReadProfileName = EntryName;
                }
                // RasEntry is a value type held in a Nullable, so the code copies the value,
                // changes the copy and assigns it back. Writing through _RasEntry.Value directly
                // is not possible.
                var tmp = _RasEntry.Value;
                tmp.szDeviceType = RasDevSel.DeviceType.Value;
                tmp.szDeviceName = RasDevSel.DeviceName.Value;
                // The stored dial number is always replaced, even with the empty string passed by
                // the shorter overload.
                tmp.szLocalPhoneNumber =  DialNumber;
                _RasEntry = tmp;
            }
            else
            {
                // With no cache, a new entry is built from the selected device and dial number,
                // with an empty string as the fourth argument.
                _RasEntry = new RasEntry(RasDevSel.DeviceType.Value, RasDevSel.DeviceName.Value, DialNumber, string.Empty);

                FirstGenerate = true;
            }

            RetRasGenerate = RasError.SUCCESS;

            var tmpRasEntry = _RasEntry.Value;

            // The device type string alone decides between the PPPoE generator and the ISDN/modem
            // generator.
            bool IsPPPOEType = RasHelper.RasIsPppoeType(RasDevSel.DeviceType.Value);
            if (IsPPPOEType)
            {
                // RASOverrideCheck_Omit is passed in by value here; the method changes the
                // caller's flag only in the error branches below.
                RetRasGenerate = DialerHelper.GenerateDslEntry(null, EntryName, tmpRasEntry, RASOverrideCheck_Omit, _RasCredentials);
            }
            else
            {   // ISDN or Modem
                // A dial number is required only for ISDN/modem entries. The check runs after the
                // cache has already been updated with the new device data.
                if (string.IsNullOrEmpty(tmpRasEntry.szLocalPhoneNumber))
                {
                    string Msg = string.Format("Zum Einrichten einer Einwahlverbindung werden die vollständigen Zugangsdaten benötigt.\n\n" +
                        "Bitte geben Sie eine Anwahlnummer an.");
                    DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                    reasonCode = VMDPageCnfRAS.ErrorCode.CredentialsMissing;
                    return WizConnectionResult.Error;
                }

                RetRasGenerate = DialerHelper.GenerateIsdnOrModemEntry(null, EntryName, tmpRasEntry, RASOverrideCheck_Omit, _RasCredentials);
            }

            // On a name clash during first creation, the cache is cleared so the next attempt
            // creates again. When an existing entry was updated, the flag is set to true, and the
            // caller passes it into the next save.
            if (RetRasGenerate == RasError.AlreadyExists)
            {
                var Msg = string.Format(
                    "Der gewünschte Name der Einwahlverbindung kann nicht verwendet werden.\n\n" +
                    "Es existiert bereits ein Eintrag mit gleichem Namen.");
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                reasonCode = VMDPageCnfRAS.ErrorCode.NoRenameAllowed;
                resultCode = WizConnectionResult.Error;
                if(FirstGenerate)
                {
                    ResetPrivateData();
                }
                else
                {
                    RASOverrideCheck_Omit = true;
                }
            }
            else if (RetRasGenerate == RasError.InvalidNameBlank)
            {
                var Msg = string.Format(
                    "Der gewünschte Name der Einwahlverbindung kann nicht verwendet werden.\n\n" +
                    "Der Name darf nicht leer sein, nicht mit einem Punkt beginnen und keines der folgenden Zeichen enthalten: | > < ? * \\ / :");
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                reasonCode = VMDPageCnfRAS.ErrorCode.EntryRenameFailed;
                resultCode = WizConnectionResult.Error;
            }
            else if (RetRasGenerate == RasError.SUCCESS)
            {
                // The entry now exists under EntryName, so a later save renames it from here.
                _ReadProfileName = EntryName;
                reasonCode = VMDPageCnfRAS.ErrorCode.undefined;
                // A null autoConnect leaves the Internet options untouched; true registers
                // EntryName as the default connection and false removes the default.
                if (autoConnect != null)
                {
                    // The Windows XP check result is passed to both registry helpers.
                    bool IsXP = OSInfo.IsOSWinXP();
                    RegistryError regEr;
                    if ((autoConnect == true))
                    {
                        regEr = RasHelper.InetSetDefaultConnection(IsXP, EntryName);
                    }
                    else
                    {
                        regEr = RasHelper.InetRemoveDefaultConnection(IsXP);
                    }
                    // The entry itself is already saved and _ReadProfileName has been updated, so
                    // after this error a retry updates the entry instead of creating it.
                    if (regEr != RegistryError.OK)
                    {
                        string Msg = string.Format("Das {0} der Einwahlverbindung in den Internetoptionen\n\n" +
                            "zum \"Verbindungsaufbau bei Bedarf\" ist gescheitert.\nFehlercode {1}", ((autoConnect == true) ? "Eintragen" : "Entfernen"), regEr);

                        DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                        RASOverrideCheck_Omit = true;
                        reasonCode = VMDPageCnfRAS.ErrorCode.InetSetDefaultConnectionFailed;
                        resultCode = WizConnectionResult.Error;
                    }
                    else
                    {
                        InetAutodialOptions AutodialOption;
                        regEr = RasHelper.InetGetCUAutodialEnabled(out AutodialOption);
                        if (regEr == RegistryError.OK)
                        {
                            // Autodial is written only when it disagrees with the choice. Example:
                            // autoConnect true with ONLY or ALWAYS writes nothing, and with NEVER
                            // it writes ONLY; autoConnect false with anything other than NEVER
                            // writes NEVER.
                            if (((autoConnect == true) && (AutodialOption != InetAutodialOptions.ONLY)
                                && (AutodialOption != InetAutodialOptions.ALWAYS))
                                ||
                                ((autoConnect == false) && (AutodialOption != InetAutodialOptions.NEVER)))
                            {
                                regEr = RasHelper.InetSetCUAutodialEnabled((autoConnect == true) ? InetAutodialOptions.ONLY : InetAutodialOptions.NEVER);
                                if (regEr != RegistryError.OK)
                                {
                                    string Msg = string.Format("Nach dem  {0} dieser Einwahlverbindung in den Internetoptionen\n\n" +
                                        "ist das {0} weiterer Systemparameter gescheitert.\nFehlercode {1}",
                                        ((autoConnect == true) ? "Eintragen" : "Entfernen"), regEr);

                                    DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                                    RASOverrideCheck_Omit = true;
                                    reasonCode = VMDPageCnfRAS.ErrorCode.InetAutodialSettingsWriteError;
                                    resultCode = WizConnectionResult.Error;
                                }
                            }
                        }
                        else
                        {
                            string Msg = string.Format("Nach dem {0} dieser Einwahlverbindung in den Internetoptionen\n\n" +
                                        "ist das Überprüfen weiterer Systemparameter gescheitert.\nFehlercode {1}",
                                        ((autoConnect == true) ? "Eintragen" : "Entfernen"), regEr);

                            DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                            RASOverrideCheck_Omit = true;
                            reasonCode = VMDPageCnfRAS.ErrorCode.InetAutodialSettingsReadError;
                            resultCode = WizConnectionResult.Error;
                        }
                    }
                }
            }
            else
            {
                // Any other generator error ends here. If this call created the cache, the cache
                // is cleared so the failed entry is not treated as existing on the next save.
                string Msg = string.Format(
                    "Die Einwahlverbindung konnte nicht eingerichtet werden.\n\n" +
                    "Prüfen Sie Ihre Einstellungen und versuchen Sie es erneut.\n\n" +
                    "Fehlercode {0}", RetRasGenerate);
                DlgManagerNS.MessageBox.Show(ParentWindow, "Verbindungsassistent", Msg, MessageBoxButton.OK, MessageBoxImage.Error);
                RASOverrideCheck_Omit = true;
                reasonCode = VMDPageCnfRAS.ErrorCode.EntryNotSaved;
                resultCode = WizConnectionResult.Error;
                if (FirstGenerate)
                {
                    ResetPrivateData();
                }
            }

            // The result is Ok only if no branch above set Error. Error results still return here
            // after the registry steps, because those branches only set the codes.
            return resultCode;
        }
        //-------------------------------------------------------------------------------------------------
    }
}
