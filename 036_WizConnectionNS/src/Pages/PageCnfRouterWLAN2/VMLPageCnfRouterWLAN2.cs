using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Input;

using MCommon;
using Welvetro.MInfraIS2.Info;
using Welvetro.RtrAgent;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.OS;
using MCommon.Helper;
using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MWindowsFormsHlp;
using DlgManagerNS;

using WizConnectionNS.Shared.MView;
using MVShared.Model;
using MVShared.View.ValueConverter;

namespace WizConnectionNS.Pages.PageCnfRouterWLAN2
{
	/// <summary>
	/// ViewModel Logik der UI Router-Konfiguration (WLAN)
	/// </summary>
	public class VMLPageCnfRouterWLAN2 : VMLPageBaseEx
						<VMPageCnfRouterWLAN2, WizConnectionParameter>
	{
		#region Fields (18)

		private string _ModelName = string.Empty;
		private TWLANTransferConfigData _newRouterWlanData;

		private string _dlgTitle = "Verbindungsassistent";
		private ITAHMAppModelMain _lorravexAppModelMain;
		private MInfraISClientInfoMain _misMain;
		private CMIOB_TR64Router _router;
		private WlanObleNorProfile _ExportWlanRouterXMLProfile;
		private VMLWlanHelper _vmlWlanHelper;

		/// <summary>
		/// Wurde die Routerkonfiguration über eine drahtlose Verbindung gestartet?<br/>
		/// </summary>
		/// <c>true</c> - Die Routerkonfiguration wurde über eine Wlan Verbindung zu dem zu konfigurierenden Router gestartet<br/>
		/// <c>false</c> - Die Conmnection wurde über eine Lan-Verbindung zum Router gestartet
		private bool _configStartedViaWLanConnection;

		#endregion Fields

		#region Event Handler (12)

		#region PageCalled Event Forwarder (VMLPageBaseEx)
		/// <see cref="VMLPageBaseEx.OnShowPage"/>
		public override void OnShowPage()
		{
			PageCalledOnShowPage(this);
		}

		/// <see cref="VMLPageBaseEx.OnHidePage"/>
		public override void OnHidePage()
		{
			PageCalledOnHidePage(this);
		}

		/// <see cref="VMLPageBaseEx.OnQueryIsModified"/>
		public override Boolean OnQueryIsModified()
		{
			return PageCalledOnQueryIsModified(this);
		}

		/// <see cref="VMLPageBaseEx.OnQueryCancel"/>
		public override Boolean OnQueryCancel()
		{
			return PageCalledOnQueryCancel(this);
		}
		/// <see cref="VMLPageBaseEx.OnCancel"/>
		public override void OnCancel()
		{
			PageCalledOnCancel(this);
		}

		/// <see cref="VMLPageBaseEx.OnApply"/>
		public override Boolean OnApply()
		{
			return PageCalledOnApply(this);
		}

		/// <see cref="VMLPageBaseEx.OnOK"/>
		public override void OnOK()
		{
			PageCalledOnOK(this);
		}


		/// <see cref="VMLPageBaseEx.OnBack"/>
		public override Boolean OnBack()
		{
			return PageCalledOnBack(this);
		}
		#endregion
		/// <summary>
		/// Ereignishandler; 
		/// Führt die erforderlichen allgemeinen Initialisierungen einer Seite
		/// und die spezifischen Initialisierungen einer² Seite durch.
		/// </summary>
		public override void OnInitPage()
		{
			base.OnInitPage();

			_lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
			if (_lorravexAppModelMain != null)
			{
				_misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
			}

			_newRouterWlanData = new TWLANTransferConfigData();
			_ExportWlanRouterXMLProfile = new WlanObleNorProfile();
			_vmlWlanHelper = new VMLWlanHelper();

			PageCalledOnInitPage(this);
		}
		/// <see cref="VMLPageBaseEx.OnSetActive"/>
		public override Boolean OnSetActive()
		{
			// Next: the settings reach the router on the result page after the hint (GetNextPage)
			_PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
			vm.VMDPageCnfRouterWLAN = param.VMDPageCnfRouterWLAN;
			vm.PasswordBoxDB = param.VMDPageCnfRouterWLAN.InOutSecret;
			// Any change to the password clears the error state so the next check starts fresh.
			vm.PasswordBoxDB.Passwd.PropertyChanged += Passwd_PropertyChanged;
			// WLAN is switched on each time the page becomes active, so ApplyChanges always runs
			// the validation branch unless the user turns it off.
			vm.VMDPageCnfRouterWLAN.EnableWlan.Value = true;
			vm.DelayedInit();

			#region VMD/VML Pruefung
			// This check comes after the lines above have already used VMDPageCnfRouterWLAN, so a
			// null reaches them first.
			if (vm.VMDPageCnfRouterWLAN == null)
			{
				string dlgText = "Interner Programmfehler: Die Seite wurde ohne Parametervorgabe aufgerufen.\n\n" +
								"Sollte der Fehler wiederholt auch nach Neustart Ihres Computers auftreten, " +
								"prüfen Sie, ob ein Update auf eine neuere Version vorliegt oder installieren Sie die Software neu.";
				DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Hand);
				// Programmfehler - hier würde eine weitere Aktion nur zu Folgefehlern führen;
				// Daher kann die Seite nicht aktiviert werden
				return false;
			}
			#endregion VMD/VML Pruefung

			//
			// Pruefung, ob der Router noch vorhanden ist
			//
			_router = null;
			if (_misMain != null)
			{
				_router = _misMain.GetTR64Router4SerialNumber(param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key);
			}
			// The router must still be known, signalled and visible; otherwise the page is not
			// activated.
			if ((_router == null) ||
				 (!_router.isSignaled) ||
				 (_router.Visibility != Welvetro.MInfraIS2.Info.Visibility.IsOn))
			{
				string dlgText;
				dlgText = "Der gewählte Router wurde nicht mehr erkannt.\n\n" +
						"Bitte prüfen Sie die Verbindungen und das Gerät.";
				DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Hand);
				// Programmfehler - hier würde eine weitere Aktion nur zu Folgefehlern führen;
				// Daher kann die Seite nicht aktiviert werden
				return false;
			}

