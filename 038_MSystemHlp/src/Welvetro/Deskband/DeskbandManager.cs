using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using Welvetro.CommonUtils;
using Welvetro.DeskbandUtilities;
using Welvetro.Transferrate;

namespace Welvetro.Deskband
{
    /// <summary>
    /// Keeps the program's deskband (the taskbar toolbar component, shown and hidden through the
    /// shell) informed: the program state and the current transfer rates are published in a small
    /// named shared-memory block that the deskband reads; loading and unloading go through
    /// DeskbandUtilitiesShell, and each change of the deskband's visibility is signalled.
    /// One manager per process (GetInstance).
    /// </summary>
    public class DeskbandManager : IDisposable
    {
        /// <summary>Name of the shared state: int status, double upload, double download (kB/s).</summary>
        public const string StateMapName = "Local\\Netzmanager_DeskbandState";
        private const int StateSize = 4 + 8 + 8;

        public class DeskbandVisibility : EventArgs
        {
            public bool IsVisible { get; private set; }

            public DeskbandVisibility(bool isVisible)
            {
                IsVisible = isVisible;
            }
        }

        private static DeskbandManager _instance;

        private readonly ITrace _tracer;
        private readonly DeskbandUtilitiesShell _shell;
        private readonly IDeskbandCommands _commands;
        private readonly IRegisterForTransferRate _transferRate;
        private readonly object _lock = new object();
        private MemoryMappedFile _stateMap;
        private NMStati _status = NMStati.LORRAVEX_OK_NO_ERROR;
        private double _upload, _download;
        private bool _lastVisible;

        public event EventHandler<DeskbandVisibility> DeskbandVisibilityChanged;

        private DeskbandManager(ITraceFactory traceFactory, DeskbandUtilitiesShell shell, IDeskbandCommands commands, IRegisterForTransferRate transferRate)
        {
            _tracer = traceFactory.GetDebugTracer();
            _shell = shell;
            _commands = commands;
            _transferRate = transferRate;
            try
            {
                _stateMap = MemoryMappedFile.CreateOrOpen(StateMapName, StateSize);
            }
            catch (Exception e)
            {
                _tracer.Writeline("DeskbandManager: no shared state ({0})", e.Message);
            }
            if (_transferRate != null)
            {
                _transferRate.RegisterWithSource(OnTransferRate, _tracer, v => v / 1024.0, v => v / 1024.0, _tracer.TraceException, "deskband");
            }
            _lastVisible = _shell.IsDeskbandShown();
            Publish();
        }

        public static DeskbandManager Create(ITraceFactory traceFactory, DeskbandUtilitiesShell shell, IDeskbandCommands commands, IRegisterForTransferRate transferRate)
        {
            ParameterTester.TestObjectArgumentsOnNull(traceFactory, shell, commands);
            _instance = new DeskbandManager(traceFactory, shell, commands, transferRate);
            return _instance;
        }

        /// <summary>The manager of this process; null before Create and after Dispose.</summary>
        public static DeskbandManager GetInstance()
        {
            return _instance;
        }

        /// <summary>The deskband's menu commands.</summary>
        public IDeskbandCommands Commands
        {
            get { return _commands; }
        }

        public NMStati Status
        {
            get { lock (_lock) return _status; }
        }

        public bool IsDeskbandVisible()
        {
            return _shell.IsDeskbandShown();
        }

        public void LoadDeskband()
        {
            _shell.ShowDeskband();
            Publish();
            CheckVisibility();
        }

        public void UnloadDeskband()
        {
            _shell.HideDeskband();
            CheckVisibility();
        }

        public void SignalStatus(NMStati status)
        {
            lock (_lock) _status = status;
            Publish();
        }

        /// <summary>Publishes the current state again, e.g. after the main window changed.</summary>
        public void ResignalStatus()
        {
            Publish();
        }

        /// <summary>The deskband (re)appeared: it gets the current state and its visibility is checked.</summary>
        public void DeskbandSaysHelloCallback()
        {
            Publish();
            CheckVisibility();
        }

        public void UnregisterAllVisibilityEventHandlers()
        {
            DeskbandVisibilityChanged = null;
        }

        private void OnTransferRate(double upload, double download)
        {
            lock (_lock)
            {
                _upload = upload;
                _download = download;
            }
            Publish();
        }

        private void CheckVisibility()
        {
            bool visible = _shell.IsDeskbandShown();
            if (visible == _lastVisible) return;
            _lastVisible = visible;
            var handler = DeskbandVisibilityChanged;
            if (handler != null) handler(this, new DeskbandVisibility(visible));
        }

        private void Publish()
        {
            lock (_lock)
            {
                if (_stateMap == null) return;
                try
                {
                    using (MemoryMappedViewAccessor view = _stateMap.CreateViewAccessor(0, StateSize))
                    {
                        view.Write(0, (int)_status);
                        view.Write(4, _upload);
                        view.Write(12, _download);
                    }
                }
                catch (Exception e)
                {
                    _tracer.TraceException(e);
                }
            }
        }

        public void Dispose()
        {
            if (_transferRate != null) _transferRate.UnregisterFromSource(OnTransferRate);
            lock (_lock)
            {
                if (_stateMap != null) _stateMap.Dispose();
                _stateMap = null;
            }
            if (_instance == this) _instance = null;
        }
    }
}
