using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgTemplate
{
    /// <summary>
    /// Page VML for the template dialog; every lifecycle call is forwarded to the page manager.
    /// </summary>
    public class VMLPageDlgTemplate : VMLPageBase
    {
        //--------------------- Eigenschaften -----------------

        #region Eigenschaften

        public DlgTemplateParameter param
        {
            get
            {
                return GetParam<DlgTemplateParameter>();
            }
        }

        public VMPageDlgTemplate vm
        {
            get
            {
                return GetVM<VMPageDlgTemplate>();
            }
        }

        #endregion

        //--------------------- Methoden ----------------------

        #region Methoden

        public override void OnInitPage()
        {
            // Base initialisation runs before the manager is told, so the page is ready when the
            // manager sees it.
            base.OnInitPage();

            // Bitte um die Pageazeigung fuers Manag
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Bitte um die Pageazeigung fuers Manag
            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            // Bitte um die Pageazeigung fuers Manag
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            // Bitte um die Pageazeigung fuers Manag
            return base.PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            // Bitte um die Pageazeigung fuers Manag
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            // Bitte um die Pageazeigung fuers Manag
            base.PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            // Bitte um die Pageazeigung fuers Manag
            return base.PageCalledOnQueryIsModified(this);

        }
        public override bool OnQueryCancel()
        {
            // Bitte um die Pageazeigung fuers Manag
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            // Bitte um die Pageazeigung fuers Manag
            base.PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            // Bitte um die Pageazeigung fuers Manag
            return base.PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }


        /// <summary>
        /// Next, Back and Finish results come from the manager: Next and Finish succeed for a page,
        /// Back never does.
        /// </summary>
        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }

        #endregion
    }
}
