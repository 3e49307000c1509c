/*
 * Owns a ComponentListEngine and the online-triggered components it runs, and is the entry point
 * the application uses to drive them. Create builds the manager around the application callback.
 * Init must then create the seven components, set their first Check flags and register them with
 * the engine, which also serves as their shared context. The public Activate and Set methods raise
 * flags on single components, and SignalInetAvailState passes changes in internet availability to
 * the engine. As the UpdateIni component's IUpdateIniSignal, it spreads UpdatesIni results to the
 * push-info component and to the application's online-check parameters.
 */
#define INETACTION_DEBUG

using System;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Encryption;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.NMUpdate;
using Welvetro.MSystemHlp.OS;
using LORRAVEX.Model.INetAvailManager.Components;

namespace LORRAVEX.Model.INetAvailManager
{
    public class INetAvailManager : IUpdateIniSignal
    {
        #region ##### fields not related to components #####

        /// <summary>
        /// Application callback, checked by ParameterTester in the constructor and handed on to
        /// most components.
        /// </summary>
        private readonly IINetAvailManagerSignal _iINetAvailManagerSignal;

        #endregion

        #region ##### fields related to components #####

        /// <summary>
        /// Created in the constructor; it holds the registered components and is also given to each
        /// of them as its IComponentContext.
        /// </summary>
        readonly ComponentListEngine _CompListEngine;

        /// <summary>
        /// The component references stay null until Init runs, and each public method that uses one
        /// returns early or gives a default while it is null.
        /// </summary>
        UsedInpixComp _Comp_UsedInpix;
        UpdateIniComp _Comp_UpdateIni;
        HSDBUpdateComp _Comp_HSDBUpdate;
        PushInfoUpdateComp _Comp_PushInfoUpdate;
        FirmwareXmlComp _Comp_FirmwareXml;
        SELROLIAUserLoginComp _Comp_SELROLIAUserLogin;
        BandbreitenLoginComp _Comp_BandbreitenAnalyse;

        #endregion

        public delegate SystemErrorCodes ActionUpdater_DoUpdate();

        /// <summary>
        /// Factory for the private constructor; Init must still be called before any component
        /// exists.
        /// </summary>
        public static INetAvailManager Create(
            IINetAvailManagerSignal lorravexApp)
        {
            return new INetAvailManager(lorravexApp);
        }

        INetAvailManager(
            IINetAvailManagerSignal lorravexApp)
        {
            ParameterTester.TestObjectArgumentsOnNull(lorravexApp);
            _iINetAvailManagerSignal = lorravexApp;

            // initalize

            _CompListEngine = ComponentListEngine.Create();
        }

