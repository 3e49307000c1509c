/*
 * Loads the app-state ini file lazily on first use and exposes its initial signal. InitialSignal
 * and ResetInitialSignal both call Init first. Init builds the file path once from the ini folder
 * and a constant file name, and loads the file only while AppStateIniData reports it is not
 * initialized. Debugout is compiled in only because DEBUG_OUT is defined at the top.
 */
#define DEBUG_OUT

using System.IO;
using System.Diagnostics;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;


namespace BELVOLIA.Shared.Settings
{
    static class AppInitState
    {

        static string _Filename;

        #region Properties
        public static string InitialSignal
        {
            get
            {
                Init();
                return AppStateIniData.InitialSignal;
            }
        }
        #endregion

        #region Public Methods
        public static bool ResetInitialSignal()
        {

            bool success = false;

            Init();
            SystemErrorCodes result = AppStateIniData.ResetInitialSignal(_Filename);
            // A missing file counts as success, as does NoError; any other result code returns
            // false.
            if (SystemErrorCodes.FILE_NOT_FOUND == result)
                success = true;
            if (SystemErrorCodes.NoError == result)
                success = true;

            Debugout("ResetInitialSignal--Success = " + success.ToString());
            return success;
        }
        #endregion
        #region Private Methods
        static void Init()
        {
            if (AppStateIniData.IsInit)
                return;

            // The path is built once and kept, so later loads and resets use the same file.
            if (string.IsNullOrEmpty(_Filename))
                _Filename = Path.Combine(AppStateIniData.strIniFileFolder, Constants.strAppStateFilename);

            AppStateIniData.Load(_Filename);
        }
        #endregion

        #region Logging
        [Conditional("DEBUG_OUT")]
        static void Debugout(string str)
        {
            OutputHelper.WriteLine("AppInitState, Debugout called, " + str);
        }
        #endregion
    }
}
