/*
 * Backs a page with two hyperlink actions, adding an access ("Zugang hinzufügen") and adding a new
 * e-mail address, both exposed as routed commands. The constructor pairs each static command with
 * its handler in a CommandBinding, which the page's view can register. A handler records the
 * chosen action in param.pageConnectedCMDType and then asks vml._PM for direct navigation, so the
 * navigation step can tell the two choices apart.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;

namespace WizConnectionNS.Pages.PageINetAvailable
{
  /// <summary>
  /// Ansichtsmodell-Klasse für Page VPageINetAvailable
  /// </summary>
  public class VMPageINetAvailable : VMPageBaseEx<VMLPageINetAvailable, WizConnectionParameter>
  {
    public VMPageINetAvailable()
    {
      // The static command fields are initialised before any instance constructor runs, so both
      // bindings get non-null commands.
      BindingCMDConnectedNewConn = new CommandBinding( VMPageINetAvailable.CMDConnectedNewConn,
        HandleExecutedConnectedNewConn );

      BindingCMDConnectedNewEMailAddr = new CommandBinding( VMPageINetAvailable.CMDConnectedNewEMailAddr,
        HandleExecutedConnectedNewEMailAddr );
    }
    public CommandBinding BindingCMDConnectedNewConn { get; set; }
    
    public void HandleExecutedConnectedNewConn( object sender, ExecutedRoutedEventArgs e )
    {
      // With no vml or no _PM the click does nothing and param keeps its previous value.
      if ( this.vml != null && this.vml._PM != null )
      {
        // The choice has to be stored before navigation is requested, because the navigation call
        // receives only vml.
        param.pageConnectedCMDType = PageINetAvailableCMDType.NewConn;
        this.vml._PM.OnRealizePageCMDDirectNavig( this.vml );
      }
    }
    //Command handler for Hyperlink Function "Zugang hinzufügen"
    public static readonly RoutedCommand CMDConnectedNewConn =
      new RoutedCommand( "ConnectedNewConn", typeof( VMPageINetAvailable ) );



    public CommandBinding BindingCMDConnectedNewEMailAddr { get; set; }

    public void HandleExecutedConnectedNewEMailAddr( object sender, ExecutedRoutedEventArgs e )
    {
      if ( this.vml != null && this.vml._PM != null )
      {
        param.pageConnectedCMDType = PageINetAvailableCMDType.NewEMailAddr;
        this.vml._PM.OnRealizePageCMDDirectNavig( this.vml );
      }
    }
    public static readonly RoutedCommand CMDConnectedNewEMailAddr =
      new RoutedCommand( "ConnectedNewEMailAddr", typeof( VMPageINetAvailable ) );
  }
}
