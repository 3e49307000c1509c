using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;

namespace WizFWUpdateNS.PageRepeaterSuccess
{
  /// <summary>
  /// Klasse zur Steuerung der Seite per ViewModel
  /// </summary>
  public class VMPageRepeaterSuccess : VMPageBase
  {
    #region properties
    /// <summary>
    /// returns the casted pagelogik-instance respectively
    /// </summary>
    public VMLPageRepeaterSuccess vml
    {
      get
      {
        return GetVML<VMLPageRepeaterSuccess>();
      }
    }

    /// <summary>
    /// Proxy to custom commands for custom context menu
    /// </summary>
    public CustomCommandTarget CCTUpdateOtherRepeater { get; private set; }

    #endregion properties

    #region eventhandling
    private void CCTUpdateOtherRepeater_Executed(object sender, object parameter)
    {
      // Goes back to the repeater info page, which updates the next repeater.
      vml._PM.SetActivePage((int)Shared.View.Helper.PageIDWizFWUpdate.PageRepeaterInfo, false, true);
    }
    #endregion eventhandling

    #region constructors object dependencies
    public VMPageRepeaterSuccess()
    {
      // The command is created and wired in the constructor, so CCTUpdateOtherRepeater is never
      // null once the page exists.
      CCTUpdateOtherRepeater = new CustomCommandTarget("Weiteren Speedport W100 Repeater updaten", null, null);
      CCTUpdateOtherRepeater.Executed += CCTUpdateOtherRepeater_Executed;
    }
    #endregion constructors object dependencies
  }//class VMPageRepeaterSuccess
}//namespace WizFWUpdateNS.PageRepeaterSuccess
