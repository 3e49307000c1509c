using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using WizFWUpdateNS.Shared.MView;
using MVShared.Model;
using WizFWUpdateNS.Main;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.Container;
using WizFWUpdateNS.Shared.Model;
using Welvetro.MSystemHlp.OS;
using MCommon.Helper;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;
using MCommon;
using SelroliaFirmware = Welvetro.MSystemHlp.SELROLIA.Firmware;
namespace BELVOLIA.Shared
{
    /// <summary>
    /// Kapselt den Aufruf vom Wizarden, der für das FWUpdate verwendet wird. Für Repeater und Homeplugs muss es unterschiedlich aufgerufen werden
    /// </summary>
    public class CallWizFWUpdate
    {
        /// <summary>
        /// Kapselt den Aufruf aus dem Repeaterkontext
        /// </summary>
        public static WizFWUpdateResult CallWizFWUpdateRepeater(MACAddress selectedRepeater)
        {            
            // Filled only after the dialog has run and returned its result; it stays null when
            // Init fails, so the result then stays Null.
            WizFWUpdateParameter wfuParameter = null;            
            WizFWUpdateResult result = WizFWUpdateResult.Null;
            MInfraISClientInfoMain mIS;            
            // Returns null when the application is not an ITAHMAppModelMain or has no client info
            // object; mIS is only usable past this check.
            ITAHMAppModelMain lorravexAppModelMain = CreateMisMain(out mIS);
            if(lorravexAppModelMain == null)
            {
                return WizFWUpdateResult.InternalError;
            }
            Window owner = TAHMVMStatic.ViewModelFactory.MainWnd;
            WizFWUpdate wfu = new WizFWUpdateNS.Main.WizFWUpdate(TAHMVMStatic.ViewModelFactory.MainWnd);
            // No null check follows, so the selected MAC must resolve to a known repeater before
            // HttpInfoSpecial is read.
            CMIOB_IPMac repeaterToUpdate = mIS.GetAvailableRepeaterIPMac4Mac(selectedRepeater);                                     // zugehöriges Repeaterobjekt holen
            List<CMIOB_IPMac> allUpdateableRepeaters = mIS.GetAvailableUpdateableRepeaters();                                       // alle aktualisierbaren Repeater holen
            /// Es kann für folgende Device-Hardwareklassen geupdatet werden:
            /// Repeater, Homeplugs, SpeedyBoxen/Home<2009, Home 403(W100 Repeater-optimiert), Home 503 (W300 Repeater-optimiert). 
            /// Zunächst wird für den zu aktualisierenden Repeater das jeweils zugehörige Firmware-Descriptor-Objekt abgefragt. 
            SelroliaFirmware.Manager manager = CreateFWUpdateManager(lorravexAppModelMain);   // WIZ-FW-Update-Manager instantiieren
            Firmware deviceFW2Update = null;                                                                                        // Initialisierung des Deviceupdates
            // Null covers a missing manager or descriptor, no update being available, or an
            // exception inside the manager; all of them end in the same "no update found" message.
            deviceFW2Update = GetFirmware4DeviceDescripton(manager, repeaterToUpdate.HttpInfoSpecial);                              // ermittelt über die HttpInfo-Referenz den zugehörigen FW-Descriptor
            if(deviceFW2Update == null)                                                                                             // falls das initialisierte Device-Firmware-Objekt nicht gefunden wird
            {
                ShowErrorMessageBoxNoRepeatersToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }
            /// Die vorhandenen zu aktualisierenden Repeater  werden für die weitere Aktion nach folgenden Kriterien unterteilt:
            /// 1) Repeaterhardwarekasse.
            /// 2) jeweils das zugehörige Firmwareupdate
            /// 3) und dann ermittelt sich das zu ermittelnde Firmwareupdateobjekt
            /// 3) alle Repeater innerhalb dieser Hardwaregruppen, die das gleiche (möglicherweise ein zu aktualisierende) Firmwareobjekt nutzen
            /// bilanziert
            List<CMIOB_IPMac> repeaters2Update4SameHWDesc = new List<CMIOB_IPMac>();                                               // Repeaterliste für die absuchende Teilliste für alle Repeater, die mit dem selektierten die Firmwareupdatefähigkeit implizieren
            foreach (CMIOB_IPMac wlanDevice2Update in allUpdateableRepeaters)                                                       // Für jedes upzudatende WLAN-Device
            {
                Firmware wlanDevice2UpdateFwObject = GetFirmware4DeviceDescripton(manager, wlanDevice2Update.HttpInfoSpecial);      // ermittle das zugehörige Device-FW-Objekt
                // Reference comparison: a repeater joins the group only when the manager hands
                // back the same Firmware object as for the selected one, not just an equal one.
                if(deviceFW2Update == wlanDevice2UpdateFwObject)                                                                    // steht das zugehörige Device-Objekt ebenfalls zur verfügung
                {
                    repeaters2Update4SameHWDesc.Add(wlanDevice2Update);                                                             // fügt das selektierte zu aktualisierende Repeaterobjekt selbst in die Liste zu den updatefähigen gruppenverbundenen Repeater ein
                }
            }
            // The selected repeater is normally part of allUpdateableRepeaters and so lands in its
            // own group; an empty group means it was not listed as updateable.
            if (repeaters2Update4SameHWDesc.Count == 0)
            {
                ShowErrorMessageBoxNoRepeatersToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }
            /// Ebenfalls wird das UpdateHandler-Objekt ermittelt
            IUpdateHandler updateHandler = null;                                                                                    // der FirmwareUpdateHandler, der beim Update zum Start, der Überwachung und dem Success/Failure-Handling verwendet wird
            try
            {
                // Any exception while creating the handler is reported to the user as "no update
                // found", not as an internal error.
                updateHandler = manager.CreateUpdateHandler<HUAWEIRepeaterUpdateHandler>((IFirmwareDescriptor)repeaterToUpdate.HttpInfoSpecial);    // ermittle das UpdateHandler-objekt
            }
            catch (Exception)
            {
                ShowErrorMessageBoxNoRepeatersToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }
            
            // Verwende das zu updatende Repeaterobjekt sowie alle hinsichtlich Firmwareupdateobjekt verbunden updatefähigen Repeater
            List<CMIOB_IPMac> deviceList2Update = new List<CMIOB_IPMac>();
            // Always true, since the list is created above.
            if (repeaters2Update4SameHWDesc != null)
            {
                foreach (CMIOB_IPMac wlanDevice in repeaters2Update4SameHWDesc)
                {
                    // The selector gets clones, so changes the wizard makes to its devices do not
                    // reach the lists owned by the client info object.
                    deviceList2Update.Add(CMIOBObjectCopier.Clone<CMIOB_IPMac>(wlanDevice));
                }
            }
            wfu.Parameter.FWUpdateManager = manager;                                                                                // zuweisen des FW-Update-Managers
            wfu.Parameter.FWUpdateHandler = updateHandler;                                                                          // zuweisen des FW-Update-Handlers
            wfu.Parameter.FWInformationForSelectedDevice = deviceFW2Update;                                                         // zuweisen des Firmareobjektes
            // The selector has to be set before the device list is assigned to it and before the
            // selected device is chosen; Init reads the filled parameter.
            wfu.Parameter.Device2UpdateSelector = new Repeater2UpdateSelector();                                                   // Instantiieren des selektors innerhalb kurzzeitig bevorstehender Gruppe
            wfu.Parameter.Device2UpdateSelector.SetAvailableUpdateableDevices(deviceList2Update);                                   // zuweisen der zu updatenden Devices     
            // The return value is not checked; the wizard starts even if the selected MAC is not
            // found among the cloned devices.
            bool res = wfu.Parameter.Device2UpdateSelector.SetSelectedDevice(selectedRepeater);                                     // selektieren des eigentlich / ursprünglich selektierten ziels
            bool startWifwuResult = wfu.Init();                                                                                     // init
            if (startWifwuResult)
            {
                wfu.ShowDialog();                                                                                                   // zeigt die Dialogbox an
                // Only read after the dialog has closed; a cancelled run still yields a parameter
                // carrying its own result.
                bool getResultRes = wfu.GetResultParameter(ref wfuParameter);
            }
            if(wfuParameter != null)                                                                                                // falls ein Basisinformationsobjekt zur Verfügung steht
            {
                result = wfuParameter.WizFWUpdateResult;                                                                            // zuweisen des Updateergebnisses (Update erfolgreich, nicht erfolgreich oder nicht gestartet [= cancelled])
                // Success is reported only for repeaters; the HomePlug path has no such reporting.
                if(result == WizFWUpdateResult.Success)                                                                             // falls ein erfolgreiches FirmwareUpdate letztendlich zu verzeichnen ist
                {
                    IInPixReporting iipReporting = lorravexAppModelMain.GetIInPixReporting();
                    if(iipReporting != null)
                    {
                        iipReporting.EnqueueInPixReepaterW100FirmwareupgradeSuccess();
                    }
                }
            }
            
            try
            {
                // The manager is cleaned up with its handler before the wizard itself; if that
                // throws, the wizard is still cleaned up and InternalError replaces the dialog
                // result.
                wfu.Parameter.FWUpdateManager.CleanUp(wfu.Parameter.FWUpdateHandler);                                               // cleanup
            }
            catch (Exception)
            { 
                wfu.Cleanup(); 
                return WizFWUpdateResult.InternalError;
            }            
            wfu.Cleanup();                                                                                                          // cleanup
            // Has no effect beyond the end of the method, as the local goes out of scope anyway.
            wfu = null;                                                                                                             // objekt auf null => Garbage-Collection
            return result;               
        }