			//
			// Der Modellname des Routers aufgehübscht?
			//
			_ModelName = ConverterNetworkDevice2RouterImageDescription.RouterModelType2Name(_router.RouterType);

			// Fallback: Modellname des Routers verwenden
			if (_ModelName == null)
			{
				_ModelName = _router.Modelname;
			}

			//
			// weitere Ressourcen Abhängigkeiten
			//
			PageStackTitle = GetResourceString("StackTitle");

			//
			// Ressourcen aus der Ressourcendatei setzen
			//
			vm.Title.Value = String.Format(GetResourceString("Title"), _ModelName);

			vm.SubTitle.Value = "Ihre Eingaben werden gleichzeitig im Router und auf Ihrem PC gespeichert";
			// When configuring over WLAN the sentence about surfing on directly is left out, since
			// the wireless link itself is being changed.
			_configStartedViaWLanConnection = _misMain.IsTR64RouterConnectedViaWLAN(_router);
			if (_configStartedViaWLanConnection)
			{
				vm.SubTitle.Value += ".";
			}
			else
			{
				vm.SubTitle.Value += ", damit Sie direkt weitersurfen können.";
			}

			// Mögliche Verschluesselung hinzufügen
			vm.EncTypeList.Clear();
			// Default WPA2 vorauswählen
			VMDWlanEncType vmdWlanEncType;

			// WPA2 is added first and preselected; the list order here is the order shown to the
			// user.
			vmdWlanEncType = new VMDWlanEncType();
			vmdWlanEncType.EncType = WlanHelper.WLanBssidFlatEncType.EncTypeWpa2;
			vm.EncTypeList.Add(vmdWlanEncType);
			// erste Eintrag selektieren
			vm.VMDPageCnfRouterWLAN.EncTypeSel.Value = vmdWlanEncType;

