  /*
   * Code-behind for a WPF page that takes a base view model, casts it to its own view model, binds
   * it to the root element and loads the language resources. Once the page is loaded, it focuses a
   * default element when no password exists yet.
   */
  using System.Windows;
  using MVShared.MView.BaseClasses;
  using WizConnectionNS.Pages.PageCnfWLANProfileHS;
  using WizConnectionNS.Shared.MView;

  namespace WizConnectionNS {
    public partial class VPageCnfWLANProfileHS : System.Windows.Controls.Page {   
      private VMPageCnfWLANProfileHS vm = null;
      
      #region constructor

      public VPageCnfWLANProfileHS(VMPageBase vmBase) {
        // The `as` cast gives null for another view model type, so later steps check for null.
        vm = vmBase as VMPageCnfWLANProfileHS;

        InitializeComponent();
        // This runs after InitializeComponent, because rootElement only exists after that call.
        rootElement.DataContext = vm;


        // Sprachdatei initialisieren
        WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(Resources.MergedDictionaries);

        if (vm != null) {
          CommandBindings.Add(vm.BindingCMDDeviceProperties);
        }

        this.Loaded += new RoutedEventHandler(Page_Loaded);
      }

      private void Page_Loaded(object sender, RoutedEventArgs e) {
        // The focus is only set when no password has been stored yet.
        if (vm != null && vm.PasswordBoxDB != null && 
            vm.PasswordBoxDB.PasswordExists.Value == false)
        {
          System.Windows.Input.Keyboard.Focus(defaultFocusElement);
        }
      }

      #endregion /constructor
    }
  }  
