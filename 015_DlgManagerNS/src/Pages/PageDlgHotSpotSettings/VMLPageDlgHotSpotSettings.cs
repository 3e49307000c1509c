using System;
using System.Collections.Generic;
using System.Windows;
using MCommon;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.OS;
using LORRAVEX.Model;

namespace DlgManagerNS.Pages.PageDlgHotSpotSettings
{
    /// <summary>
    /// View-model logic of the hotspot settings page: country tree, roaming partners, auto-update
    /// switch and a manual update check; the country selection is validated against the hotspot
    /// database before it is written to the configuration.
    /// </summary>
    public class VMLPageDlgHotSpotSettings : VMLPageBase
    {
        /// <summary>
        /// Zugriff auf das ModelMain_Handy.
        /// </summary>
        private ITAHMAppModelMain lorravexAppModelMain;

        /// <summary>
        /// Prüfer-Semaphore für CMDAutoUpdateCheck.
        /// </summary>
        private static bool bCMDAutoUpdateCheckSemaphore = false;

        /// <summary>
        /// Die Parameterklasse der Seite.
        /// </summary>
        public DlgHotSpotSettingsParameter param { get { return GetParam<DlgHotSpotSettingsParameter>(); } }

        /// <summary>
        /// Kurzer Zugriff auf das PageViewModel.
        /// </summary>
        public VMPageDlgHotSpotSettings vm { get { return GetVM<VMPageDlgHotSpotSettings>(); } }

        /// <summary>
        /// Diese Page wurde erzeugt. Realisiert wird die statische Initialisierung.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            // Stays null when the running application does not implement ITAHMAppModelMain; every
            // later use is guarded by a null check on this field.
            this.lorravexAppModelMain = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;

            // anmelden für den Auto-Update-Vorgang
            HotspotDB.UpdateResult += new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);

