using System;
using System.Collections.Generic;
using System.Linq;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using BELVOLIA.Shared.View.Helper;
using MVShared.View.Helper;


namespace BELVOLIA.NavigLeft
{
  /// <summary>
  /// Class for (Logical View - Model)
  /// 
  /// describes the LogicalPage checker!!!
  /// the VML gives you support when your page is changing... calling the methods OnInitPage, OnCleanupPage etc.
  /// 
  /// INTERFACE Implementation: IVMLNavigTop
  /// </summary>
  internal class VMLNavigLeft : VMLPageBase, IVMLNavigTop
  {
    #region Construct
    public VMLNavigLeft() : base()
    {
    }
    #endregion



    #region vm
    /// <summary>
    /// Resolved through GetVM on every access; no ViewModel reference is kept in this class.
    /// </summary>
    public VMNavigLeft vm
    {
      get
      {
        return GetVM<VMNavigLeft>();
      }
    }
    #endregion



    #region OnInitPage

    /// <summary>
    /// Called when the page should init its state
    /// </summary>
    public override void OnInitPage()
    {
      // The base init runs before the page registers itself, so base state is ready when the
      // registration sees this page.
      base.OnInitPage();

      // Every lifecycle hook in this class forwards itself to the matching PageCalled method, so
      // the base class decides results and side effects.
      base.PageCalledOnInitPage(this);
    }
    #endregion


    #region OnSetActive

    /// <summary>
    /// Called when the page has become the active page
    /// </summary>
    public override bool OnSetActive()
    {
      return base.PageCalledOnSetActive(this);
    }
    #endregion


    #region OnShowPage

    /// <summary>
    /// Called when the page is about to display
    /// </summary>
    public override void OnShowPage()
    {
      base.PageCalledOnShowPage(this);
    }
    #endregion


    #region OnKillActive

    /// <summary>
    /// Called when the page has to hide
    /// </summary>
    public override bool OnKillActive()
    {
      return base.PageCalledOnKillActive(this);
    }
    #endregion


    #region OnHidePage

    /// <summary>
    /// Called when the page is about to be hidden
    /// </summary>
    public override void OnHidePage()
    {
      base.PageCalledOnHidePage(this);
    }
    #endregion


    #region OnCleanupPage

    /// <summary>
    /// Called when the page should clean up any allocated memory or handles
    /// </summary>
		public override void OnCleanupPage()
    {
      base.PageCalledOnCleanupPage(this);
    }
    #endregion


    #region OnQueryIsModified

    /// <summary>
    /// Called when the page is queried if it is modifying
    /// </summary>
    public override bool OnQueryIsModified()
    {
      return base.PageCalledOnQueryIsModified(this);
    }
    #endregion


    #region OnQueryCancel

    /// <summary>
    /// Called when the page is queried if it is canceled
    /// </summary>
    public override bool OnQueryCancel()
    {
      return base.PageCalledOnQueryCancel(this);
    }
    #endregion


    #region OnCancel

    /// <summary>
    /// Called when the page is canceld
    /// </summary>
    public override void OnCancel()
    {
      base.PageCalledOnCancel(this);
    }
    #endregion




    #region IVMLNavigTop

    /// <summary>
    /// Set back stack to another page
    /// </summary>
    /// <param name="_vpgeBSInfoStack">Stack with pake infos</param>
    /// <param name="actPage">Logical part from active page</param>
    /// <returns>TRUE if the stack has set to active page</returns>
    public Boolean SetStack(VPageBackStackInfoStack _vpgeBSInfoStack, VMLPageBase actPage)
    {
      Boolean retVal = false;

      // A null page or a page without an ID leaves the links unchanged and returns false.
      if ((actPage != null) && (actPage.ID != null))
      {
        // The ID is cast straight to PageIDApp, so IDs of other page enums would select the wrong
        // link.
        PageIDApp id = (PageIDApp)actPage.ID.Value;

        vm.SetActiveLink(id);
        retVal = true;
      }

      return retVal;
    }


    /// <summary>    
    /// Not supported
    /// Set back button for actual page enable or disable
    /// </summary>
    /// <param name="enable">TRUE == push button</param>
    public void SetBackButtonEnable(Boolean enable)
    {
    }
    #endregion

  }
}