        /// <summary>
        /// Kapselt den Aufruf aus dem HomePlugkontext
        /// </summary>
        public static WizFWUpdateResult CallWizFWUpdateHomePlug(MACAddress selectedHomePlug)
        {
            WizFWUpdateParameter wfuParameter = null;
            WizFWUpdateResult result = WizFWUpdateResult.Null;
            MInfraISClientInfoMain mIS;
            ITAHMAppModelMain lorravexAppModelMain = CreateMisMain(out mIS);
            if(lorravexAppModelMain == null)
                return WizFWUpdateResult.InternalError;
            WizFWUpdate wfu = new WizFWUpdateNS.Main.WizFWUpdate(TAHMVMStatic.ViewModelFactory.MainWnd);
            Window owner = TAHMVMStatic.ViewModelFactory.MainWnd;            
            // Same steps as the repeater path, but based on HomePlugInfo, LeaUpdateHandler and
            // HomePlug2UpdateSelector; a MAC that is not found is not checked for null here
            // either.
            CMIOB_IPMac homePlug2Update = mIS.GetAvailableHomePlugIPMac4Mac(selectedHomePlug);
            List<CMIOB_IPMac> allUpdateabeHomePlugs = mIS.GetAvailableUpdateableHomeplugs();
            /// Am Anfang Ermittlung des erforderlichen Firmwareupdates, um so die verbundenen Devices zu ermitteln
            SelroliaFirmware.Manager manager = CreateFWUpdateManager(lorravexAppModelMain);
            Firmware deviceFW2Update = null;                                                                                        // Initialisierung des Deviceupdates
            deviceFW2Update = GetFirmware4DeviceDescripton(manager, homePlug2Update.HomePlugInfo);                                  // ermittelt über die HttpInfo-Referenz den zugehörigen FW-Descriptor
            if(deviceFW2Update == null)                                                                                             // falls das initialisierte Device-Firmware-Objekt nicht gefunden wird
            {
                ShowErrorMessageBoxNoHomePlugsToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }
            /// Die vorhandenen zu aktualisierenden Devices (gleicher Hardwaregruppen vom Aufruf zuvor) werden für die weitere Aktion nach folgenden Kriterien unterteilt:
            /// 1) Repeaterhardwarekasse.
            /// 2) jeweils das zugehörige Firmwareupdate
            /// 3) und dann ermittelt sich das zu ermittelnde Firmwareupdateobjekt
            /// 3) alle Repeater innerhalb dieser Hardwaregruppen, die das gleiche (möglicherweise ein zu aktualisierende) Firmwareobjekt nutzen
            /// bilanziert
            List<CMIOB_IPMac> homePlugs4SameHWDesc = new List<CMIOB_IPMac>();               // Repeaterliste für die absuchende Teilliste für alle Repeater, die mit dem selektierten die Firmwareupdatefähigkeit implizieren
            foreach (CMIOB_IPMac deviceInfo in allUpdateabeHomePlugs)                       // Für jedes upzudatende WLAN-Device
            {
                Firmware deviceFwObject = GetFirmware4DeviceDescripton(manager, deviceInfo.HomePlugInfo);            // ermittle das zugehörige Device-FW-Objekt
                // Same identity comparison as for repeaters: devices are grouped by the Firmware
                // object the manager returns.
                if(deviceFW2Update == deviceFwObject)                                       // steht das zugehörige Device-Objekt ebenfalls zur verfügung
                {
                    homePlugs4SameHWDesc.Add(deviceInfo);                                   // fügt das selektierte zu aktualisierende Repeaterobjekt selbst in die Liste zu den updatefähigen gruppenverbundenen Repeater ein
                }
            }
            if (homePlugs4SameHWDesc.Count == 0)
            {
                ShowErrorMessageBoxNoHomePlugsToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }
            /// Ebenfalls wird das UpdateHandler-Objekt ermittelt
            IUpdateHandler updateHandler = null;                                            // der FirmwareUpdateHandler, der beim Update zum Start, der Überwachung und dem Success/Failure-Handling verwendet wird
            try
            {
                updateHandler = manager.CreateUpdateHandler<LeaUpdateHandler>((IFirmwareDescriptor)homePlug2Update.HomePlugInfo);  // ermittle das UpdateHandler-objekt
            }
            catch (Exception)
            {
                ShowErrorMessageBoxNoHomePlugsToUpdateFound(lorravexAppModelMain, owner);
                wfu.Cleanup();
                return WizFWUpdateResult.NoUpdateFound;
            }

            // Verwende das zu updatende HP-objekt sowie alle hinsichtlich Firmwareupdateobjekt verbunden updatefähigen HP
            List<CMIOB_IPMac> deviceList2Update = new List<CMIOB_IPMac>();
            if (homePlugs4SameHWDesc != null)
            {
                foreach (CMIOB_IPMac wlanDevice in homePlugs4SameHWDesc)
                {
                    deviceList2Update.Add(CMIOBObjectCopier.Clone<CMIOB_IPMac>(wlanDevice));
                }
            }
            wfu.Parameter.FWUpdateManager = manager;
            wfu.Parameter.FWUpdateHandler = updateHandler;
            wfu.Parameter.FWInformationForSelectedDevice = deviceFW2Update;
            wfu.Parameter.Device2UpdateSelector = new HomePlug2UpdateSelector();
            wfu.Parameter.Device2UpdateSelector.SetAvailableUpdateableDevices(deviceList2Update);
            // Result ignored, as in the repeater path.
            bool res = wfu.Parameter.Device2UpdateSelector.SetSelectedDevice(selectedHomePlug);            
            bool startWifwuResult = wfu.Init();
            if (startWifwuResult)
            {
                wfu.ShowDialog();
                bool getResultRes = wfu.GetResultParameter(ref wfuParameter); 
            }
            if(wfuParameter != null)
                result = wfuParameter.WizFWUpdateResult; 
            try
            {
                wfu.Parameter.FWUpdateManager.CleanUp(wfu.Parameter.FWUpdateHandler);
            }
            catch (Exception) 
            { 
                wfu.Cleanup(); 
                return WizFWUpdateResult.InternalError; 
            }            
            wfu.Cleanup();
            wfu = null;
            return result;
        }