            // The manager is told only after the static UpdateResult handler is registered, so an
            // update result can reach this page from its first step on.
            PageCalledOnInitPage(this);
        }
        /// <summary>
        /// Diese Page soll aktiv werden. Realisiert wir die Variableninitialisierung.
        /// </summary>
        /// <returns>Gibt false zurück, wenn ein weiteres Navigieren der Seite verhindert werden soll.</returns>
        public override bool OnSetActive()
        {
            // The country tree is rebuilt from the configuration on each activation, so edits that
            // were never applied are discarded when the page is shown again.
            if (this.lorravexAppModelMain != null)
            {
                IConfiguration conf = this.lorravexAppModelMain.GetIConfiguration();
                if (conf != null)
                {
                    // Ländertreeliste initialisieren
                    vm.CountrySelectionList = CreateCountrySelectionList(conf.HotSpotSettingsCountrySelection);
                }
            }

            // Überschrift setzen: letzter Updatestand der HotSpot-DB
            vm.Header.Value = param.Header;

            // AutoUpdateCheck CMD
            if (this.lorravexAppModelMain != null)
            {
                // When the state is missing or INetAvailable is null the button stays visible, so
                // an unknown network state never hides the manual update check.
                INetAvailabilityIndicatorStateBindingTarget stateInfo = this.lorravexAppModelMain.GetINetAvailabilityIndicatorState() as INetAvailabilityIndicatorStateBindingTarget;
                if (stateInfo != null && stateInfo.INetAvailable != null)
                {
                    if (stateInfo.INetAvailable.Value == true)
                    {
                        vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Visible;
                    }
                    else
                    {
                        vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Hidden;
                    }
                }
                else
                {
                    vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Visible;
                }
            }

            //LISTENING-Event anmelden: Zustandänderung INetAvailable
            if (this.lorravexAppModelMain != null)
            {
                ModelMain modelMain = this.lorravexAppModelMain.GetModelMain();
                if (modelMain != null)
                {
                    // This handler is added on every activation and removed in OnKillActive; the
                    // two calls must stay paired or repeated activations stack duplicate handlers.
                    modelMain.INetAvailableStateChanged += new EventHandler<MISCBCustomEventArgs<bool?>>(modelMain_INetAvailableStateChanged);
                }
            }

            // über die Handy-Konfiguration die Einstellungen übernehmen
            if (this.lorravexAppModelMain != null)
            {
                IConfiguration conf = this.lorravexAppModelMain.GetIConfiguration();
                if (conf != null)
                {
                    // AutoUpdate?
                    vm.AutoUpdate.Value = conf.HotSpotSettingsAutoUpdate;
                    // WantRoaming?
                    vm.WantRoamingpartners.Value = conf.HotSpotSettingsWantRoamingpartners;
                }
            }

            // This overwrites the header just taken from param.Header with the date of the last
            // update check from the configuration.
            UpdateHeader();

            // Informiert die andere Plattformkomponente
            return PageCalledOnSetActive(this);
        }
        /// <summary>
        /// Überschrift neu ermitteln und setzen.
        /// </summary>
        private void UpdateHeader()
        {
            if (this.lorravexAppModelMain != null)
            {
                IConfiguration conf = this.lorravexAppModelMain.GetIConfiguration();
                if (conf != null)
                {
                    DateTime dt = conf.HotSpotSettingsLastUpdateCheck;
                    // DateTime.MinValue marks that no update check has run yet.
                    if (dt.CompareTo(DateTime.MinValue) == 0)
                    {
                        this.vm.Header.Value = "Es fand noch keine Aktualisierung statt.";
                    }
                    else
                    {
                        // "D" and "T" follow the current culture, for example the long date and
                        // then the long time of day.
                        this.vm.Header.Value = string.Format("Letzte Aktualisierungsprüfung: {0}, {1} Uhr.", dt.ToString("D"), dt.ToString("T"));
                    }
                }
            }
        }
        /// <summary>
        /// Diese Page wird unsichtbar.
        /// </summary>
        /// <returns>Gibt false zurück um das weiterleiten der Navigation zu unterbinden.</returns>
        public override bool OnKillActive()
        {
            if (this.lorravexAppModelMain != null)
            {
                ModelMain modelMain = this.lorravexAppModelMain.GetModelMain();
                if (modelMain != null)
                {
                    // Removal works with a new delegate instance because delegates on the same
                    // method and target compare equal.
                    modelMain.INetAvailableStateChanged -= new EventHandler<MISCBCustomEventArgs<bool?>>(modelMain_INetAvailableStateChanged);
                }
            }
            return PageCalledOnKillActive(this);
        }
        /// <summary>
        /// Die Seite soll die Änderungen der Daten übernehmen.
        /// </summary>
        /// <returns>Gibt false zurück um das weiterleiten der Navigation zu unterbinden.</returns>
        public override bool OnApply()
        {
            // A false result keeps the dialog open; the user has already been shown a message box
            // explaining why.
            if (ApplyChanges() == false)
            {
                // Es muß mindestens ein HotSpot gefunden werden
                return false;
            }
            return PageCalledOnApply(this);
        }
        /// <summary>
        /// Letzte mögliche Pagefunktion. Nach wird die Page nicht mehr benötigt und entsorgt. Realisiert wird das
        /// Ausphängen des CustomEvHandler um die Variableninitialisierung mit NULL zu ermöglichen.
        /// </summary>
        public override void OnCleanupPage()
        {
            // vom Auto-Update-Vorgang abmelden
            HotspotDB.UpdateResult -= new HotspotDB.UpdateResultEventHandler(HotspotDB_UpdateResult);
            // Cleared after the handler is removed, because a late update result would otherwise
            // dereference this field on the dispatcher.
            this.lorravexAppModelMain = null;
            PageCalledOnCleanupPage(this);
        }
        /// <summary>
        /// Die Page ist sichtbar geworden. Ausgelöst wird jedesmal wenn die Page geladen wird.
        /// </summary>
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        /// <summary>
        /// Die Page ist unsichtbar geworden. Ausgelöst wird jedesmal wenn die Page entladen wird.
        /// </summary>
        public override void OnHidePage()
        {
            // Informiert die anderen Plattformkomponente.
            PageCalledOnHidePage(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über die Frage ob die Seite geändert wurde.
        /// </summary>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über die Frage ob Änderungen rückgegängig gemacht werden sollen.
        /// </summary>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über das Rückgängig machen von Änderungen.
        /// </summary>
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über das Übernehmen von Änderungen.
        /// </summary>
        public override void OnOK()
        {
            PageCalledOnOK(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über einen Wizardbefehl.
        /// </summary>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über einen Wizardbefehl.
        /// </summary>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }
        /// <summary>
        /// Informiert die andere Plattformkomponente über einen Wizardbefehl.
        /// </summary>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
        /// <summary>
        /// Die Funktion übernimmt die eigentlichen Änderungen current -> intern.
        /// </summary>
        internal bool ApplyChanges()
        {
            // Reset only to true at the end; every failure path returns false directly.
            bool retVal = false;

            // Überschrift setzen: letzter Updatestand der HotSpot-DB
            vm.Header.Value = param.Header;

            // folgendes durchführen
            if (this.lorravexAppModelMain != null)
            {
                // Länderauswahl prüfen, es muß mindestens ein HotSpot gefunden werden
                if (HotspotDB.IsInit)
                {
                    // The check runs only when the database is initialized; otherwise the
                    // selection is saved without validation.
                    SystemErrorCodes sec = HotspotDB.ValidateCountrySelection(
                        this.GetSelectedCountries(vm.CountrySelectionList),
                        vm.WantRoamingpartners.Value
                    );
                    // Only ERROR_INVALID_PARAMETER blocks the save; any other error code lets the
                    // selection through.
                    if (sec == SystemErrorCodes.ERROR_INVALID_PARAMETER)
                    {
                        MessageBox.Show(
                            this.SafeOwner(),
                            "Netzmanager",
                            "Es konnten keine HotSpots für die aktuelle Länderauswahl gefunden werden." + Environment.NewLine + Environment.NewLine + "Ändern Sie die Auswahl der Länder oder der Roaming-Partner in den Einstellungen.",
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand
                        );
                        // Nothing is written to the configuration when no hotspot matches the
                        // selection.
                        return false;
                    }
                }

                // Konfiguration lesen
                IConfiguration conf = this.lorravexAppModelMain.GetIConfiguration();
                if (conf != null)
                {
                    conf.HotSpotSettingsAutoUpdate             = vm.AutoUpdate.Value;
                    conf.HotSpotSettingsWantRoamingpartners    = vm.WantRoamingpartners.Value;
                    // May be null when the tree list is null or does not hold exactly one root
                    // node.
                    conf.HotSpotSettingsCountrySelection       = GetSelectedCountries(vm.CountrySelectionList);
                }
            }

            retVal = true;
            return retVal;
        }

        /// <summary>
        /// Das Ergebnis eines HotSpot-DB-Updates ist angekommen.
        /// </summary>
        /// <param name="sender">HotSpotDB.</param>
        /// <param name="e">Enthält Informationen über den Ausgang des Updates.</param>
        private void HotspotDB_UpdateResult(object sender, HotspotDB.UpdateResultEventArgs e)
        {
            // The UpdateResult event can arrive on another thread, so all view-model changes are
            // marshalled to the GUI dispatcher; with no dispatcher the result is dropped.
            if (_guiDispatcher != null)
            {
                this._guiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Threading.DispatcherOperationCallback) delegate(object arg)
                {
                    if (e != null)
                    {
                        // Runs after the dispatch, so it depends on OnCleanupPage having
                        // unsubscribed before this field is cleared.
                        IHSDBUpdateSignalExternal hsDB = this.lorravexAppModelMain.GetIHSDBUpdateSignalExternal();
                        if (hsDB != null)
                        {
                            // Ergebnis speichern
                            hsDB.SaveHSDBUpdateResultToConfig(e.ErrorCode, e);
                        }

                        // Ergebnis anzeigen
                        if (e.ErrorCode == SystemErrorCodes.ERROR_SUCCESS)
                        {
                            this.vm.AutoUpdateCheckStatusText.Value = (e.UpdateAvailable == true ? "Letzte Updateprüfung: Ein HotSpot Datenbankupdate wurde erfolgreich durchgeführt." : "Letzte Updateprüfung: Es liegt keine neue Version der HotSpot Datenbank vor.");
                            // Only a successful result refreshes the header, because only that
                            // changes the date of the last check in the configuration.
                            UpdateHeader();
                        }
                        else
                        {
                            this.vm.AutoUpdateCheckStatusText.Value = "Letzte Updateprüfung: Die HotSpot Update Verwaltung meldet einer Fehler. Versuchen Sie es noch einmal.";
                        }
                    }
                    else
                    {
                        this.vm.AutoUpdateCheckStatusText.Value = "Letzte Updateprüfung: Es ist ein interner Programmfehler aufgetreten. Versuchen Sie es noch einmal.";
                    }

                    // Status anzeigen und Auto-Update-Button wieder freigeben
                    this.vm.AutoUpdateCheckStatusTextVisibility.Value = Visibility.Visible;
                    // Re-enables the update button, which OnCMDAutoUpdateCheck disabled before
                    // starting the update.
                    this.vm.UpdateBtnAutoUpdateCheckText(true);
                    return null;
                }, null);
            }
            
        }
        /// <summary>
        /// Es ist eine aktualisierungsbereite Verbindung verfügbar gemacht worden.
        /// </summary>
        /// <param name="sender">ModelMain_Handy.</param>
        /// <param name="e">Statuswert ob verfügbar gemacht wurde oder nicht.</param>
        private void modelMain_INetAvailableStateChanged(object sender, MISCBCustomEventArgs<bool?> e)
        {
            // Marshalled to the GUI thread for the same reason as HotspotDB_UpdateResult.
            if (_guiDispatcher != null)
            {
                this._guiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Windows.Threading.DispatcherOperationCallback)delegate(object arg)
                {
                    // Netverbindung aktualisierbar?
                    if (e != null && e.Data != null)
                    {
                        if (e.Data.Value == true)
                        {
                            // ja
                            this.vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Visible;
                        }
                        else
                        {
                            // nein
                            this.vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        // A missing value shows the button, matching the fallback in OnSetActive.
                        this.vm.BtnAutoUpdateCheckVisibility.Value = Visibility.Visible;
                    }
                    return null;
                }, null);
            }
        }

        /// <summary>
        /// Auto-Update-Vorgang auslösen.
        /// </summary>
        internal void OnCMDAutoUpdateCheck()
        {
            // Guards against re-entry while this method runs; the flag is static, so it is shared
            // by all instances of the page.
            if (bCMDAutoUpdateCheckSemaphore == true)
            {
                // blockieren
                return;
            }

            // The flag is cleared at the end of this method, not when the update result arrives;
            // the disabled button is what blocks repeated clicks while the update runs.
            bCMDAutoUpdateCheckSemaphore = true;

            // den Btn und den Status vorbereiten
            this.vm.UpdateBtnAutoUpdateCheckText(false);
            this.vm.AutoUpdateCheckStatusText.Value = "Updatevorgang wird gestartet...";
            this.vm.AutoUpdateCheckStatusTextVisibility.Value = Visibility.Visible;
            
            // Update durchführen
            if (this.lorravexAppModelMain != null)
            {
                SystemErrorCodes sec = SystemErrorCodes.ERROR_SUCCESS;
                // The database is closed before the update starts; StartUpdate is skipped when
                // closing fails.
                if (HotspotDB.IsOpen == true)
                {
                    sec = HotspotDB.Close();
                }
                if (sec == SystemErrorCodes.ERROR_SUCCESS)
                {
                    sec = HotspotDB.StartUpdate();
                }

                // On failure no UpdateResult follows, so the button is re-enabled here.
                if (sec != SystemErrorCodes.ERROR_SUCCESS)
                {
                    this.vm.UpdateBtnAutoUpdateCheckText(true);
                    // This code gets its own message that includes the current database state.
                    if (sec == SystemErrorCodes.ERROR_INVALID_STATE)
                    {
                        this.vm.AutoUpdateCheckStatusText.Value = string.Format("Letzte Updateprüfung: {0} Versuchen Sie es noch einmal.", ConverterHotSpotDBState2String.HotSpotDBInvalidState2String(HotspotDB.CurrentState));
                        this.vm.AutoUpdateCheckStatusTextVisibility.Value = Visibility.Visible;
                    }
                    else
                    {
                        this.vm.AutoUpdateCheckStatusText.Value = "Letzte Updateprüfung: Es ist ein Fehler beim Start des Updatevorgangs aufgetreten. Versuchen Sie es noch einmal.";
                        this.vm.AutoUpdateCheckStatusTextVisibility.Value = Visibility.Visible;
                    }
                }
            }

            // Überschrift neu ermitteln und setzen
            UpdateHeader();

            bCMDAutoUpdateCheckSemaphore = false;
        }

        /// <summary>
        /// Erzeugt eine Ländertreeliste. Für jeden Kontinent werden alle Länder in eine Baumgruppe geklumt.
        /// Und alle Kontinente werden in den (hier leeren) Rootboden gestellt.
        /// Die vorgegebenen Ländercodes der akzeptierten Länder werden als Markierung übernommen.
        /// </summary>
        /// <param name="selectedCountriesFromConfig">Die Liste der zuvor akkzeptierten Länder.</param>
        /// <returns>Die erzeugte Liste.</returns>
        public List<TreeViewModel> CreateCountrySelectionList(string[] selectedCountriesFromConfig)
        {
            // Null means no country is marked.
            List<string> selCountries = null;
            if (selectedCountriesFromConfig != null)
            {
                selCountries = new List<string>(selectedCountriesFromConfig);
            }

            List<TreeViewModel> treeViewModel = null;
            // The single root node "alle" holds one child per continent, and each continent holds
            // its countries.
            TreeViewModel rootBaum = new TreeViewModel("alle", null);
            rootBaum.Children = new List<TreeViewModel>();
            rootBaum.IsChecked = false;

            Dictionary<string, string> hsDbCountryCodeList = HotspotDB.HsdbIni.GetCompleteCountryCodeList();

            // alle Kontinente auflisten
            Continents[] continents = HotspotDB.CountryCodeMapping.GetAllConts();
            foreach (var con in continents)
            {
                string contName = HotspotDB.CountryCodeMapping.GetContNameForContDe(con);

                // MappingTable: alle CountyCodes für diesen Kontinent
                string[] ccs = HotspotDB.CountryCodeMapping.GetAllCountryCodesForCont(con);

                // alle Länder alphabetisch nach Namen für ein Kontinent aufbereiten
                // CountryName, CountryCode
                SortedDictionary<string, string> sortedCountries = new SortedDictionary<string, string>();
                foreach (string cc in ccs)
                {
                    // Only countries the database ini knows are listed; continents left without
                    // any country are skipped.
                    if (!string.IsNullOrEmpty(cc) && hsDbCountryCodeList.ContainsKey(cc) == true)
                    {
                        // zu den verfügbaren Ländern
                        string countryName = HotspotDB.CountryCodeMapping.GetCountryNameForCountryCodeDe(cc);
                        // Keyed by name so the countries come out sorted alphabetically; two codes
                        // with the same name keep only the last code.
                        sortedCountries[countryName] = cc;
                    }
                }

                // setzt sich zusammen mit seiner Länderliste
                if (sortedCountries.Count > 0)
                {
                    TreeViewModel contTree = new TreeViewModel(contName, con);
                    contTree.IsChecked = false;
                    foreach (string countryName in sortedCountries.Keys)
                    {
                        string cc = sortedCountries[countryName];
                        TreeViewModel node = new TreeViewModel(countryName, cc);
                        contTree.Children.Add(node);
                    }
                    rootBaum.Children.Add(contTree);
                }
            }
            // Initialize is called before the check marks are set.
            rootBaum.Initialize();

            // Markierungen gegenlesen
            if (rootBaum != null && rootBaum.Children != null)
            {
                foreach (TreeViewModel kontinentBaum in rootBaum.Children)
                {
                    if (kontinentBaum != null && kontinentBaum.Children != null)
                    {
                        foreach (TreeViewModel land in kontinentBaum.Children)
                        {
                            // This tests the continent's Data, not the country's; land.Data is
                            // dereferenced on the next line.
                            if (land != null && kontinentBaum.Data != null)
                            {
                                string landcode = land.Data.ToString();
                                // A country is checked only when its code appears exactly in the
                                // configured list.
                                land.IsChecked = (selCountries != null && selCountries.Contains(landcode));
                            }
                        }
                    }
                }
            }

            treeViewModel = new List<TreeViewModel>() { rootBaum };
            return treeViewModel;
        }
        /// <summary>
        /// Liest die Landermakierung aus der Ländertreeliste aus.
        /// </summary>
        /// <returns>Die Ländercodes zu den markierten Ländern.</returns>
        public string[] GetSelectedCountries(List<TreeViewModel> countrySelectionList)
        {
            List<string> selCountries = new List<string>();
            string[] retVal = null;
            // Expects exactly one root node, as built by CreateCountrySelectionList; any other
            // shape returns null, not an empty array.
            if (countrySelectionList != null && 1 == countrySelectionList.Count)
            {
                TreeViewModel rootBaum = countrySelectionList[0];
                if (rootBaum != null)
                {
                    foreach (TreeViewModel kontinentBaum in rootBaum.Children)
                    {
                        if (kontinentBaum != null)
                        {
                            foreach (TreeViewModel land in kontinentBaum.Children)
                            {
                                if (land.IsChecked != null && land.IsChecked.Value == true)
                                {
                                    // Country nodes carry their country code as Data.
                                    selCountries.Add((string) land.Data);
                                }
                            }
                        }
                    }
                    // When the root exists but nothing is checked, an empty array is returned.
                    retVal = selCountries.ToArray();
                }
            }
            return retVal;
        }
    }
}
