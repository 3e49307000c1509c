/*
 * Manages the dialog's bottom navigation bar as its own single page. Create runs the base setup
 * first, then registers and activates a VMLNavigBottom page. Every lifecycle and navigation
 * callback approves, and modification is reported from the page itself. SetButtonNavigation passes
 * button changes on to whichever page is active.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using DlgManagerNS.Shared.View.Helper;

namespace DlgManagerNS.Shared.MView
{
  class VMLNavigBottomManagDlgManager : VMLPageManagBase, IVMLWizNavigButton
  {
    public override bool OnRealizePageView(VMLPageBase newPage)
    {
      return base.OnRealizePageView(newPage);
    }

    public override bool Create()
    {
      bool result = false;

      // A failed base setup ends Create before any page is added.
      result = base.Create();

      if(!result)
        return result;

      DlgManagerNS.NavigBottom.VMLNavigBottom page = new DlgManagerNS.NavigBottom.VMLNavigBottom();

      page._PM = this;
      this.AddPage(page, (int)PageIDDlgManager.NavigBottom);

      result = this.SetActivePage((int)PageIDDlgManager.NavigBottom, false);

      return result;
    }

    public override void PageCalledOnInitPage(VMLPageBase page)
    {
      base.PageCalledOnInitPage(page);
    }

    public override bool PageCalledOnSetActive(VMLPageBase page)
    {
      return true;
    }

    public override void PageCalledOnShowPage(VMLPageBase page)
    {
    }

    public override bool PageCalledOnKillActive(VMLPageBase page)
    {
      return true;
    }

    public override void PageCalledOnHidePage(VMLPageBase page)
    {
    }

    public override void PageCalledOnCleanupPage(VMLPageBase page)
    {
    }

    public override bool PageCalledOnQueryIsModified(VMLPageBase page)
    {
      if(page == null)
        return false;

      return page.IsModified;
    }

    public override bool PageCalledOnQueryCancel(VMLPageBase page)
    {
      return true;
    }

    public override void PageCalledOnCancel(VMLPageBase page)
    {
    }

    public override bool PageCalledOnApply(VMLPageBase page)
    {
      return true;
    }

    public override void PageCalledOnOK(VMLPageBase page)
    {
    }

    public override bool PageCalledOnNext(VMLPageBase page)
    {
      return true;
    }

    public override bool PageCalledOnBack(VMLPageBase page)
    {
      return true;
    }

    public override bool PageCalledOnFinish(VMLPageBase page)
    {
      return true;
    }


    /// <summary>
    /// Forwards to the active page only when it implements IVMLWizNavigButton. With no active page,
    /// or one without that interface, the result is false.
    /// </summary>
    public bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
    {
      bool result = false;

      VMLPageBase vmlPage = GetActivePage();

      if(vmlPage != null) {
        IVMLWizNavigButton si = vmlPage as IVMLWizNavigButton;

        if(si != null) {
          result = si.SetButtonNavigation(id, para);
        }
      }

      return result;
    }
  }
}
