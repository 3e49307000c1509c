using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.Main
{
    /// <summary>
    /// Main logic of the firmware wizard: owns the bottom and top navigation managers and the page
    /// manager, and hands the wizard buttons and the back link of the top bar to the page manager.
    /// </summary>
    internal class VMLWizFWUpdateMain : VMLMainBase
    {
        VMLPageManagWizFWUpdate _vmlPageManag;
        VMLNavigBottomManagWizFWUpdate _vmlNavigBottomManag;
        VMLNavigTopManagWizFWUpdate _vmlNavigTopManag;

        /// <summary>
        /// The back link of the top bar (VMLNavigTop) targets NavTopBack: back in the page stack.
        /// </summary>
        public override void SelectPageCMD(int? sourceID, int? targetID, bool? killstack)
        {
            if (targetID == (int)PageIDWizFWUpdate.NavTopBack)
            {
                _vmlPageManag.ImformCmdReqBack();
            }
        }

        public override void WizBtnCMD(NavigBottomBtnID? btnID)
        {
            if (btnID == null)
            {
                return;
            }

            switch (btnID.Value)
            {
                case NavigBottomBtnID.NavNext:
                    _vmlPageManag.ImformCmdReqNext();
                    break;
                case NavigBottomBtnID.NavPrev:
                    _vmlPageManag.ImformCmdReqBack();
                    break;
                case NavigBottomBtnID.NavAbort:
                    _vmlPageManag.ImformCmdReqCancel();
                    break;
                case NavigBottomBtnID.NavFinish:
                    _vmlPageManag.ImformCmdReqFinish();
                    break;
                case NavigBottomBtnID.NavCommit:
                    _vmlPageManag.ImformCmdReqApplyOK();
                    break;
            }
        }

        /// <summary>
        /// The navigation bars are created first, so they exist when the first page sets its
        /// buttons and back stack.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
                return false;

            _vmlNavigBottomManag = new VMLNavigBottomManagWizFWUpdate();
            _vmlNavigTopManag = new VMLNavigTopManagWizFWUpdate();
            _vmlPageManag = new VMLPageManagWizFWUpdate();

            foreach (VMLPageManagBase manag in new VMLPageManagBase[] { _vmlNavigBottomManag, _vmlNavigTopManag, _vmlPageManag })
            {
                manag.SetVMLMainBase(this);
                manag.SetVMFactory(_ivmFactory);
                AddPageManager(manag);
            }

            return _vmlNavigBottomManag.Create() && _vmlNavigTopManag.Create() && _vmlPageManag.Create();
        }
    }
}