        public void Init(
            IUsedInpixSignal iUsedInpixSignal,
            IUpdateConfig iUpdateConfig,
            IHSDBUpdateConfig iHSDBUpdateConfig,
            IPushInfoUpdateSignal iPushInfoUpdateSignal,
            ISelroliaUserLoginConfig iSelroliaUserLoginConfig)
        {
            // Only these two are checked here; the other configs and signals reach the components
            // as given.
            ParameterTester.TestObjectArgumentsOnNull(
                iUsedInpixSignal,
                iUpdateConfig
                );

            // The engine is both the list the components are added to and the context each one is
            // created with.
            IComponentContext context = _CompListEngine;

            _Comp_UsedInpix = UsedInpixComp.Create(
                context,
                _iINetAvailManagerSignal,
                iUsedInpixSignal);
            // UsedInpix, UpdateIni (with next-load check) and HSDBUpdate start flagged, so they
            // report pending from the start; the other four wait for a flag from the Activate or
            // Set methods or from UpdatesIni results.
            _Comp_UsedInpix.Check = true;
            _CompListEngine.AddComponent(_Comp_UsedInpix);

            _Comp_UpdateIni = UpdateIniComp.Create(
                context,
                _iINetAvailManagerSignal,
                iUpdateConfig,
                this);
            _Comp_UpdateIni.Check = true;
            _Comp_UpdateIni.NextLoadCheck = true;
            _CompListEngine.AddComponent(_Comp_UpdateIni);

            _Comp_HSDBUpdate = HSDBUpdateComp.Create(
                context,
                _iINetAvailManagerSignal,
                iHSDBUpdateConfig);
            _Comp_HSDBUpdate.Check = true;
            _CompListEngine.AddComponent(_Comp_HSDBUpdate);

            _Comp_PushInfoUpdate = PushInfoUpdateComp.Create(
                context,
                iPushInfoUpdateSignal);
            _CompListEngine.AddComponent(_Comp_PushInfoUpdate);

            _Comp_FirmwareXml = FirmwareXmlComp.Create(
                context,
                _iINetAvailManagerSignal);
            _CompListEngine.AddComponent(_Comp_FirmwareXml);

            _Comp_SELROLIAUserLogin = SELROLIAUserLoginComp.Create(
                context,
                _iINetAvailManagerSignal,
                iSelroliaUserLoginConfig);
            _CompListEngine.AddComponent(_Comp_SELROLIAUserLogin);

            _Comp_BandbreitenAnalyse = BandbreitenLoginComp.Create(
                context,
                _iINetAvailManagerSignal,
                iSelroliaUserLoginConfig);
            _CompListEngine.AddComponent(_Comp_BandbreitenAnalyse);
            // The login component forwards its bandwidth hook calls to this instance, so this
            // assignment must happen before those hooks are used.
            _Comp_SELROLIAUserLogin.BandbreitenAnalyseComp = _Comp_BandbreitenAnalyse;
        }

        public void Cleanup()
        {
            // Only the engine's list is emptied; the component fields keep their references.
            _CompListEngine.RemoveAllComponents();
        }

        #region ##### INetAvailManager public #####

        public string GetPendingComponents()
        {
            return _CompListEngine.PendingComponents();
        }

        public void SignalInetAvailState(
            bool state)
        {
            _CompListEngine.SignalInetAvailState(state);
        }

        public bool IsHSDBUpdateFinished()
        {
            // Without Init there is no update to wait for, so it counts as finished.
            if (_Comp_HSDBUpdate == null)
            {
                return true;
            }

            return _Comp_HSDBUpdate.UpdateFinished;
        }

        //nur von UI aufzurufen!! dies ist ein spezieller Hack, weil die
        // UI direkt das UpdateIni Flag setzt, um ein sofortiges Update zu machen
        public void ActivateUpdateIniComponent(
            bool bNextLoadCheck)
        {
            if (_Comp_UpdateIni == null)
            {
                return;
            }

            // Both flags are set before the engine is signalled, so the UpdateIni component is
            // already pending when SignalInetAvailState(true) reaches the engine.
            _Comp_UpdateIni.Check = true;
            _Comp_UpdateIni.NextLoadCheck = bNextLoadCheck;
            _CompListEngine.SignalInetAvailState(true);
        }

        public void ActivateFirmwareXmlComponent()
        {
            if (_Comp_FirmwareXml == null)
            {
                return;
            }

            // Only raises the flag; unlike ActivateUpdateIniComponent, nothing here signals the
            // engine.
            _Comp_FirmwareXml.Check = true;
        }

        public void ActivateHSDBUpdateComponent()
        {
            if (_Comp_HSDBUpdate == null)
            {
                return;
            }

            _Comp_HSDBUpdate.Check = true;
        }

        public void SetMedienCenterLogin(
            bool check)
        {
            if (_Comp_SELROLIAUserLogin == null)
            {
                return;
            }

            _Comp_SELROLIAUserLogin.CheckMedienCenterLogin = check;
        }

        public void SetMeineDiensteLogin(
            bool check)
        {
            if (_Comp_SELROLIAUserLogin == null)
            {
                return;
            }

            _Comp_SELROLIAUserLogin.CheckMeineDiensteLogin = check;
        }