        /// <summary>
        /// Returns the firmware object only when hasFirmwareUpdate reports true; file and ini paths
        /// are thrown away, and exceptions become null.
        /// </summary>
        private static Firmware GetFirmware4DeviceDescripton(SelroliaFirmware.Manager manager, IFirmwareDescriptor desc)
        {
            if((manager == null) || (desc == null))
                return null;
            String FirmwareFile = null;                         // Nebenergebnis der FantasieMethode
            String IniFile = null;                              // weiteres Nebenergebnis
            Firmware FW2Update = null;                          // Hauptergebnis
            try
            {
                bool res =  manager.hasFirmwareUpdate(desc,
                   ref FirmwareFile, ref IniFile, ref FW2Update);        
                if(!res)
                    return null;
            }
            catch (Exception) { return null; }        
            return FW2Update;
        }

        private static SelroliaFirmware.Manager CreateFWUpdateManager(ITAHMAppModelMain lorravexAppModelMain)
        {
            SelroliaFirmware.Manager manager = null;                                                                                   // Instantiieren des FWUpdate-Managers
            // Firmware files are looked up under the program data path from the app model.
            SelroliaFirmware.Manager.Locations locations = new SelroliaFirmware.Manager.Locations(lorravexAppModelMain.GetNMProgramDataPath());   // erstellen des Locationobjektes
            manager = new SelroliaFirmware.Manager(SelroliaFirmware.Manager.CreateDefaultFactory(), locations);
            return manager;
        }

