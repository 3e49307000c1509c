using System;
using System.Windows;

using MInfraIS2IF.Repository;
using MInfraIS2IF;
using MSystem;
using MSystem.Repository;
using MSystem.Clients.ExtApps;
using MSystem.Financial;
using MSystem.Net;
using MSystem.User;

using MCommon;
using MCommon.FolderBrowser;
using MSharedIS2IF.Appearance;
using MSharedIS2IF.Net;

using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;

using DlgManagerNS.Shared.View.Helper;
using DlgManagerNS.Shared.View.Resources;
using DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems
{
    /// <summary>
    /// View model of the own shares troubleshooting page. The parameter comes from the page logic
    /// object, so it is only reachable once that object is attached.
    /// </summary>
    public class VMPageDlgSolveOwnSharesProblems : VMPageBase
    {
        public VMLPageDlgSolveOwnSharesProblems vml
        {
            get
            {
                return GetVML<VMLPageDlgSolveOwnSharesProblems>();
            }
        }

        /// <summary>
        /// Each read goes through vml, so a missing page logic object fails here and not at
        /// construction.
        /// </summary>
        public DlgSolveOwnSharesProblemsParameter param
        {
            get
            {
                return vml.GetParam<DlgSolveOwnSharesProblemsParameter>();
            }
        }

        /// <summary>
        /// The design time check exists, but nothing is done in either branch.
        /// </summary>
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
