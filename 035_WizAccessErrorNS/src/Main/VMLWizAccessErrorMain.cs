/*
 * Coordinates the error wizard's two page managers. Init runs the base setup, then creates the
 * bottom-bar manager and the content page manager, binds each one to this object and to the
 * view-model factory, registers them, and calls Create on the bottom bar first and on the content
 * pages second. Button presses arrive in WizBtnCMD, which passes them to the content manager as
 * next, cancel, apply or finish requests. SelectPageCMD changes no page.
 */
using System.Windows;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;


namespace WizAccessErrorNS.Main
{
  internal class VMLWizAccessErrorMain : VMLMainBase
  {
    #region Privates

    VMLPageManagWizAccessError _vmlPageManag;
    VMLNavigBottomManagWizAccessError _vmlNavigbottomManag;	

    #endregion

    #region c'trs

    public VMLWizAccessErrorMain()
    {
     
    }

    #endregion

    #region implementations

    /// <summary>
    /// Only a request whose target is the nothing ID is examined. When one of the four content
    /// pages is active, the method returns without switching, and every other path also ends
    /// without a page change.
    /// </summary>
    public override void SelectPageCMD(int? sourceID, int? targetID, bool? killstack)
    {
      if (targetID == null)
      {
        return;
      }

      if (targetID == (int)PageIDWizAccessError.nothing)
      {
        int? actPageID = _vmlPageManag.GetActivePageID();
        if (actPageID != null)
        {
          switch (actPageID)
          {
          case (int)PageIDWizAccessError.PageFault:
              {
                //navigation not possible.
                return;
              }
          case (int)PageIDWizAccessError.PageHotlineCall:
            {
              //navigation not possible.
              return;
            }
          case (int)PageIDWizAccessError.PageResult:
            {
              //navigation not possible.
              return;
            }
          case (int)PageIDWizAccessError.PageSolution:
              {
                  //navigation not possible.
                  return;
              }
          }
        }
      }
    }

    /// <summary>
    /// Each bottom button maps to one request on the content manager. The results for cancel and
    /// continue are checked, but every branch ends the method either way, and any other button ID
    /// is ignored.
    /// </summary>
    public override void WizBtnCMD(NavigBottomBtnID? btnID)
    {
      if (btnID == null)
      {
        return;
      }

      if (btnID == NavigBottomBtnID.next)
      {
        _vmlPageManag.ImformCmdReqNext();
        return;
      }
      else if (btnID == NavigBottomBtnID.cancel)
      {
        if (_vmlPageManag.ImformCmdReqCancel())
          return;
      }
      else if (btnID == NavigBottomBtnID.continueBtn)
      {
        if (_vmlPageManag.ImformCmdReqApplyOK())  // similar next
          return;
      }
      else if (btnID == NavigBottomBtnID.finish)
      {
        _vmlPageManag.ImformCmdReqFinish();
      }
    }

    public override bool Init()
    {
      bool bhr = false;

      // The base setup must succeed first; on failure Init returns false before either manager
      // exists.
      bhr = base.Init();
      if (!bhr)
        return bhr;

      // Both managers get the main object and the factory before Create. Create already activates
      // a page, and that page's callbacks reach this object through its manager.
      _vmlNavigbottomManag = new VMLNavigBottomManagWizAccessError();
      _vmlPageManag = new VMLPageManagWizAccessError();

      //bind main to page manager
      _vmlNavigbottomManag.SetVMLMainBase(this);
      _vmlPageManag.SetVMLMainBase(this);

      // bind presentation model to manager
      _vmlNavigbottomManag.SetVMFactory(_ivmFactory);
      _vmlPageManag.SetVMFactory(_ivmFactory);

      AddPageManager(_vmlNavigbottomManag);
      AddPageManager(_vmlPageManag);


      // The bottom bar is created first, so its page exists before the content manager activates
      // its start page. A false result from either Create stops Init with false.
      bhr = _vmlNavigbottomManag.Create();
      if (!bhr)
        return bhr;

      bhr = _vmlPageManag.Create();
      if (!bhr)
        return bhr;
	  
      return bhr;
    }

    #endregion
  }
}
