/*
 * Manages the wizard's bottom navigation bar as a one-page manager. Create registers a single
 * VMLNavigBottom page under the NavigBottom ID and activates it. The lifecycle callbacks either
 * accept the request or do nothing, and SetButtonNavigation passes button changes on to whatever
 * page is active.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizAccessErrorNS.NavigBottom;
using WizAccessErrorNS.Shared.View.Helper;

namespace WizAccessErrorNS.Shared.MView
{
  internal class VMLNavigBottomManagWizAccessError : VMLPageManagBase, IVMLWizNavigButton
  {
    #region c'trs/d'trs
    public VMLNavigBottomManagWizAccessError()
	  {

	  }

    #endregion


	
    public override bool OnRealizePageView(VMLPageBase newPage)
    {
      return base.OnRealizePageView(newPage);
    }

    public override bool Create()
    {
      bool bhr = false;

      // If the base Create fails, no page is added and false is returned.
      bhr = base.Create();
      if (!bhr)
        return bhr;

	  VMLNavigBottom vMLNavigBottom = new VMLNavigBottom();
      // _PM is set before AddPage and SetActivePage, so the page already knows its manager when it
      // is activated.
      vMLNavigBottom._PM = this;
      AddPage(vMLNavigBottom, (int)PageIDWizAccessError.NavigBottom);

      bhr = SetActivePage((int)PageIDWizAccessError.NavigBottom, false);
      return bhr;
    }


    #region implementations of bases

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

    /// <summary>
    /// A null page counts as unmodified; otherwise the page's own IsModified flag decides.
    /// </summary>
    public override bool PageCalledOnQueryIsModified(VMLPageBase page)
    {
      return page == null ? false : page.IsModified;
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
    #endregion
   

    #region IVMLWizNavigButton
    /// <summary>
    /// Returns false when no page is active or the active page does not implement
    /// IVMLWizNavigButton. Otherwise it returns the page's own result.
    /// </summary>
    public bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
    {
      bool bhr = false;

      VMLPageBase page = this.GetActivePage();
      if (page != null)
      {
        IVMLWizNavigButton pageNav = page as IVMLWizNavigButton;
        if (pageNav != null)
        {
          bhr = pageNav.SetButtonNavigation(id, para);
        }
      }
      return bhr;
    }
    #endregion
  }
}
