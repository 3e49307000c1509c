/*
 * Lets the user pick a local printer or device that is not yet shared and publish it as a
 * print-queue share under a typed name. UpdateDeviceList collects local printers into _PrinterList
 * on a progress dialog's worker thread and copies the unshared ones into the view model's device
 * list. CreateShare validates the selection, runs the share creation on another worker and maps
 * the outcome to true, false or null. The workers hand data back only through fields, so each
 * field is written before its progress dialog starts and read after it returns. The lifecycle
 * overrides here do nothing or return true, except OnKillActive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.BaseClasses;
using MWindowsFormsHlp;
using MVShared.MView;
using DlgMisc;
using MCommon.LocalShare;
using MVShared.MView.Helper;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    public class VMLPageDlgCreateOwnShareDevice : VMLPageBase
    {
        /// <summary>
        /// Filled by the worker thread in UpdateDeviceList; it stays null until that method has run
        /// once.
        /// </summary>
        List<Local_Printer> _PrinterList;

        /// <summary>
        /// Inputs and output of the share-creation worker, set by CreateShare before the progress
        /// dialog starts and read after it returns.
        /// </summary>
        string _createShareName = null;
        string _createSharePath = null;
        LocalShareHelper_ReturnValues _createShareResult;


        public DlgCreateOwnShareParameter param
        {
            get
            {
                return GetParam<DlgCreateOwnShareParameter>();
            }
        }

        public VMPageDlgCreateOwnShare vm
        {
            get
            {
                return GetVM<VMPageDlgCreateOwnShare>();
            }
        }

        public override void OnInitPage()
        {
        }

        public override bool OnSetActive()
        {
            return true;
        }

        public override void OnShowPage()
        {
        }

        /// <summary>
        /// Leaving the page empties the list, so the next UpdateDeviceList rebuilds it from a fresh
        /// scan.
        /// </summary>
        public override bool OnKillActive()
        {
            vm.VMShareDevice.Devices.Clear();

            return true;
        }

        public override void OnHidePage()
        {
        }

        public override void OnCleanupPage()
        {
        }

        public override bool OnQueryIsModified()
        {
            return true;
        }

        public override bool OnQueryCancel()
        {
            return true;
        }

        public override void OnCancel()
        {
        }

        public override bool OnApply()
        {
            return true;
        }

        public override void OnOK()
        {
        }

        public override bool OnNext()
        {
            return true;
        }

        public override bool OnBack()
        {
            return true;
        }

        public override bool OnFinish()
        {
            return true;
        }

        public override void OnLoaded()
        {
        }

        /// <summary>
        /// Runs on the worker thread and fills _PrinterList in place, so UpdateDeviceList must
        /// create the list before starting it.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            DlgProgressSettings settings = (DlgProgressSettings)e.Argument;

            Printer.GetLocalPrinter(_PrinterList);
        }

        /// <summary>
        /// Runs on the worker thread; the outcome goes to _createShareResult because the worker has
        /// no other way to return it.
        /// </summary>
        private void DlgProgressWorkerThreadCreateShare(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            DlgProgressSettings settings = (DlgProgressSettings)e.Argument;

            _createShareResult = LocalShareHelper.CreatePRINT_QUEUEShare(_createShareName, _createSharePath);
        }

        /// <summary>
        /// Erstellt die Gerätefreigabe und zeigt bei Erfolg eine Erfolgsmeldung an.
        /// </summary>
        /// <param name="updateDeviceListAfterSharing"></param>
        internal void OnCreateShare(bool updateDeviceListAfterSharing)
        {
            // Only a true result sets the dialog result to OK and shows the success message. False
            // and null leave param.Result untouched, since any error text was already shown inside
            // CreateShare, and a plain Failed result shows none.
            bool? ret = CreateShare(updateDeviceListAfterSharing);

            if (ret == true && ret.HasValue)
            {
                param.Result = CreateOwnShareResult.OK;
                MessageBox.Show(SafeOwner(), "Netzmanager", "Das Gerät wurde erfolgreich freigegeben.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Returns null when validation fails, true when the share was created and false when
        /// creation failed. Messages are shown here for validation errors and for unexpected
        /// results, but not for Failed.
        /// </summary>
        internal bool? CreateShare(bool updateDeviceListAfterSharing)
        {
            bool? lret = null;

            // The typed Name value is what gets stored in _createSharePath, while the selected
            // device's own Name goes to _createShareName.
            string spath = vm.VMShareDevice.Name.Value;
            string sname = null;
            if (vm.VMShareDevice.SelectedDevice.Value != null &&
                vm.VMShareDevice.SelectedDevice.Value.Value != null
                )
            {
                sname = vm.VMShareDevice.SelectedDevice.Value.Value.Name;
            }

            _createSharePath = spath;
            _createShareName = sname;

            string msg = null;
            if (String.IsNullOrEmpty(spath) == true)
            {
                msg = "Bitte geben Sie einen Namen an.";
            }
            // Both checks run and the second overwrites the first, so with an empty name and no
            // device selected only the device message appears.
            if (String.IsNullOrEmpty(sname) == true)
            {
                msg = "Es muss ein Drucker bzw. Gerät für die Freigabe ausgewählt werden.";
            }

            if (String.IsNullOrEmpty(msg) == false)
            {
                MessageBox.Show(SafeOwner(), "Netzmanager", msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                return lret;
            }

            DlgMisc.DlgTProgress dlg = new DlgMisc.DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
            dlg.DialogText = "Freigabe wird erstellt...";
            dlg.CancelAllowed = false;
            DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
            // The switch reads _createShareResult right after this call, so it depends on the call
            // returning only once the worker is done.
            dlg.RunWorkerThread(settings, DlgProgressWorkerThreadCreateShare);

            switch (_createShareResult)
            {
                case LocalShareHelper_ReturnValues.Success: // Shared_OK
                    {
                        lret = true;

                        // A refresh drops the device that was just shared, because
                        // UpdateDeviceList only lists printers not yet marked as shared.
                        if (updateDeviceListAfterSharing == true)
                        {
                            UpdateDeviceList();
                        }
                    }
                    break;

                case LocalShareHelper_ReturnValues.Failed:
                {
                    lret = false;
                }
                break;

                // Any value other than Success or Failed is turned into readable text by
                // VerboseLocalShareHelper_ReturnValues and shown before returning false.
                default: // Shared_Error
                    {
                        // Es ist ein Fehler aufgetreten
                        string msg2 = String.Format("Die Gerätefreigabe konnte nicht erstellt werden.\n\n{0}", LocalShareHelper.VerboseLocalShareHelper_ReturnValues(_createShareResult));
                        MessageBox.Show(SafeOwner(), "Netzmanager", msg2, MessageBoxButton.OK, MessageBoxImage.Hand);
                        lret = false;
                    }
                    break;
            }
            return lret;
        }

        /// <summary>
        /// Clears the list and resets the input fields before scanning, so a selection made earlier
        /// does not survive a refresh.
        /// </summary>
        public void UpdateDeviceList()
        {
            vm.VMShareDevice.Devices.Clear();
            vm.VMShareDevice.ResetFieldsToDefault();

            _PrinterList = new List<Local_Printer>();

            DlgMisc.DlgTProgress dlg = new DlgMisc.DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
            dlg.DialogText = "Geräte werden analysiert...";
            dlg.CancelAllowed = false;
            DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
            dlg.RunWorkerThread(settings, DlgProgressWorkerThread);

            // Only printers whose _Shared flag is not true are offered; each is converted into a
            // VMDDevice and wrapped in MViewType for binding.
            foreach (Local_Printer LP in _PrinterList)
            {
                if (LP._Shared != true)
                {
                    VMDDevice mdl = new VMDDevice();
                    mdl.FillFromLocal_Printer(LP);

                    MViewType<VMDDevice> mvt = new MViewType<VMDDevice>(mdl);

                    vm.VMShareDevice.Devices.Add(mvt);
                }
            }
        }
    }
}
