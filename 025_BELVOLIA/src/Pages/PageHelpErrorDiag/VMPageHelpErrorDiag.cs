/*
 * View model for the help and error diagnosis page. It exposes a routed remote-control command and
 * a custom command target, each forwarding to the page's VMLPageHelpErrorDiag through the vml
 * property. It also holds a visibility value for an EasySupport element, which starts collapsed.
 */
using System.Windows;
using System.Windows.Input;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace BELVOLIA.Pages.PageHelpErrorDiag
{
  internal class VMPageHelpErrorDiag : VMPageBase
  {
    #region public variables
    public static readonly RoutedCommand CMDStartRemoteControl = new RoutedCommand("StartRemoteControl", typeof(VMPageHelpErrorDiag));
    #endregion

    #region constructor

    public VMPageHelpErrorDiag()
      : base()
    {
      EasySupportVisibility = new MViewType<Visibility>(Visibility.Collapsed);
      // The handler runs only once this binding is added to the CommandBindings of an element on
      // the command's route.
      BindingCMDStartRemoteControl = new CommandBinding(CMDStartRemoteControl);
      BindingCMDStartRemoteControl.Executed += new ExecutedRoutedEventHandler(BindingCMDStartRemoteControl_Executed);

      CCTActivateEasySupport = new CustomCommandTarget();
      CCTActivateEasySupport.Executed += new CustomMenuItemEventHandler(CCTActivateEasySupport_Executed);

      bool IsInDesignTime = HelperDesignTime.IsInDesignTime;
    }
    #endregion

    #region Properties

    public VMLPageHelpErrorDiag vml
    {
      get
      {
        return (GetVML<VMLPageHelpErrorDiag>());
      }
    }

    public MViewType<Visibility> EasySupportVisibility { get; set; }

    public CustomCommandTarget CCTActivateEasySupport { get; set; }
    private void CCTActivateEasySupport_Executed(object sender, object parameter)
    {
      // vml resolves the companion object through GetVML on every access, so each execution looks
      // it up again.
      vml.CCTActivateEasySupport_Executed();
    }
    public CommandBinding BindingCMDStartRemoteControl { get; private set; }
    private void BindingCMDStartRemoteControl_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      bool bRet = vml.OnCMDStartRemoteControl();
    }
    #endregion
  }
}
