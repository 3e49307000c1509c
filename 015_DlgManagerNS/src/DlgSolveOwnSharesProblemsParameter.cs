/*
 * Sets up the start parameters for the own-shares problem dialog: its start mode, a visible button
 * bar, the title, and a fixed manual size of 500 by 290. Result starts as None.
 */
using DlgManagerNS.Shared.MView;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgSolveOwnSharesProblemsParameter : DlgManagerParameter
    {
        public SolveOwnSharesProblemsResult Result { get; set; }

        public DlgSolveOwnSharesProblemsParameter()
            : base()
        {
            _startMode = DlgManagerStartMode.DlgSolveOwnSharesProblems;
            _buttonBarVisibility = Visibility.Visible;
            _windowTitle = "Netzmanager";
            Result = SolveOwnSharesProblemsResult.None;

            // window size
            SizeToContent = SizeToContent.Manual;
            Width = 500;
            Height = 290;
        }
    }
}
