using System.Windows;
using MVShared.MView.BaseClasses;
using TAHMVMStatic = BELVOLIA.Shared.MView.TAHMVMStatic;
using BELVOLIA.Pages.PageStatusCheck;
using BELVOLIA.Pages.PageSystemDiag;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace BELVOLIA.NavigTop
{
 /// <summary>
 /// Every lifecycle override forwards itself to the matching PageCalled method, so page handling
 /// stays in the shared base.
 /// </summary>
 internal class VMLNavigTop : MVShared.MView.BaseClasses.VMLPageBase
  , IVMLNavigTop
 {
  #region Properties

  protected VMNavigTop vm;

  #endregion

  #region Constructor
  public VMLNavigTop()
  {
  }
  #endregion


  #region Methods for page handling with VIConvMain

  /// <summary>
  /// Called when the page is initialized first time.
  /// Determines the associated View Model of the page.
  /// </summary>
  public override void OnInitPage()
  {
   base.OnInitPage();
   this.PageCalledOnInitPage(this);
   // The view model is fetched only after the base initialisation, so SetStack has nothing to
   // forward to until this has run.
   this.vm = base.GetVM<VMNavigTop>();
  } //end OnInitPage


  /// <summary>
  /// Called when the page enters the active state.
  /// </summary>
  /// <returns>Return value must be "true" if the page can enter the active state;
  /// otherwise, the return value must be "false"</returns>
  public override bool OnSetActive()
  {
   // Returns false to keep the page from becoming active; the decision is left to the base
   // handler.
   return this.PageCalledOnSetActive(this);
  } //end OnSetActive


  /// <summary>
  /// Shows the Page.
  /// </summary>
  public override void OnShowPage()
  {
   this.PageCalledOnShowPage(this);
  } //end OnShowPage


  /// <summary>
  /// Called when the page leaves the active state.
  /// </summary>
  public override bool OnKillActive()
  {
   return this.PageCalledOnKillActive(this);
  } //end OnKillActive


  /// <summary>
  /// Hides the Page.
  /// </summary>
  public override void OnHidePage()
  {
   this.PageCalledOnHidePage(this);
  } //end OnHidePage


  /// <summary>
  /// Clean up the page management when the page is nevermore used. 
  /// </summary>
  public override void OnCleanupPage()
  {
   this.PageCalledOnCleanupPage(this);
  } //end OnCleanupPage


  /// <summary>
  /// Queries whether the page has been modified.
  /// </summary>
  /// <returns></returns>
  public override bool OnQueryIsModified()
  {
   return this.PageCalledOnQueryIsModified(this);
  } //end OnQueryIsModified


  /// <summary>
  /// Called when the current page changes. 
  /// Allows the current page to confirm that it can be changed or the wizard dialog 
  /// closed.
  /// </summary>
  /// <returns></returns>
  public override bool OnQueryCancel()
  {
   return this.PageCalledOnQueryCancel(this);
  } //end OnQueryCancel


  /// <summary>
  /// Called when the user selects the Cancel button of the wizard dialog.
  /// </summary>
  public override void OnCancel()
  {
   this.PageCalledOnCancel(this);
  } //end OnCancel

  #endregion PageMethods FromVIConvMain

  #region Methods for IVMLNavigTop

  /// <summary>
  /// Set the Uribackstack "_vpgeBSInfoStack"
  /// for  update the BackButton in the ListBox
  /// </summary>
  /// <param name="_vpgeBSInfoStack">
  /// The Uribackstack "_vpgeBSInfoStack"
  /// contains the Information about the historylist of pages reached by the user.
  /// Updated every time the page is changed</param>
  /// <param name="actPage">The actual page in Viewlayer Layout type cast to VMLPageBase</param>
  /// <returns></returns>
  public bool SetStack(VPageBackStackInfoStack _vpgeBSInfoStack, VMLPageBase actPage)
  {
   // Returns false when OnInitPage has not run yet and the view model is still null; actPage is
   // not used.
   bool returnValue = false;

   if (this.vm != null)
   {
    // Called on every page change, so the back history shown in the top navigation follows the
    // current stack.
    this.vm.SetStack(_vpgeBSInfoStack);
    returnValue = true;
   }

   return returnValue;
  }

  /// <summary>
  /// Sets the enabled state of the Back Button
  /// </summary>
  /// <param name="enable"></param>
  public void SetBackButtonEnable(bool enable)
  { 
  }

  #endregion
 }
}
