using System;
using System.Windows;
using LORRAVEX.Model;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using BELVOLIA.Main;
using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA
{
    /// <summary>Start parameters of the main window: the pages to open (the last stack when restoring).</summary>
    public class LORRAVEXAppParameter : ParameterBase
    {
        public PageIDApp[] StartPages { get; set; }
    }

    /// <summary>
    /// The application object's handle on the main window: builds MainStarter (window, view
    /// models, page managers, update and usage-report components), starts it with the parameter
    /// and passes the application's requests on to it.
    /// </summary>
    public class LORRAVEXApp
    {
        private MainStarter _starter;

        public bool Start(LORRAVEXAppParameter parameter)
        {
            _starter = new MainStarter();
            bool started = _starter.InitWithParameter(parameter);
            Window main = _starter.GetMainWindow();
            if (started && main != null)
            {
                // The update components start once the main window has been loaded.
                main.Loaded += (s, e) => _starter.MainWindowLoaded(main);
            }
            return started;
        }

        public Window GetMainwin()
        {
            return _starter == null ? null : _starter.GetMainWindow();
        }

        /// <summary>Shows the main window, restored and activated.</summary>
        public void RestoreMainbinIfMinimized()
        {
            if (_starter != null) _starter.ShowMainWindow();
        }

        public bool Hide()
        {
            return _starter != null && _starter.Hide();
        }

        public PageIDApp[] GetDisplayPageStack()
        {
            return _starter == null ? null : _starter.GetPageStackPageIDs();
        }

        public bool IsFirstSession
        {
            get { return _starter != null && _starter.IsFirstSession; }
        }

        public void SetInetAvailableStateChanged(bool available)
        {
            if (_starter != null) _starter.SignalInetAvailState(available);
        }

        public IHSDBUpdateSignalExternal GetIHSDBUpdateSignalExternal()
        {
            return _starter == null ? null : _starter.GetHSDBUpdateExternal();
        }

        public IInPixReporting GetIInPixReporting()
        {
            return _starter == null ? null : _starter.GetInPixReporting();
        }

        public IDTAGServicesAccess GetSELROLIAServicesStatusChecker()
        {
            return _starter == null ? null : _starter.GetSELROLIAServicesManagExt();
        }

        /// <summary>The user asked for an update check: it runs as on the first load, reporting every outcome.</summary>
        public void CallMannualUpdate4GUIOrErr(Window parent)
        {
            if (_starter != null) _starter.MainWindowLoaded(parent);
        }

        /// <summary>Before the window closes: waits for a running hotspot database update.</summary>
        public bool WndClosingPreprocess()
        {
            return _starter == null || _starter.CheckHSDBUpdateFinished();
        }

        /// <summary>The session ends: update components and usage reports stop (pending reports are stored).</summary>
        public void PackageMngr_Callback_Application_Unloaded()
        {
            if (_starter != null) _starter.InitFails();
        }

        public void Cleanup()
        {
            if (_starter == null) return;
            _starter.InitFails();
            _starter = null;
        }
    }
}
