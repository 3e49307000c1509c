/*
 * View model for the own-shares troubleshooting page. It reaches its logic page through GetVML and
 * reads the dialog parameter through that logic page's GetParam. Both are looked up on every
 * access, so param depends on vml being available.
 */
using System;
using System.Windows;

using MInfraIS2IF;

using MCommon;

using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;

using DlgManagerNS.Shared.View.Helper;
using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems
{
    public class VMPageDlgSolveOwnSharesProblems : VMPageBase
    {
        public VMLPageDlgSolveOwnSharesProblems vml
        {
            get
            {
                return GetVML<VMLPageDlgSolveOwnSharesProblems>();
            }
        }

        public DlgSolveOwnSharesProblemsParameter param
        {
            get
            {
                return vml.GetParam<DlgSolveOwnSharesProblemsParameter>();
            }
        }

        public VMPageDlgSolveOwnSharesProblems()
        {
            // Are we in design mode?
            if (HelperDesignTime.IsInDesignTime == true)
            {
                // No Action
            }
        }
    }
}
