using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using DlgManagerNS.Main;
using System.Windows;

namespace DlgManagerNS
{
    /// <summary>
    /// Dialog zur Behebung von WLAN-Problemen.
    /// </summary>
    public class DlgSolveWlanProblems : DlgStarterBase
    {
        /// <summary>
        /// DlgManager konfigurieren.
        /// </summary>
        private DlgSolveWlanProblemsParameter _parameter;

        /// <summary>
        /// CTOR.
        /// </summary>
        /// <param name="owner">Das Besitzerfenster.</param>
        public DlgSolveWlanProblems(Window owner)
            : base()
        {
            this._parameter = new DlgSolveWlanProblemsParameter();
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
        protected SolveWlanProblemsResult ShowDialog()
        {
            this._dlgManager.ShowDialog();
            return this._parameter.Result;
        }
        /// <summary>
        /// Modal launcher: Init, show, Cleanup; the result of Init is ignored.
        /// </summary>
        public static SolveWlanProblemsResult Show(Window owner)
        {
            SolveWlanProblemsResult result = SolveWlanProblemsResult.None;
            DlgSolveWlanProblems messageBox = new DlgSolveWlanProblems(owner);
            messageBox.Init();
            result = messageBox.ShowDialog();
            messageBox.Cleanup();
            return result;
        }
    }

    /// <summary>
    /// Parameter shared by the manager and the launcher; Result carries the outcome back to the
    /// caller.
    /// </summary>
    public class DlgSolveWlanProblemsParameter : DlgManagerParameter
    {
        /// <summary>
        /// Welcher Button schlussendlich geklickt wurde.
        /// </summary>
        public SolveWlanProblemsResult Result { get; set; }
        /// <summary>
        /// Alle Defaults.
        /// </summary>
        public DlgSolveWlanProblemsParameter()
            : base()
        {
            this._startMode = DlgManagerStartMode.DlgSolveWlanProblems;
            this._buttonBarVisibility = Visibility.Visible;
            this._windowTitle = "Netzmanager";

            this.Result = SolveWlanProblemsResult.None;

            // Fixed size of 500 by 290; the content does not resize the window.
            this.SizeToContent = SizeToContent.Manual;
            this.Width = 500d;
            this.Height = 290d;
        }
    }
}