			vmdWlanEncType = new VMDWlanEncType();
			vmdWlanEncType.EncType = WlanHelper.WLanBssidFlatEncType.EncTypeWpaMix;
			vm.EncTypeList.Add(vmdWlanEncType);

			vmdWlanEncType = new VMDWlanEncType();
			vmdWlanEncType.EncType = WlanHelper.WLanBssidFlatEncType.EncTypeWep;
			vm.EncTypeList.Add(vmdWlanEncType);

			vmdWlanEncType = new VMDWlanEncType();
			vmdWlanEncType.EncType = WlanHelper.WLanBssidFlatEncType.EncTypeOpen;
			vm.EncTypeList.Add(vmdWlanEncType);

			return PageCalledOnSetActive(this);
		}

		/// <summary>
		/// PropertyChanged Ereignis des PasswordBoxDB.Passwd;<br/>
		/// Aufgabe:<br/>
		/// Hier Setzt die Methode den Fehlerstatus zurück
		/// und ermöglicht damit die erneute Prüfung des Kennwortes.
		/// </summary>
		/// <param name="sender">Quelle</param>
		/// <param name="e">Daten</param>
		private void Passwd_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Fehlerzustand versuchen zurückzusetzen
			vm.Error.Value = CnfRouterWLANDialogueNotifications.NoError;
		}

		/// <see cref="VMLPageBase.OnKillActive"/>
		public override Boolean OnKillActive()
		{
			// Referenz auf den Router entschärfen
			_router = null;

			// The WLAN API handle is closed whenever the page is left, so it is opened again on
			// the next use.
			_vmlWlanHelper.CloseWlanApi();

			return PageCalledOnKillActive(this);
		}

		/// <see cref="VMLPageBaseEx.OnCleanupPage"/>
		public override void OnCleanupPage()
		{
			// Prüfung auf Abdeckung der entsprechenden Fehlermeldung
			vm.Error.Value = CnfRouterWLANDialogueNotifications.CleanupNotification;

			// Application Zeiger freigeben
			_lorravexAppModelMain = null;
			// MISMain Objektzeiger freigeben
			_misMain = null;

			// Datenobjekte freigeben
			_newRouterWlanData = null;
			_ExportWlanRouterXMLProfile = null;
			_vmlWlanHelper = null;


			PageCalledOnCleanupPage(this);
		}

		/// <see cref="VMLPageBaseEx.OnNext"/>
		public override Boolean OnNext()
		{
			// falls Eingaben nicht stimmen -> Weitermachen verhindern
			if (!ApplyChanges())
			{
				return false;
			}

			return PageCalledOnNext(this);
		}
		/// <see cref="VMLPageBaseEx.OnFinish"/>
		public override Boolean OnFinish()
		{
			// falls Eingaben nicht stimmen -> Weitermachen verhindern 
			if (!ApplyChanges())
			{
				return false;
			}
			return PageCalledOnFinish(this);
		}

		#endregion Event Handler  

		#region Logic (5)
		/// <summary>
		/// Applys the changes.
		/// </summary>
		/// <returns></returns>
		internal Boolean ApplyChanges()
		{
			Boolean showProfileWillBeCreatedDlg = true;

			// extra Sicherheitsabfrage: Für diese Methode wird ein vm benötigt;
			// falls die Referenz nicht gesetzt wurde, kann die Methode nicht ausgeführt werden.
			if ((vm == null) ||
				(param == null) ||
				(param.VMDPageCnfRouterWLAN == null) ||
				(vm.VMDPageCnfRouterWLAN == null) ||
				(vm.VMDPageCnfRouterWLAN.EncTypeSel == null) ||
				(_newRouterWlanData == null))
			{
				return false;
			}

			String WlanKeyOut = string.Empty;
			if (param.VMDPageCnfRouterWLAN.EnableWlan.Value)
			{
				param.VMDPageCnfRouterWLAN.newProfileCreation = true;
				// Validation runs before the profile lookup because it writes the SSID and key
				// that the lookup and the router step rely on.
				if (!ValidateInputWithErrMsgBoxCreateOutput(ref WlanKeyOut))
				{
					return false;
				}

				// Vorhandenes WLAN-Profil zur gewählten SSID suchen
				CMIOB_WLanProfile wlanProfile = _misMain.GetWLanProfile4Ssid(param.VMDPageCnfRouterWLAN.Ssid.Value, true);
				string dlgText;
				if (wlanProfile != null )
				{
					// Nachfrage: vorhandenes Profil an der SSID ändern?
					// Ansonsten Default Quit
					dlgText = String.Format("Für den gewählten Netzwerknamen \"{0}\" existiert bereits ein " +
											"WLAN Verbindungsprofil auf Ihrem Rechner." +
											"\n\nWollen Sie die vorhandenen Verbindungseinstellung entsprechend Ihrer" +
											" Eingaben ändern?",
											param.VMDPageCnfRouterWLAN.Ssid.Value);
					if (DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle,
												dlgText, MessageBoxButton.YesNo,
												MessageBoxImage.Question) != MessageBoxResult.Yes)
					{
						return false;
					}

					// vorhandenes Profil wird angepasst; Meldungshinweis auf Verbindungsprofilanlage
					// soll nicht angezeigt werden.
					showProfileWillBeCreatedDlg = false;
					// Editing an existing profile binds it to that profile's adapter rather than
					// to the first adapter found.
					param.VMDPageCnfRouterWLAN.newProfileCreation = false;
					param.VMDPageCnfRouterWLAN.interfaceGuid = wlanProfile.DeviceGUID;
				}
				else
				{
					// Neues Profil wird auf den ersten gefundenen WLAN-Adapter durchgeführt.
					// Bei mehreren vorhanden WLAN-Adaptern wird immer auf den ersten vorhandenen WLAN-Adapter 
					// geschrieben, weil keine Informationen über den Bezug zwischen Sub-Iterface 
					// und physikalischen Adapter vorliegen.
                    VMDWlanInterface[] vmdWlanInterface = null;
					bool Suppress = !showProfileWillBeCreatedDlg;
					string ExecutionMode = string.Empty;
					// Only the first adapter returned is used; with several adapters the choice is
					// always index 0.
					vmdWlanInterface = _vmlWlanHelper.GetWlanInterfacesWithoutErrorMsg(ExecutionMode, Suppress);
					
					// With no adapter the settings can still go to the router, but
					// noProfileCreation tells later pages to skip the PC profile.
					if (vmdWlanInterface == null)
					{
						dlgText = String.Format("Es wurde kein WLAN Adapter erkannt. "+
                                                "Es kann kein WLAN Verbindungsprofil ohne WLAN Adapter gespeichert werden." +
										                "\n\nSie können hier mit <Nein> abbrechen und einen WLAN Adapter bereitstellen." +
										                "\n\nWollen Sie Ihre Einstellungen ohne Verbindungsprofil Erstellung zum Router" +
										                " übertragen?");
						if (DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle,
									                dlgText, MessageBoxButton.YesNo,
									                MessageBoxImage.Question) != MessageBoxResult.Yes)
						{
							return false;
						}
						param.VMDPageCnfRouterWLAN.noProfileCreation = true;
					}
					else if (vmdWlanInterface[0] != null)
					{
						param.VMDPageCnfRouterWLAN.interfaceGuid = vmdWlanInterface[0].InterfaceGuid.Value;
					}
				}
			}

			// The config mode is set even when WLAN is disabled, so later pages always run in edit
			// mode after this page.
			param.pageCnfTR64RouterConfigMode = PageCnfTR64RouterConfigMode.Edit;
			return true;
		}
		/// <summary>
		/// prüft die Eigegaben einer Anwenderseite der WLAN Einstellungen
		/// gibt im Fehlerfall eine entsprechende Meldungsbox aus.
		/// </summary>
		/// <param name="netzwerkschluessel">Ausgabe: der ermittelte Netzwerkschlüssel</param>
		/// <returns>
		/// </returns>
		private Boolean ValidateInputWithErrMsgBoxCreateOutput(ref String netzwerkschluessel)
		{
			#region Prüfungen
			// VMD / VML Pruefung 
			if ((vm == null) ||
				(param == null) ||
				(param.VMDPageCnfRouterWLAN == null) ||
				(vm.VMDPageCnfRouterWLAN == null) ||
				(vm.VMDPageCnfRouterWLAN.EncTypeSel == null) ||
				(_newRouterWlanData == null))
			{
				return false;
			}
			#endregion Prüfungen

			#region alte Pruefung: SSID
			if ((param.VMDPageCnfRouterWLAN.Ssid != null) &&
				(param.VMDPageCnfRouterWLAN.Ssid.Value != null))
			{
				_newRouterWlanData.m_SSID = param.VMDPageCnfRouterWLAN.Ssid.Value;
			}
			else
			{
				_newRouterWlanData.m_SSID = String.Empty;
			}

			// An empty SSID skips all key checks; only NoSSID is reported.
			if (_newRouterWlanData.m_SSID.Length == 0)
			{
				vm.Error.Value = CnfRouterWLANDialogueNotifications.NoSSID;

			}
			else
			{
			#endregion alte Pruefung: SSID

				#region alte Pruefung: Encryption
				// Encryption Typ nach SSID prüfen 
				bool flgIsKeyRequired = true;
				switch (vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
				{
					case WlanHelper.WLanBssidFlatEncType.EncTypeWpaMix:
						_newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WPA_WPA2;
						break;
					case WlanHelper.WLanBssidFlatEncType.EncTypeWpa2:
						_newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WPA2;
						break;
					case WlanHelper.WLanBssidFlatEncType.EncTypeWep:
						_newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WEP128;
						break;
					case WlanHelper.WLanBssidFlatEncType.EncTypeOpen:
					// Any encryption type not listed is treated as open, which needs no key.
					default:
						_newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_OFF;
						flgIsKeyRequired = false;
						break;
				}

				// Both outputs are cleared first, so an open network ends with an empty key and no
				// stale key from an earlier call.
				netzwerkschluessel = String.Empty;
				_newRouterWlanData.m_EncryptionKey = String.Empty;

				// Programmablauf: Der Schlüssel wird gleichzeitig im Router und im Windows abgelegt.
				// Die Normalisierung der Ascii-Werte wird bei der Konvertierung vom Windows- zum Router-Key vorgenommen;
				// deshalb wird hier immer auf false gesetzt.
				param.VMDPageCnfRouterWLAN.rtrWLANEncrKeyUserInputIsAscii = false;

				if (flgIsKeyRequired && vm.VMDPageCnfRouterWLAN.Secret != null)
				{
					netzwerkschluessel = _newRouterWlanData.m_EncryptionKey = vm.VMDPageCnfRouterWLAN.Secret;
				}

				// A missing Secret leaves the key empty, so a type that needs a key reports NoKey
				// instead of passing.
				if (flgIsKeyRequired && _newRouterWlanData.m_EncryptionKey.Length == 0)
				{
					vm.Error.Value = CnfRouterWLANDialogueNotifications.NoKey;

				}
				else
				#endregion alte Pruefung: Encryption
				{
					Boolean flgKeyIsValid = true;

					#region alte Pruefung: WPA(2)
					if (_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WPA2 ||
						_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WPA2_GUEST ||
						_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WPA_WPA2 )
					{
						// Es kommen nur Hex-Codes zum Tragen
						param.VMDPageCnfRouterWLAN.rtrWLANEncrKeyUserInputIsAscii = false;

						WPAWPA2KeyValidationState valState = WlanKeyConverterValidator.IsWpaOrWpa2Key(_newRouterWlanData.m_EncryptionKey);

						if (valState == WPAWPA2KeyValidationState.KeyTooShort)
						{
							vm.Error.Value = CnfRouterWLANDialogueNotifications.KeyTooShort;
							flgKeyIsValid = false;
						}
						else if (valState == WPAWPA2KeyValidationState.KeyHexTooLong ||
								valState == WPAWPA2KeyValidationState.KeyAsciiTooLong ||
								valState == WPAWPA2KeyValidationState.KeyTooLong)
						{
							vm.Error.Value = CnfRouterWLANDialogueNotifications.KeyTooLong;
							flgKeyIsValid = false;
						}
						else if (valState == WPAWPA2KeyValidationState.KeyInvalid)
						{
							vm.Error.Value = CnfRouterWLANDialogueNotifications.InvalidKey;
							flgKeyIsValid = false;
						}
					}
					#endregion alte Pruefung: WPA(2)
					#region alte Pruefung: WEP
					else if (_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.BEACON_TYPE_WLAN_WEP128 )
					{
						// Prüfung auf Hex
						if (!(WlanKeyConverterValidator.IsWepKey128Bit(_newRouterWlanData.m_EncryptionKey)))
						{
							vm.Error.Value = CnfRouterWLANDialogueNotifications.InvalidWEPKey;
							flgKeyIsValid = false;
						}

						// Prüfung auf Ascii
                        else if (WlanKeyConverterValidator.IsWepKeyAscii(_newRouterWlanData.m_EncryptionKey))
						{
							// Signalisiere Preisgabe von Ascii Werten
							param.VMDPageCnfRouterWLAN.rtrWLANEncrKeyUserInputIsAscii = true;

                            // An ASCII WEP key is stored as hex in both the router data and the
                            // out value, and the flag above tells later steps that the user typed
                            // ASCII.
                            netzwerkschluessel = _newRouterWlanData.m_EncryptionKey = WlanKeyConverterValidator.AsciiToHex(_newRouterWlanData.m_EncryptionKey);
						}
					}
					#endregion alte Pruefung: WEP

					#region Allgemeine Zweige
					if (flgKeyIsValid)
					{
						// Wert aus Host-Variable am VMD setzen
						param.VMDPageCnfRouterWLAN.rtrWLANEncrKey = netzwerkschluessel;

						return true;
					}
					#endregion Allgemeine Zweige
				}
			}

			// Every failure path ends here so the error message is refreshed even when its value
			// did not change.
			vm.Error.ForcePropertyUpdate();
			return false;
		}
		#endregion Logic (5)

		#region Methods (5)


        internal void OnCMDCnfWLANImport()
        {
            // Prüfung auf Vollständigkeit, sonst Rückkehr
            if ((vm == null) ||
                (vm.VMDPageCnfRouterWLAN == null))
            {
                return;
            }

        // Beim Import wird immer alles überschrieben.
        if (vm.VMDPageCnfRouterWLAN.Ssid.Value.Length > 0 ||
            (vm.VMDPageCnfRouterWLAN.Secret != null && vm.VMDPageCnfRouterWLAN.Secret.Length > 0))
        {
            string dlgText;
            dlgText = String.Format ("Beim Import von WLAN-Daten gehen die aktuellen Einstellungen verloren.\n\nWollen Sie WLAN-Daten" +
                                " aus einer Datei importieren?");

            if (DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo,
                        MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
        }
    
            // Import
            string fileToLoad = String.Empty;
            string InitialDirectoryFileDlg = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string Title = "Verbindungsassistent WLAN-Daten importieren";
            string Filter = "Speedport Router Wlan Profile (*.bin)|*.bin|Alles (*.*)|*.*";

            if (OpenFileDialog.Show(Title, InitialDirectoryFileDlg, ref fileToLoad, Filter))
            {
                if (!String.IsNullOrEmpty(fileToLoad))
                {
                    WlanObleNorProfile impPro = null;
                    SystemErrorCodes scRetVal;

                    // A file only counts as imported when the call returns OK and yields a
                    // profile; anything else shows the error code.
                    scRetVal = WlanApiHelper.WlanGetObleNorProfile(fileToLoad, out impPro);

                    if ((SystemErrorCodes.E_SYSTEMERRORCODE_OK == scRetVal) &&
                        (null != impPro))
                    {
                        // Keine Anreicherung, nur direktes Setzen
                        vm.VMDPageCnfRouterWLAN.Ssid.Value = impPro.SSID;
                        vm.VMDPageCnfRouterWLAN.HideSsid.Value = impPro.SSIDHide;
                        // nur einer eintragen (man kann nur einen Verschlüsselungstyp eintragen)
                        switch (impPro.Encryption)
                        {
                            case WLanObleNorEncryption.ENCR_WLANOBLENOR_Wep:
                                // Only the key for the imported encryption type is written; for
                                // None the password field keeps its old value.
                                vm.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = impPro.ActiveWepKeyAscii;
                                break;
                            case WLanObleNorEncryption.ENCR_WLANOBLENOR_WPA2PSK:
                                vm.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = impPro.Wpa2PskKeyMaterial;
                                break;
                            case WLanObleNorEncryption.ENCR_WLANOBLENOR_WPAMIXPSK:
                                vm.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = impPro.WpaMixPskKeyMaterial;
                                break;
                            case WLanObleNorEncryption.ENCR_WLANOBLENOR_WPAPSK:
                                vm.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = impPro.WpaPskKeyMaterial;
                                break;
                            case WLanObleNorEncryption.ENCR_WLANOBLENOR_None:
                            default:
                                // Nix
                                break;
                        }

                        if (vm.EncTypeList != null)
                        {
                            // Entsprechende Encryption-ComboItem-Selektieren
                            foreach (VMDWlanEncType vmdWlanEncType in vm.EncTypeList)
                            {
                                // Plain WPA and WPA mixed both map to the WPA mixed entry, since
                                // the list has no plain WPA choice.
                                if ((impPro.Encryption == WLanObleNorEncryption.ENCR_WLANOBLENOR_WPA2PSK &&
                                        vmdWlanEncType.EncType == WlanHelper.WLanBssidFlatEncType.EncTypeWpa2) ||
                                    ((impPro.Encryption == WLanObleNorEncryption.ENCR_WLANOBLENOR_WPAPSK ||
                                            impPro.Encryption == WLanObleNorEncryption.ENCR_WLANOBLENOR_WPAMIXPSK) &&
                                        vmdWlanEncType.EncType == WlanHelper.WLanBssidFlatEncType.EncTypeWpaMix) ||
                                    (impPro.Encryption == WLanObleNorEncryption.ENCR_WLANOBLENOR_Wep &&
                                        vmdWlanEncType.EncType == WlanHelper.WLanBssidFlatEncType.EncTypeWep) ||
                                    (impPro.Encryption == WLanObleNorEncryption.ENCR_WLANOBLENOR_None &&
                                        vmdWlanEncType.EncType == WlanHelper.WLanBssidFlatEncType.EncTypeOpen))
                                {
                                    vm.VMDPageCnfRouterWLAN.EncTypeSel.Value = vmdWlanEncType;
                                    break;
                                }
                            }
                        }

                        // WLAN wird automatisch einmal aktiviert.
                        vm.VMDPageCnfRouterWLAN.EnableWlan.Value = true;

                        return;
                    }//endif (WLAN-Verbindungsprofil erfolgreich eingelesen)

                    string dlgText;
                    dlgText = String.Format("Das WLAN-Datenprofil konnte nicht importiert werden.\n\n(Fehlercode {0})",
                        scRetVal);
                    DlgManagerNS.MessageBox.Show(SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Hand);
                }//endif (Datei vorhanden)
            }//endif (Import Filedialog erfolgreich)
        }//OnCMDCnfWLANImport()

		internal void OnCMDGenerateSsid()
		{
			if (vm.VMDPageCnfRouterWLAN.Ssid == null)
			{
				return;
			}

			// The generated network name is eight alphanumeric characters, or fewer if the draw
			// limit in CreateRandomAlNumString is reached.
			int RequiredLen = 8;
			string SSID;
			CreateRandomAlNumString(RequiredLen, out SSID);
			vm.VMDPageCnfRouterWLAN.Ssid.Value = SSID;
		}

        /// <summary>
        /// Prüfung des WLAN-Schlüssels; derzeit ohne Wirkung.
        /// </summary>
		public void CheckRouterWLANKey()
        {
        }

		internal void OnCMDGenerateKey()
		{
			if (vm.VMDPageCnfRouterWLAN.EncTypeSel == null)
			{
				return;
			}

			int RequiredLen = 0;
			switch (vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
			{
				case WlanHelper.WLanBssidFlatEncType.EncTypeWpaMix:
				case WlanHelper.WLanBssidFlatEncType.EncTypeWpa2:
					// Twenty alphanumeric characters fall inside the WPA passphrase length range
					// checked in ValidateInputWithErrMsgBoxCreateOutput.
					RequiredLen = 20;
					break;
				case WlanHelper.WLanBssidFlatEncType.EncTypeWep:
					// Thirteen ASCII characters match the WEP key length that is later converted
					// to hex when IsWepKeyAscii accepts it.
					RequiredLen = 13;
					break;
				case WlanHelper.WLanBssidFlatEncType.EncTypeOpen:
				default:
					break;
			}

			if (RequiredLen > 0)
			{
				string WlanKeyOut;
				CreateRandomAlNumString(RequiredLen, out WlanKeyOut);
                vm.PasswordBoxDB.Passwd.Value = WlanKeyOut;
			}
		}

		internal Boolean CreateRandomAlNumString(int iRequiredLen, out string strAlNumString)
		{
			#region Rueckgabe
			Boolean bSuccess = false;

			// evtl. Aufrufvorgaben einhalten
			strAlNumString = String.Empty;
			#endregion

			// Mindestlänge notwendig, sonst wieder zurück
			if (iRequiredLen > 0)
			{
				#region Zufallsgenerator trainieren
				RandomNumberGenerator random = RandomNumberGenerator.Create();
				byte[] rndbyte = new byte[1];

				// Zufallsbytes auf den Ascii-Bereich 0-127 (= 7Fh) begrenzen und
				// nur Zeichen aus dem Zeichenraum AL-Num übernehmen.
				int iLenDecreased = 0;
				// The loop allows at most five draws per wanted character, so the result can be
				// shorter than requested; masking to 0..127 leaves 62 of 128 values usable, about
				// half the draws.
				for (int i = 0; i < iRequiredLen * 5 && iLenDecreased < iRequiredLen; i++)
				{
					random.GetBytes(rndbyte);

					// Zielgröße
					char cc = (char)(rndbyte[0] & 0x7F);

					// Zeichen im gewünschten Zeichenraum AL-Num ?
					if ((cc >= '0' && cc <= '9') || (cc >= 'A' && cc <= 'Z') || (cc >= 'a' && cc <= 'z'))
					{
						// Appending builds a new string per character; for the 20-character key
						// this stays small.
						strAlNumString += cc.ToString();
						iLenDecreased += 1;
					}
				}
				#endregion
			}

			// This is always false because bSuccess is never set; callers read the out string and
			// ignore the return value.
			return bSuccess;
		}
		#endregion Methods (5)


        public void SSIDMatchingTextInput(String SSID)
        {
            // Matching input clears the error and forces an update so the message disappears even
            // when the value was already NoError.
            vm.Error.Value = CnfRouterWLANDialogueNotifications.NoError;
            vm.Error.ForcePropertyUpdate();

            vm.NotifacationSSIDVisibility.Value = System.Windows.Visibility.Collapsed;
        }
	}
}