        private static ITAHMAppModelMain CreateMisMain(out MInfraISClientInfoMain misMain)
        {            
            // Null outside a running application object of this type, for example in a designer
            // host.
            ITAHMAppModelMain lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            misMain = null;
            if(lorravexAppModelMain != null)
            {
                misMain = lorravexAppModelMain.GetMInfraISClientInfoMain();
                if(misMain == null)
                    lorravexAppModelMain = null;
            }
            return lorravexAppModelMain;
        }

        private static void ShowErrorMessageBoxNoRepeatersToUpdateFound(ITAHMAppModelMain lorravexAppModelMain, Window owner)
        {
            ShowErrorMessageBox(lorravexAppModelMain, owner, StringResourceTable.Myres.gui_s_wlanmanager_No_update_found_3_);
        }

        private static void ShowErrorMessageBoxNoHomePlugsToUpdateFound(ITAHMAppModelMain lorravexAppModelMain, Window owner)
        {
            ShowErrorMessageBox(lorravexAppModelMain, owner, StringResourceTable.Myres.gui_s_wlanmanager_No_update_found_HP_3_);
        }

        /// <summary>
        /// The shown title is always the internal-error text; only the body text varies.
        /// </summary>
        private static void ShowErrorMessageBox(ITAHMAppModelMain lorravexAppModelMain, Window owner, string errormessage)
        {
            MessageBoxResult res = lorravexAppModelMain.MessageBox(owner, 
                StringResourceTable.Myres.gui_s_internal_error_8_,
                errormessage,
                MessageBoxButton.OK,
                MessageBoxImage.Error);
        }
    }
}
