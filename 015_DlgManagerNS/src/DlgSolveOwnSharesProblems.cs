/*
 * Runs the own-shares problem dialog through the generic dialog manager. The constructor creates
 * the parameter object and passes it to a DlgManager bound to the owner window. After the modal
 * dialog returns, the result is read back from that same parameter. Callers can use the static
 * Show, which runs construct, Init, ShowDialog and Cleanup in that order, or they can call those
 * steps themselves.
 */
using DlgManagerNS.Main;
using System.Windows;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS
{
    #region ownshares problem solver

    public class DlgSolveOwnSharesProblems : DlgStarterBase
    {
        //--------------------- Felder ------------------------
        #region Felder

        private DlgSolveOwnSharesProblemsParameter _parameter;

        #endregion
        //--------------------- Konstruktor -------------------
        #region Konstruktor

        public DlgSolveOwnSharesProblems(Window owner)
        {
            // The parameter must exist before the manager is built, because the manager receives
            // this same instance and the dialog's outcome is later read from it.
            _parameter = new DlgSolveOwnSharesProblemsParameter();
            _dlgManager = new DlgManager(owner , _parameter);
        }
        #endregion

        //--------------------- Methoden ----------------------
        #region Methoden

        public bool Init()
        {
            return _dlgManager.Init();
        }

        public SolveOwnSharesProblemsResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            // This returns whatever was written into the shared parameter while the dialog ran. If
            // nothing wrote to it, it is still None from the parameter's constructor.
            return _parameter.Result;
        }

        static public SolveOwnSharesProblemsResult Show(Window owner)
        {
            SolveOwnSharesProblemsResult res = SolveOwnSharesProblemsResult.None;

            DlgSolveOwnSharesProblems dlgOwnSharesProblems = new DlgSolveOwnSharesProblems(owner);
            dlgOwnSharesProblems.Init();
            res = dlgOwnSharesProblems.ShowDialog();

            dlgOwnSharesProblems.Cleanup();

            return res;
        }
        #endregion
    }
    #endregion
}
