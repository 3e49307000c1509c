/*
 * Wraps a modal dialog for choosing a connection to dial, driven by a DlgManager. The caller and
 * the dialog exchange data through one shared DlgDialConnectionParameter instance. The static Show
 * sets the connection type, calls Init, and shows the dialog modally. It then reads the result and
 * the chosen connection back from the parameter, and only after that calls Cleanup.
 */
using System.Windows;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Main;
using MVShared.MView;

namespace DlgManagerNS
{
    /// <summary>
    /// Dialog zum Wählen einer Verbindung.
    /// </summary>
    public class DlgDialConnection : DlgStarterBase
    {
        /// <summary>
        /// DlgManager konfigurieren.
        /// </summary>
        private DlgDialConnectionParameter _parameter;

        /// <summary>
        /// CTOR.
        /// </summary>
        /// <param name="owner">Das Besitzerfenster.</param>
        public DlgDialConnection(Window owner)
            : base()
        {
            this._parameter = new DlgDialConnectionParameter();
            // The manager receives the same parameter instance kept in _parameter, which is why
            // ShowDialog and GetConnectionToDial can read outputs from it afterwards.
            this._dlgManager = new DlgManager(owner, this._parameter);
        }
        /// <summary>
        /// Initialisiert den DlgManager.
        /// </summary>
        /// <returns>Ergebnis der Initialisierung.</returns>
        public bool Init()
        {
            return this._dlgManager.Init();
        }
        /// <summary>
        /// Zeigt den Dialog modal an.
        /// </summary>
        /// <returns>Das Ergebnis des Dialogs.</returns>
        protected DlgDialConnectionResult ShowDialog()
        {
            this._dlgManager.ShowDialog();
            // Read only after the modal call returns; stays None from the parameter defaults if
            // nothing sets it.
            return this._parameter.dlgDialConnectionResult;
        }
        private void SetConnectionType(DlgDialConnectionType connType)
        {
            this._parameter.ConnectionType = connType;
        }
        private MVShared.MView.VMDConnection GetConnectionToDial()
        {
            if (this._parameter != null)
            {
                return this._parameter.ConnectionToDial;
            }
            // Yields null when no parameter exists, so callers of Show must handle a null
            // connection.
            return null;
        }
        public static DlgDialConnectionResult Show(Window owner, DlgDialConnectionType connType, out MVShared.MView.VMDConnection connectionToDial)
        {
            DlgDialConnectionResult result = DlgDialConnectionResult.None;
            DlgDialConnection messageBox = new DlgDialConnection(owner);
            // The type goes into the parameter before Init and ShowDialog run.
            messageBox.SetConnectionType(connType);
            messageBox.Init();
            result = messageBox.ShowDialog();
            // Both outputs are taken before Cleanup is called.
            connectionToDial = messageBox.GetConnectionToDial();
            messageBox.Cleanup();
            return result;
        }
    }

    public class DlgDialConnectionParameter : DlgManagerParameter
    {
        public DlgDialConnectionType ConnectionType { get; set; }
        public DlgDialConnectionResult dlgDialConnectionResult { get; set; }
        public MVShared.MView.VMDConnection ConnectionToDial { get; set; }

        /// <summary>
        /// Defaults.
        /// </summary>
        public DlgDialConnectionParameter()
            : base()
        {
            this._startMode = DlgManagerStartMode.DlgDialConnection;
            this._windowTitle = "Netzmanager";
            this._buttonBarVisibility = Visibility.Visible;
            // Result and connection type default to None, so unset values read back as None.
            this.dlgDialConnectionResult = DlgDialConnectionResult.None;
            this.ConnectionType = DlgDialConnectionType.None;

            // Fixed window size of 500 by 400.
            this.Width = 500d;
            this.Height = 400d;
        }
    }
}
