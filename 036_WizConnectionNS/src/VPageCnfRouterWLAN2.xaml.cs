using ActiproSoftware.Windows;
using ActiproSoftware.Windows.Controls.Editors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WizConnectionNS.Pages.PageCnfRouterPwd;
using WizConnectionNS.Pages.PageCnfRouterWLAN2;
using WizConnectionNS.Shared.MView;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;

namespace WizConnectionNS
{
  /// <summary>
  /// Eine UserControl-basierte Page mit den als Resourcen eingebetteten Bildern.
  /// </summary>
  public partial class VPageCnfRouterWLAN2 : Page
  {

    private VMPageCnfRouterWLAN2 vm;
    
    //Test for SSIDBox-initial-change
    private bool initial_change = true;    
    
    //####################################################
    //### Konstruktoren
    //####################################################
    #region Konstruktoren
    
    #region Default-Konstruktors

    /// <summary>Initialisiert Instanz der Klasse VPageCnfRouterWLAN2
    /// 
    /// </summary>
    public VPageCnfRouterWLAN2(VMPageBase vmBase)
    {
      // The cast gives null when vmBase is some other view model; the command bindings below then
      // throw, so this page only works with a VMPageCnfRouterWLAN2.
      vm = vmBase as VMPageCnfRouterWLAN2;
      
      InitializeComponent();
      
      // The data context goes on rootElement rather than the page, so bindings inside the layout
      // page resolve against the view model.
      this.rootElement.DataContext = vm;

      // Swaps the page's merged dictionaries for the current language; this must run after
      // InitializeComponent has created Resources.
      WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(
        this.Resources.MergedDictionaries
      );

      // The view model owns these bindings; adding them here lets the page's buttons reach the
      // generate and import handlers through routed commands.
      this.CommandBindings.Add( vm.BindingCMDGenerateSsid );
      this.CommandBindings.Add( vm.BindingCMDGenerateKey );
      this.CommandBindings.Add( vm.BindingCMDCnfWLANImport );

      // Focus is set on Loaded because the masked box cannot take keyboard focus before it is in
      // the visual tree.
      this.Loaded += new RoutedEventHandler(Page_Loaded);
    }
    #endregion Default-Konstruktors
    #endregion Konstruktoren


    //####################################################
    //### Eigene Methoden
    //####################################################
    #region Eigene Methoden

    void Page_Loaded(object sender, RoutedEventArgs e)
    {
      //Set keyboard focus to the first MaskedTextBox accepting input if there is any
      Keyboard.Focus((MaskedTextBox)SSIDBox);
    }

    private void HyperLinkClicked( string tag )
    {
    }

    //NOTE: http://www.actiprosoftware.com/Products/DotNet/WPFEditors/MaskedTextInput/
    //Events TextChanged, IsMatchedChanged and IsFullyMatchedChanged have been changed from bubbling 
    //routed events to routed events so that they behave more like regular CLR events. 
    #region SSID-Box
    private void SSID_box_IsMatchedChanged(object sender, ActiproSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
    {
    }

    /// <summary>
    /// Anzeige für die falsche Eingabe (SendOk=false)
    /// </summary>
    private void SSIDBox_WrongTextInputEventHandler()
    {
      // A wrong keystroke is reported to the view model only while the text does not yet match the
      // mask fully, so a complete SSID is not flagged.
      if ( !SSIDBox.IsMatchedTerminally )
      {
        vm.SSIDBox_WrongTextInputEventHandler();
      }  
    }
  
    private void SSIDBox_MatchingInputEventHandler()
    {
      vm.SSIDBox_MatchingTextInputEventHandler();
    }

    private void SSID_TextChanged(object sender, ActiproSoftware.Windows.StringPropertyChangedRoutedEventArgs e)
    {
      // The first TextChanged comes from the initial value being set, not from the user; only that
      // one call is consumed here.
      if ( initial_change )
      {//skip the initial call of the constructor
        initial_change = false;
      }
    }

    private void SSID_IsMatchedTerminallyChanged(object sender, ActiproSoftware.Windows.BooleanPropertyChangedRoutedEventArgs e)
    {
    }
    #endregion SSID-Box


    #region Encryption-Combo-Box
    private void ComboBox_SelectionChanged( object sender, SelectionChangedEventArgs e )
    {
    }
  
    //##################
    //#### Key
    //##################
    void PasswordBoxPlainText_TextInput( object sender, TextCompositionEventArgs e )
    {
      // Typing in the key box uses the same handler as a matching SSID, so any key input also
      // clears the wrong-input state in the view model.
      vm.SSIDBox_MatchingTextInputEventHandler();
    }
    #endregion
    #endregion Eigene Methoden
    
  }
}
