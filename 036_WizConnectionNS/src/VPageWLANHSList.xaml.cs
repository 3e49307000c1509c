/*
 * Code-behind for a page that lists WLAN entries. The constructor sets the view model as the data
 * context of rootElement, applies the language resources and registers the view model's
 * manual-connect and import command bindings. A left-button double-click on a list item is passed
 * on to the view model.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using WizConnectionNS.Pages.PageWLANHSList;
using WizConnectionNS.Shared.MView;
using MVShared.View.Controls;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;

namespace WizConnectionNS
{
	/// <summary>
	/// Eine UserControl-basierte Page mit den als Resourcen eingebetteten Bildern.
	/// </summary>
  public partial class VPageWLANHSList : Page
  {

    private VMPageWLANHSList _vm;
		
		
//####################################################
//### Konstruktoren
//####################################################
#region Konstruktoren
		
#region Default-Konstruktors

		/// <summary>Initialisiert Instanz der Klasse VPageWLANHSList
		/// 
		/// </summary>
    public VPageWLANHSList(VMPageBase vmBase)
    {
      VMPageWLANHSList vm = vmBase as VMPageWLANHSList;
      // Stored in a field so the double-click handler can still reach the view model after
      // construction.
      _vm = vm;

      InitializeComponent();

      this.rootElement.DataContext = vm;

      WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(
        this.Resources.MergedDictionaries
      );

      this.CommandBindings.Add(
        vm.BindingCMDConnWLANManual );
      this.CommandBindings.Add(
        vm.BindingCMDConnWLANImport
      );
    }

		#endregion Default-Konstruktors
#endregion Konstruktoren

//####################################################
//### Eigene Methoden
//####################################################
#region Eigene Methoden
    private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      
      // Double-clicks with any other mouse button are ignored.
      if ( e.ChangedButton == MouseButton.Left )
      {//NOTE: Single click is butler asbegin in focus mode ( selection )
        // _vm is null if the base view model passed in was not a VMPageWLANHSList.
        if ( _vm != null )
        {
          _vm.SelectedElementDoubleClicked();
        }
      }
    }

#endregion Eigene Methoden
	}
}