        public void SetBandbreitenAnalyseLogin(
            bool check)
        {
            if (_Comp_BandbreitenAnalyse == null)
            {
                return;
            }

            // The bandwidth-analysis flag lives on its own component, not on the SELROLIA login
            // component.
            _Comp_BandbreitenAnalyse.DoCheck = check;
        }

        //HS-Upddate-Felder in NetManager setzen
        public void SaveHSDBUpdateResultToConfig(
            SystemErrorCodes rc,
            HotspotDB.UpdateResultEventArgs args)
        {
            if (_Comp_HSDBUpdate == null)
            {
                return;
            }

            // Forwards to the HSDB component, which holds the HSDB config; ignored before Init.
            _Comp_HSDBUpdate.SaveHSDBUpdateResultToConfig(
                rc,
                args);
        }

        #endregion

        #region ##### IUpdateIniSignal #####

        void IUpdateIniSignal.ActivateDependentComponents()
        {
            if (_Comp_FirmwareXml == null)
            {
                return;
            }

            // Flags the firmware XML component, which Init leaves unflagged.
            _Comp_FirmwareXml.Check = true;
        }

        private void FillUpdateIniDataIsNM(
            UpdatesIni updatedata)
        {
            // Each field is decrypted on its own; an empty field, a decryption error or a
            // non-numeric count leaves that value at its default of 0 or empty, and
            // SetOnlineCheckParams is still called with the defaults.
            int iOnlineMsg = 0;
            if (!string.IsNullOrEmpty(updatedata.Data2_107))
            {
                try
                {
                    iOnlineMsg = int.Parse(
                        EncryptionHelper.UnescapeUnicodeInASCIIAndDecrypt(updatedata.Data2_107));
                }
                catch (Exception)
                {
                }
            }

            string szOnlineMsg = string.Empty;
            if (!string.IsNullOrEmpty(updatedata.Data1_107))
            {
                try
                {
                    szOnlineMsg =
                        EncryptionHelper.UnescapeUnicodeInASCIIAndDecrypt(updatedata.Data1_107);
                }
                catch (Exception)
                {
                }
            }

            _iINetAvailManagerSignal.SetOnlineCheckParams(
                szOnlineMsg,
                iOnlineMsg);
        }

        bool IUpdateIniSignal.UpdateIniData(SystemErrorCodes errorCode, UpdatesIni updatedata)
        {
            // Before Init this returns false without telling the application.
            if (_Comp_PushInfoUpdate == null || _Comp_UpdateIni == null)
            {
                return false;
            }

            // Push triggers and online-check parameters are taken only from an error-free result,
            // but the application is told about every result.
            if (SystemErrorCodes.NoError == errorCode)
            {
                _Comp_PushInfoUpdate.SetUpdateIniData(
                    updatedata.PushNotificationTrigger,
                    updatedata.PushNotificationIconsZIPTrigger);

                FillUpdateIniDataIsNM(updatedata);
            }

            // The application gets the result together with the UpdateIni component's DoUpdate
            // method, and its return value becomes this method's result.
            return _iINetAvailManagerSignal.UpdateIniData(
                errorCode,
                updatedata,
                _Comp_UpdateIni.DoUpdate);
        }

        #endregion

        #region ##### Debug support #####

        void INetAvailDebugOut(string str)
        {
            // DebugOutINETACTION has an empty body, so these messages produce no output even
            // though INETACTION_DEBUG is defined at the top.
            DebugOutINETACTION(str);
        }

        /// <summary>
        /// Compiled only in builds that define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        void DebugOut(
            string str)
        {
            OutputHelper.WriteLine("iam: " + str);
        }

        [System.Diagnostics.Conditional("INETACTION_DEBUG")]
        void DebugOutINETACTION(
            string str)
        {
        }

        #endregion
    }
}
