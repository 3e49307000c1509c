using System;
using System.Diagnostics;
using System.Net;
using Microsoft.Win32;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.Web;

namespace Welvetro.MSystemHlp.NMUpdate
{
    /// <summary>
    /// Program update through the installer's update client: the check reads update.ini from the
    /// update server and reports it through UpdateCheckResult; the update starts the update client
    /// that the installer registered (HKLM\SOFTWARE\Netzmanager, value UpdateClient).
    /// </summary>
    public static class InstallAware
    {
        const string RegistryKey = @"SOFTWARE\Netzmanager";
        const string RegistryValue = "UpdateClient";

        public enum InstallAwareTask
        {
            eInstallAwareTask_Update,
            eInstallAwareTask_Repair
        }

        public delegate void UpdateCheckResultEventHandler(object sender, UpdateCheckResultEventArgs e);

        public class UpdateCheckResultEventArgs : EventArgs
        {
            public UpdateCheckResultEventArgs(SystemErrorCodes errorCode, UpdatesIni iniContainer)
            {
                ErrorCode = errorCode;
                IniContainer = iniContainer;
            }

            public SystemErrorCodes ErrorCode { get; private set; }
            public UpdatesIni IniContainer { get; private set; }
        }

        public static event UpdateCheckResultEventHandler UpdateCheckResult;

        /// <summary>
        /// Starts reading update.ini; the result follows through UpdateCheckResult.
        /// </summary>
        public static SystemErrorCodes StartUpdateCheck(string currentVersion)
        {
            Uri uri;
            if (!Uri.TryCreate(Manager.Locations.GetUpdateIniUri(), UriKind.Absolute, out uri))
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            string iniText = null;
            HttpRequest request = new HttpRequest();
            request.UseSystemDefaultProxy = true;
            bool started = request.Start(
                delegate(object sender, HttpRequest.WebCBEventArgs args)
                {
                    if (!args.IsResponseNotRead && ((HttpWebResponse)args.Response).StatusCode == HttpStatusCode.OK)
                        iniText = args.RequestReadData.ToString();
                    return HttpRequest.WebCBRet.Continue;
                },
                delegate(object sender, HttpRequest.ResultEventArgs args)
                {
                    SystemErrorCodes rc;
                    UpdatesIni ini = null;
                    if (!args.Success)
                        rc = args.Reason == HttpRequest.EndHttpRequestReason.Timeout ? SystemErrorCodes.WAIT_TIMEOUT : SystemErrorCodes.ERROR_NO_NETWORK;
                    else if (iniText == null)
                        rc = SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                    else
                    {
                        rc = SystemErrorCodes.ERROR_SUCCESS;
                        ini = UpdatesIni.Parse(iniText, currentVersion);
                    }
                    UpdateCheckResultEventHandler handler = UpdateCheckResult;
                    if (handler != null)
                        handler(null, new UpdateCheckResultEventArgs(rc, ini));
                },
                null, uri, null);
            return started ? SystemErrorCodes.ERROR_SUCCESS : SystemErrorCodes.ERROR_BUSY;
        }

        /// <summary>
        /// REGERR_NOFIND when no update client is registered or it cannot be started.
        /// </summary>
        public static RegistryError StartUpdateClient(InstallAwareTask task, bool silent)
        {
            string client;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
                    client = key == null ? null : key.GetValue(RegistryValue) as string;
            }
            catch (Exception)
            {
                client = null;
            }
            if (string.IsNullOrEmpty(client))
                return RegistryError.REGERR_NOFIND;
            string args = task == InstallAwareTask.eInstallAwareTask_Update ? "/update" : "/repair";
            if (silent)
                args += " /s";
            try
            {
                System.Diagnostics.Process.Start(client, args);
                return RegistryError.REGERR_OK;
            }
            catch (Exception)
            {
                return RegistryError.REGERR_NOFIND;
            }
        }
    }
}
