/*
 * Creates a folder (disk tree) share from the path, name, description and read-write option
 * entered in the view model. CreateShare validates the input and copies it into fields. It then
 * starts a progress dialog whose worker calls LocalShareHelper.CreateDISK_DRIVEShare with those
 * fields and reads the outcome back from _createShareResult. If a share with that name already
 * exists, the user is asked whether to replace it, and on yes the same call is repeated with
 * overwrite enabled. OnCMDOpenFileDialog fills the path and proposes a share name from it, and
 * OnCMDSharePath runs the creation and resets the fields on success.
 */
using System;
using MVShared.MView.BaseClasses;
using System.IO;
using MCommon.LocalShare;
using Welvetro;
using System.Windows;
using MWindowsFormsHlp;
using DlgMisc;
using MVShared.MView.Helper;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    public class VMLPageDlgCreateOwnSharePath : VMLPageBase
    {
        /// <summary>
        /// Worker inputs and output, written on the UI thread before each progress dialog and read
        /// back after it returns.
        /// </summary>
        AccessControlEntryPermissions _createShareRights;
        string _createSharePath = null;
        string _createShareName = null;
        string _createShareDescription = null;
        LocalShareHelper_ReturnValues _createShareResult;
        /// <summary>
        /// Passed to the worker as the overwrite flag. It is reset to false at the start of each
        /// CreateShare and set to true only after the user agrees to replace an existing share.
        /// </summary>
        bool _bOverwrite;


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

        public override bool OnKillActive()
        {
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
        /// Returns null when validation fails, true on success, and false on failure or when the
        /// user declines to replace an existing share.
        /// </summary>
        internal bool? CreateShare()
        {
            bool? lret = null;

            string spath = vm.VMSharePath.Path.Value;
            string sname = vm.VMSharePath.Name.Value;
            string sdesc = vm.VMSharePath.Description.Value;

            _createSharePath = vm.VMSharePath.Path.Value;
            _createShareDescription = vm.VMSharePath.Description.Value;
            _createShareName = vm.VMSharePath.Name.Value;

            // The checks form an else-if chain, so only the first problem is reported: an empty
            // path, then a path that is not an existing directory, then an empty name.
            string msg = null;
            if (String.IsNullOrEmpty(spath) == true)
            {
                msg = "Bitte geben Sie einen Freigabepfad an.";
            }
            else if (Directory.Exists(spath) == false)
            {
                msg = "Der angegebene Pfad existiert nicht. Bitte geben Sie einen gültigen Freigabepfad an.";
            }
            else if (String.IsNullOrEmpty(sname) == true)
            {
                msg = "Bitte geben Sie einen Freigabenamen an.";
            }
            if (sdesc == null)
            {
                sdesc = "";
            }

            if (String.IsNullOrEmpty(msg) == false)
            {
                MessageBox.Show(SafeOwner(), "Netzmanager", msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                return lret;
            }

            // Without the read-write option the share only carries ACE_DIR_READ; with it, create,
            // update and delete are added.
            _createShareRights = AccessControlEntryPermissions.ACE_DIR_READ;


            if (vm.VMSharePath.UseRW.Value == true)
            {
                _createShareRights = AccessControlEntryPermissions.ACE_DIR_READ |
                                     AccessControlEntryPermissions.ACE_DIR_CREATE |
                                     AccessControlEntryPermissions.ACE_DIR_UPDATE |
                                     AccessControlEntryPermissions.ACE_DIR_DELETE;
            }

            _bOverwrite = false;
            // Each pass runs the creation once. lret stays null only in the AlreadyExists case
            // when the user chose Yes, which triggers another pass with _bOverwrite set. If that
            // pass again reports AlreadyExists, the question is asked again.
            while (true)
            {
                DlgMisc.DlgTProgress dlg = new DlgMisc.DlgTProgress();
                HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
                dlg.DialogText = "Freigabe wird erstellt...";
                dlg.CancelAllowed = false;
                DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
                dlg.RunWorkerThread(settings, DlgProgressWorkerThread);

                switch (_createShareResult)
                {
                    case LocalShareHelper_ReturnValues.Success: // Shared_OK
                    {
                        lret = true;
                    }
                    break;

                    case LocalShareHelper_ReturnValues.Failed:
                    {
                        lret = false;
                    }
                    break;

                    case LocalShareHelper_ReturnValues.AlreadyExists:
                    {
                        string msg2 = String.Format("Es existiert bereits eine Dateifreigabe mit dem Namen \"{0}\".\n\n" +
                                        "Wollen Sie die bestehende Freigabe durch die neue Freigabe ersetzen?", (sname == null ? "?" : sname));
                        MessageBoxResult result = MessageBox.Show(SafeOwner(), "Netzmanager", msg2, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        // No ends the loop with false; Yes leaves lret null so the loop retries
                        // with overwrite.
                        if (result != MessageBoxResult.Yes)
                        {
                            lret = false;
                        }
                        else
                        {
                            _bOverwrite = true;
                        }
                    }
                    break;

                    default: // Shared_Error
                        {
                            // Es ist ein Fehler aufgetreten
                            string msg3 = String.Format("Die Dateifreigabe konnte nicht erstellt werden.\n\n{0}", LocalShareHelper.VerboseLocalShareHelper_ReturnValues(_createShareResult));
                            MessageBox.Show(SafeOwner(), "Netzmanager", msg3, MessageBoxButton.OK, MessageBoxImage.Hand);
                            lret = false;
                        }
                        break;
                }

                // Success, Failed, a declined replacement and any other result all set lret, so
                // the loop ends in every case except an accepted overwrite.
                if (lret != null)
                {
                    break;
                }
            }

            return lret;
        }

        /// <summary>
        /// Runs on the worker thread and reads only the fields set by CreateShare, storing the
        /// result in _createShareResult.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            DlgProgressSettings settings = (DlgProgressSettings)e.Argument;

            _createShareResult = LocalShareHelper.CreateDISK_DRIVEShare(_createSharePath,
                                                                        _createShareName,
                                                                        _createShareDescription,
                                                                        ShareType.ST_DISKTREE,
                                                                        _createShareRights,
                                                                        0,
                                                                        _bOverwrite);
        }

        /// <summary>
        /// Returns without changes when the folder dialog is not confirmed. On confirmation the
        /// path is set, and for paths longer than two characters a share name is proposed from it.
        /// </summary>
        internal void OnCMDOpenFileDialog()
        {
            string pathSelected = null;
            bool res = OpenFolderDialog.Show(ref pathSelected);

            if (res == true)
            {
                vm.VMSharePath.Path.Value = pathSelected;

                string sroot = pathSelected;
                string sname = String.Empty;

                // For a drive root such as C:\ (length 3), splitting on backslash and colon yields
                // C, empty, empty, and the first part C becomes the name. For C:\Data\Docs the
                // parts are C, empty, Data, Docs, and the last part Docs is used. A path ending in
                // a backslash gives an empty last part and so an empty name.
                if (sroot.Length > 2)
                {
                    char[] delimiterChars = { '\\', ':' };
                    string[] words = null;

                    words = sroot.Split(delimiterChars);

                    if (words.Length > 0)
                    {
                        if (sroot.Length == 3)
                        {
                            sname = words.GetValue(0) as string;
                        }
                        else
                        {
                            sname = words.GetValue(words.Length - 1) as string;
                        }
                        vm.VMSharePath.Name.Value = sname;
                    }
                }
            }

        }

        /// <summary>
        /// Erstellt die Dateifreigabe, zeigt bei Erfolg eine Erfolgsmeldung an und setzt die Eingabefelder zurück.
        /// </summary>
        internal void OnCMDSharePath()
        {
            // On true the dialog result is set to OK, a success message is shown and the path
            // fields are reset so another share can be entered; null and false change nothing
            // here.
            bool? ret = CreateShare();

            if (ret == true && ret.HasValue)
            {
                param.Result = CreateOwnShareResult.OK;
                MessageBox.Show(SafeOwner(), "Netzmanager", "Die Freigabe wurde erfolgreich erstellt.", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                vm.VMSharePath.ResetFieldsToDefault();
            }
        }
    }
}
